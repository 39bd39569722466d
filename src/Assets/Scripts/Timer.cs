using MivaTia.GuiTools;
using UnityEngine;

/// <summary>
/// The player's oxygen: it counts down, the bottles refill it, and the player dies when it runs out.
/// </summary>
public class Timer : MonoBehaviour
{
    /// <summary>
    /// The oxygen left, in seconds.
    /// </summary>
    public float oxygen = 20;

    /// <summary>
    /// The oxygen that a bottle gives.
    /// </summary>
    public float bottleOxygen = 10;

    /// <summary>
    /// The oxygen that a bottle gives with the MoreOxygen boost.
    /// </summary>
    public float moreBottleOxygen = 15;

    /// <summary>
    /// Below this oxygen the player is warned.
    /// </summary>
    public float lowOxygen = 5;

    /// <summary>
    /// The player, killed when the oxygen runs out.
    /// </summary>
    private PlayerController player;

    /// <summary>
    /// The area for the oxygen left.
    /// </summary>
    private Rect oxygenArea;

    /// <summary>
    /// The area for the low oxygen warning.
    /// </summary>
    private Rect warningArea;

    /// <summary>
    /// Finds the player and calculates the GUI areas.
    /// </summary>
    private void Start()
    {
        player = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        oxygenArea = new Rect(GuiHelper.GetScaledHeight(16), 0, GuiHelper.GetScaledHeight(140), GuiHelper.GetScaledHeight(54));
        warningArea = GuiHelper.GetAlignedArea(400, 54, ScreenAlignment.TOP, 0, GuiHelper.GetScaledHeight(54), true);
    }

    /// <summary>
    /// Consumes the oxygen and kills the player when there is none left.
    /// </summary>
    private void Update()
    {
        oxygen -= Time.deltaTime;
        if (oxygen <= 0)
        {
            oxygen = 0;
            player.Kill();
        }
    }

    /// <summary>
    /// Shows the oxygen left and, when it is low, the warning.
    /// </summary>
    public void ShowGui()
    {
        GUI.Label(oxygenArea, "O2 " + Mathf.CeilToInt(oxygen).ToString());
        if (oxygen < lowOxygen)
        {
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.Label(warningArea, "<color=red>" + I18n.T("Danger: low oxygen!") + "</color>");
        }
    }

    /// <summary>
    /// Stops the count when the game ends.
    /// </summary>
    public void Pause()
    {
        enabled = false;
    }

    /// <summary>
    /// Adds the oxygen of a bottle that the player picked up.
    /// </summary>
    public void AddBottle()
    {
        oxygen += ItemManager.moreOxygen ? moreBottleOxygen : bottleOxygen;
    }
}
