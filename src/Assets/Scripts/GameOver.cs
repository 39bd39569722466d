using MivaTia.GuiTools;
using System.Collections;
using UnityEngine;

public class GameOver : CommonGui
{
    /// <summary>
    /// Determines if the GUI has to be shown.
    /// </summary>
    private bool showGui;
    
    /// <summary>
    /// The speed for the animation when the player ends the game.
    /// </summary>
    private float speed = 2;
    
    /// <summary>
    /// The game over GUI section.
    /// </summary>
    private Rect gameOverArea;

    /// <summary>
    /// The current meters GUI section.
    /// </summary>
    private Rect currentMetersArea;
    
    /// <summary>
    /// The record GUI section.
    /// </summary>
    private Rect recordArea;
    
    /// <summary>
    /// The game over section font size.
    /// </summary>
    private int gameOverFontSize = 45;

    /// <summary>
    /// The player record key.
    /// </summary>
    private string recordKey = "Record";
    
    /// <summary>
    /// The actual player record. 
    /// </summary>
    private int record;
    
    /// <summary>
    /// The game over boom sound.
    /// </summary>
    public AudioClip gameOverSound;

    /// <summary>
    /// The game over GUI appears sound.
    /// </summary>
    public AudioClip gameOverGuiAppears;
    
    /// <summary>
    /// The "Meters" string translated.
    /// </summary>
    private string metersText;
    
    /// <summary>
    /// The "Record" string translated.
    /// </summary>
    private string recordText;

    /// <summary>
    /// Manages the game over animation and saving.
    /// </summary>
    private IEnumerator Start()
    {
        //Destroy banner
        UniversalAdMobManager.instance.DestroyBanner();
        
        //Submit score
        UniversalPlayGameServicesManager.instance.SubmitScore(GameManager.meters);
        
        //Save points
        record = PlayerPrefs.GetInt(recordKey, 0);
        if(GameManager.meters > record)
        {
            PlayerPrefs.SetInt(recordKey, GameManager.meters);
            record = GameManager.meters;    
        }
        
        //Pause game
        GameObject gameController = GameObject.FindWithTag("GameController");
        gameController.GetComponent<Timer>().Pause();

        CoinManager.coins += CoinManager.currentPlayCoins;
        CoinManager.SaveCoins();
        
        //Disable boosts.
        gameController.GetComponent<ItemManager>().DisableItems();
        
        //Calculate GUI position size
        gameOverArea = GuiHelper.GetArea(0.5f, 0.3f, 400, 80, true);
        gameOverFontSize = (int)(Screen.height * gameOverFontSize / GuiHelper.nativeScreenHeight);

        Rect metersArea = new Rect(0, gameOverArea.y + gameOverArea.height, Screen.width, GuiHelper.GetScaledHeight(80));
        currentMetersArea = GuiHelper.GetAlignedArea(400, 40, ScreenAlignment.TOP, metersArea, true);
        recordArea = GuiHelper.GetAlignedArea(400, 40, ScreenAlignment.BOTTOM, metersArea, true);
        
        
        Initialize(metersArea.y + metersArea.height + GuiHelper.GetScaledHeight(40));

        Transform cameraTransform = Camera.main.transform;
        cameraTransform.GetComponent<FollowerCamera>().enabled = false;

        gameController.GetComponent<InGameGui>().StartCoroutine("FadeOut");

        //Animate camera
        Vector3 startPosition, targetPosition;
        startPosition = targetPosition = cameraTransform.position;
        
        targetPosition.y -= FollowerCamera.halfScreenHeight * 2;
        cachedAudio.PlayOneShot(gameOverSound);
        float t = 0;
        while(t < 1)
        {
            t += Time.deltaTime * speed;
            cameraTransform.position = Vector3.Lerp(startPosition, targetPosition, t);
            yield return null;
        }

        yield return new WaitForSeconds(1.0f);
        cachedAudio.PlayOneShot(gameOverGuiAppears);
        showGui = true;
        StartCoroutine(MoveGuiVertical(Screen.height, 0));

        //Translate strings
        metersText = I18n.T("Meters");
        recordText = I18n.T("Record");

        UniversalChartboostManager.ShowInterstitial("Game Over");
    }

    /// <summary>
    /// Shows the GUI if it has to appear.
    /// </summary>
    protected override void OnGUI()
    {
        if (showGui)
        {
            base.OnGUI();
        }
    }

    /// <summary>
    /// Shows the main GUI, with the different sections.
    /// </summary>
    protected override void ShowMainGUI()
    {
        GUI.skin.label.fontSize = gameOverFontSize;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.Label(gameOverArea, "<color=#DD0505>GAME OVER</color>");

        GUI.skin.label.fontSize = boostsSize;
        GUI.Label(currentMetersArea, metersText + ": " + GameManager.meters.ToString());
        GUI.Label(recordArea, recordText + ": " + record.ToString());
        base.ShowMainGUI();
    }
}
