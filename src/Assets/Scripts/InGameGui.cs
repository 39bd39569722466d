using System.Collections;
using MivaTia.GuiTools;
using UnityEngine;

/// <summary>
/// In game GUI:
/// It shows the player's meters, the coins and the timer.
/// </summary>
public class InGameGui : GuiBase
{
    /// <summary>
    /// The custom skin to use.
    /// </summary>
    public GUISkin mySkin;
    
    /// <summary>
    /// The area for the meters.
    /// </summary>
    private Rect metersArea;

    /// <summary>
    /// The area for the coins texture.
    /// </summary>
    private Rect coinIconArea;

    /// <summary>
    /// The area for the number of coins that the player has.
    /// </summary>
    private Rect coinsTextArea;
    
    /// <summary>
    /// The coin texture.
    /// </summary>
    public Texture2D coinTexture;

    /// <summary>
    /// The timer object.
    /// </summary>
    private Timer timer;
    
    /// <summary>
    /// The font size for the coins.
    /// </summary>
    private int coinsFontSize = 22;
    
    /// <summary>
    /// The font size for the meters.
    /// </summary>
    private int metersFontSize = 32;
    
    /// <summary>
    /// The Y offset.
    /// </summary>
    private float fontYOffset = 2; //Force alignement

    /// <summary>
    /// The GUI color original value.
    /// </summary>
    private Color guiColor;

    /// <summary>
    /// Initializes the meters area.
    /// </summary>
    private void Start()
    {
        guiColor = GUI.color;
        timer = GetComponent<Timer>();

        metersArea = GuiHelper.GetAlignedArea(150, 54, ScreenAlignment.TOP, 0, 0, true);
        Rect coinArea = GuiHelper.GetAlignedArea(150, 54, ScreenAlignment.TOP_RIGHT, -offset, 0, true);

        coinIconArea = GuiHelper.GetAlignedArea(23, 23, ScreenAlignment.MIDDLE_LEFT, coinArea, true);
        coinsTextArea = GuiHelper.GetAlignedArea(coinArea.width - coinIconArea.width - GuiHelper.GetScaledHeight(8), GuiHelper.GetScaledHeight(54), ScreenAlignment.MIDDLE, coinArea, false);

        coinsFontSize = Screen.height * coinsFontSize / (int)GuiHelper.nativeScreenHeight;
        metersFontSize = Screen.height * metersFontSize / (int)GuiHelper.nativeScreenHeight;
        fontYOffset = Screen.height * fontYOffset / GuiHelper.nativeScreenHeight;
    }

    /// <summary>
    /// Shows the main in game GUI, with the different sections.
    /// </summary>
    private void OnGUI()
    {
        GUI.color = guiColor;
        GUI.skin = mySkin;
        GUI.skin.label.contentOffset = new Vector2(GUI.skin.label.contentOffset.x, fontYOffset);
        GUI.skin.label.fontSize = metersFontSize;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.Label(metersArea, GameManager.meters.ToString());
        
        GUI.skin.label.fontSize = coinsFontSize;
        GUI.skin.label.alignment = TextAnchor.MiddleRight;
        GUI.DrawTexture(coinIconArea, coinTexture);
        GUI.Label(coinsTextArea, CoinManager.currentPlayCoins.ToString());

        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        timer.ShowGui();
    }

    /// <summary>
    /// Exits the application if the player touches the Escape key.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Fades out the in game GUI.
    /// </summary>
    /// <returns></returns>
    public IEnumerator FadeOut()
    {
        float t = 1;
        while (t > 0)
        {
            t -= Time.deltaTime * 5;
            guiColor.a = t;
            yield return null;
        }
        enabled = false;
    }
}
