using UnityEngine;
using MivaTia.GuiTools;

public class Main : CommonGui
{
    /// <summary>
    /// The GUI to show the game logo.
    /// </summary>
    private Rect logoArea;

    /// <summary>
    /// The logo texture.
    /// </summary>
    public Texture2D logoTexture;

    /// <summary>
    /// It calculates the logo area and initializes the GUI.
    /// </summary>
    private void Start()
    {
        UniversalChartboostManager.ShowInterstitial("Home");
        logoArea = GuiHelper.GetArea(0.5f, 0.35f, 428, 102, true);
        Initialize(logoArea.y + logoArea.height + GuiHelper.GetScaledHeight(50));        
    }

    /// <summary>
    /// It shows the game logo in addition to the three main buttons.
    /// </summary>
    protected override void ShowMainGUI()
    {
        GUI.DrawTexture(logoArea, logoTexture);
        base.ShowMainGUI();
    }
}
