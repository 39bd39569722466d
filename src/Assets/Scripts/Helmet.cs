using System.Collections;
using UnityEngine;

/// <summary>
/// A boost.
/// When a enemy collides with the player and it has an active helmet, it's destroyed,
/// the helmet disappears and its energy is reduced by one.
/// When the energy is 1, the helmet starts blinking and when the energy is 0 the helmet is destroyed.
/// </summary>
public class Helmet : MonoBehaviour
{
    /// <summary>
    /// The actual helmet energy.
    /// Each time a enemy inmolates with the player, the energy is reduced by one.
    /// </summary>
    private int _energy = 0;
    public int energy
    {
        get { return _energy;}
        set
        {
            _energy = value;
            if(energy == 0)
            {
                ItemManager.helmet = false;
                Destroy(gameObject);
            }
            else if(energy == 1)
            {
                StartCoroutine("BlinkHelmet");
            }
        }
    }

    /// <summary>
    /// The helmet name.
    /// </summary>
    public static string helmetName = "Helmet";

    /// <summary>
    /// Initializes the energy to five.
    /// </summary>
    private void Start()
    {
        energy = 5;
    }

    /// <summary>
    /// Blinks the helmet when the remaining energy is one.
    /// </summary>
    public IEnumerator BlinkHelmet()
    {
        Renderer helmetRenderer = renderer;
        while(true)
        {
            helmetRenderer.enabled = !helmetRenderer.enabled;
            yield return new WaitForSeconds(0.4f);
        }
    }
}
