using System.Collections;
using MivaTia.GuiTools;
using UnityEngine;
using System;

/// <summary>
/// Base class for the GUI.
/// Manages the button clicks.
/// Has useful methods for managing the GUI.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class GuiBase : MonoBehaviour
{
    /// <summary>
    /// Prevents multiple screen touches just after one has been executed.
    /// </summary>
    private bool isPressed;
    
    /// <summary>
    /// The GUI separation from top and bottom.
    /// </summary>
    protected float offset;

    /// <summary>
    /// The button sound.
    /// </summary>
    public AudioClip buttonSound;

    /// <summary>
    /// The cached audio source.
    /// </summary>
    protected AudioSource cachedAudio;

    /// <summary>
    /// Caches the audio source and calculates GUI separation from the borders.
    /// </summary>
    private void Awake()
    {
        cachedAudio = audio;
        offset = GuiHelper.GetScaledHeight(16);
    }

    /// <summary>
    /// Manages the button click, executing a given action.
    /// </summary>
    /// <param name="action">
    /// The action to execute if the button has been pressed.
    /// </param>
    /// <returns></returns>
    protected IEnumerator ButtonPressed(Action action)
    {
        if (isPressed)
        {
            yield break;
        }

        isPressed = true;
        cachedAudio.PlayOneShot(buttonSound);
        yield return new WaitForSeconds(0.2f);

        isPressed = false;
        action();
    }
}
