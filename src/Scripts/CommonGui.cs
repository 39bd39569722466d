/*
 * Draws a two-page Unity immediate-mode menu: a main page of buttons, and a boosts page where up
 * to three items can be equipped by spending coins. Initialize must run before OnGUI draws
 * anything, because it builds every Rect, translated string and icon array from the current screen
 * size. OnGUI then draws ShowMainGUI or ShowBoostsGUI according to currentPage. Page changes run
 * as coroutines that slide screenGroup, the group all controls are drawn in, off the screen and
 * back. Equipping and unequipping change CoinManager.coins and the item's isEnabled flag, and
 * coins are saved when the boosts page is left through Back or Escape.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using MivaTia.GuiTools;

public class CommonGui : GuiBase
{
    protected enum Page
    {
        Main,
        Boosts
    }

    public GUISkin mySkin;

    /// <summary>
    /// These sizes are design values for the native screen height. Initialize overwrites them in
    /// place with scaled values, so a second call to Initialize would scale them again.
    /// </summary>
    int playFontSize = 24;
    protected int boostsSize = 20;
    float selectedBoostSize = 120;
    float requiredCoinsHeight = 40;
    float selectedBoostSeparation = 45;
    float boostSize = 100;
    float boostSeparation = 10;

    protected Rect playButtonArea;
    protected Rect rankingButtonArea;
    protected Rect boostsButtonArea;
    protected Rect moreGamesArea;
    protected Rect rateArea;
    protected Rect screenGroup;
    protected Rect selectedBoostsPreviewArea;
    protected float boostPreviewSize;

    string playText;
    string boostsText;
    string moreGamesText;
    string rateText;
    string rankingText;

    Rect boostsArea;
    Texture2D[] boostsIcons;
    /// <summary>
    /// Three equip slots. An empty slot holds the emptyBoostTexture reference, and a filled slot
    /// holds the same Texture2D object that is stored in boostsIcons, which lets ShowBoostsGUI map
    /// a slot back to its item with Array.IndexOf.
    /// </summary>
    Texture2D[] selectedBoosts = new Texture2D[3];
    Rect selectedBoostsArea;
    public Texture2D emptyBoostTexture;
    public Texture2D coinTexture;

    int prizeFontSize = 20;

    float coinsSize = 23;
    int coinsFontSize = 25;
    float fontYOffset = 2;
    float coinsYOffset = 8;
    float coinsAndTextHorizontalSeparation = 8;

    Rect coinIconArea;
    Rect coinsTextArea;

    public Texture2D selectedItemMark;

    Rect backArea;
    string backText;
    Rect boostDescriptionArea;
    string descriptionText;

    string notEnoughCoins;

    public AudioClip itemPurchasedSound;
    public AudioClip notEnoughCoinsSound;
    public AudioClip boostUnequipedSound;

    protected Page currentPage;

    /// <summary> 
    /// Establecer recursos en posición y tamaño
    /// <param name="y">posición y del botón de jugar</param>
    /// </summary> 
    public void Initialize (float y)
    {
        // The group starts at the screen origin; MoveGuiVertical and MoveGuiHorizontal later shift
        // only its y or its x.
        screenGroup = new Rect (0, 0, Screen.width, Screen.height);

        var buttonsWidth = GuiHelper.GetScaledWidth (340);
        // A strip centred horizontally at the given y; the play and ranking buttons take its left
        // and right ends.
        var buttonsArea = new Rect (Screen.width * 0.5f - buttonsWidth * 0.5f, y, buttonsWidth, GuiHelper.GetScaledHeight (50));
        playButtonArea = GuiHelper.GetAlignedArea (170, 50, ScreenAlignment.MIDDLE_LEFT, buttonsArea, true);
        rankingButtonArea = GuiHelper.GetAlignedArea (170, 50, ScreenAlignment.MIDDLE_RIGHT, buttonsArea, true);
        var otherButtonsArea = GuiHelper.GetAlignedArea (400, 120, ScreenAlignment.MIDDLE_BOTTOM, 0, buttonsArea.y + buttonsArea.height + GuiHelper.GetScaledHeight (20), true);
        boostsButtonArea = GuiHelper.GetAlignedArea (300, 50, ScreenAlignment.MIDDLE_BOTTOM, otherButtonsArea, true);
        selectedBoostsPreviewArea = GuiHelper.GetAlignedArea (230, 70, ScreenAlignment.MIDDLE, otherButtonsArea, true);
        boostPreviewSize = GuiHelper.GetScaledHeight (70);

        playText = I18n.T ("Play").ToUpper ();
        boostsText = I18n.T ("Boosts").ToUpper ();
        moreGamesText = I18n.T ("More games").ToUpper ();
        rateText = I18n.T ("Rate").ToUpper ();
        rankingText = I18n.T ("Ranking").ToUpper ();
        // Scales the font size by the ratio of real to native height, truncated to int; for
        // example, on a screen twice the native height, 24 becomes 48.
        playFontSize = (int)(Screen.height * playFontSize / GuiHelper.nativeScreenHeight);
        boostsSize = (int)(Screen.height * boostsSize / GuiHelper.nativeScreenHeight);
        // This scaled 20-unit margin is reused for the lower buttons, the bottom bar width and the
        // description width.
        offset = GuiHelper.GetScaledHeight (20);

        moreGamesArea = GuiHelper.GetAlignedArea (220, 40, ScreenAlignment.LOWER, offset, -offset, true);
        rateArea = GuiHelper.GetAlignedArea (140, 40, ScreenAlignment.LOWER_RIGHT, -offset, -offset, true);


        fontYOffset = Screen.height * fontYOffset / GuiHelper.nativeScreenHeight;
        coinsYOffset = Screen.height * coinsYOffset / GuiHelper.nativeScreenHeight;
        selectedBoostSize = GuiHelper.GetScaledHeight (selectedBoostSize);
        boostSize = GuiHelper.GetScaledHeight (boostSize);
        requiredCoinsHeight = GuiHelper.GetScaledHeight (requiredCoinsHeight);
        selectedBoostSeparation = GuiHelper.GetScaledHeight (selectedBoostSeparation);
        boostSeparation = GuiHelper.GetScaledHeight (boostSeparation);
        // Sized for a four-by-two grid: four icons and three gaps wide; two icon rows, one gap and
        // two price rows tall. At a scale of 1 that is 4*100+3*10 = 430 by 2*100+10+2*40 = 290.
        boostsArea = GuiHelper.GetAlignedArea (boostSize * 4 + boostSeparation * 3, boostSize * 2 + boostSeparation + (requiredCoinsHeight * 2),
            ScreenAlignment.MIDDLE, false);
        // Indices in boostsIcons match those in ItemManager.items, which both ShowBoostsGUI loops
        // rely on.
        boostsIcons = new Texture2D[ItemManager.items.Count];
        for (int i = 0; i < ItemManager.items.Count; i++)
            boostsIcons [i] = Resources.Load (ItemManager.items [i].iconPath) as Texture2D;
        // Filling the slots with emptyBoostTexture makes the reference comparisons used for a free
        // slot work, so emptyBoostTexture must already be assigned when this runs.
        for (int i = 0; i < selectedBoosts.Length; i++) 
            selectedBoosts [i] = emptyBoostTexture;  

        prizeFontSize = (int)(Screen.height * prizeFontSize / GuiHelper.nativeScreenHeight);
        coinsFontSize = (int)(Screen.height * coinsFontSize / GuiHelper.nativeScreenHeight);
        coinsSize = GuiHelper.GetScaledHeight (coinsSize);
        coinsAndTextHorizontalSeparation = GuiHelper.GetScaledHeight (coinsAndTextHorizontalSeparation);
        Rect container = GuiHelper.GetAlignedArea (Screen.width - offset * 2, GuiHelper.GetScaledHeight (54), ScreenAlignment.MIDDLE_BOTTOM, false);
        Rect coinsArea = GuiHelper.GetAlignedArea (150, 54, ScreenAlignment.MIDDLE_RIGHT, container, true);
        coinIconArea = GuiHelper.GetAlignedArea (23, 23, ScreenAlignment.MIDDLE_RIGHT, coinsArea, true);
        // The text area takes what is left of coinsArea after the icon and the separation; the
        // count is drawn right-aligned so it sits next to the coin.
        coinsTextArea = GuiHelper.GetAlignedArea (coinsArea.width - coinIconArea.width - coinsAndTextHorizontalSeparation, GuiHelper.GetScaledHeight (54), ScreenAlignment.MIDDLE_LEFT, coinsArea, false);

        backArea = GuiHelper.GetAlignedArea (150, 54, ScreenAlignment.LOWER_LEFT, container, true);
        backText = I18n.T ("Back").ToUpper ();

        // Three slots with two separations between them, placed 50 scaled units below the bottom
        // edge of container.
        selectedBoostsArea = GuiHelper.GetAlignedArea (selectedBoostSize * 3 + selectedBoostSeparation * 2, selectedBoostSize, 
            ScreenAlignment.MIDDLE_BOTTOM, 0, container.y + container.height + GuiHelper.GetScaledHeight (50), false);

        float width = Screen.width - offset * 2;
        // The description fills the vertical gap between the bottom of the slots and the top of
        // the item grid.
        boostDescriptionArea = new Rect (Screen.width * 0.5f - width * 0.5f, selectedBoostsArea.y + selectedBoostsArea.height, width, boostsArea.y -
            (selectedBoostsArea.y + selectedBoostsArea.height));

        notEnoughCoins = I18n.T ("You don't have enough coins");
    }

    /// <summary> 
    /// Muestra la GUI principal
    /// </summary> 
    protected virtual void ShowMainGUI ()
    {
        // These skin settings persist on the shared style, so each button uses whatever size,
        // colour and alignment was set last; the order of the assignments matters.
        GUI.skin.button.fontSize = playFontSize;
        GUI.skin.button.normal.textColor = Color.yellow;
        GUI.skin.button.alignment = TextAnchor.MiddleLeft;
        if (GUI.Button (playButtonArea, playText))
        {
            StartCoroutine (ButtonPressed (delegate() {
                Application.LoadLevel ("Game");
            }));
        }

        GUI.skin.button.alignment = TextAnchor.MiddleRight;
        if (GUI.Button (rankingButtonArea, rankingText))
        {
            // When the player is not signed in, a press only starts authentication; a later press
            // after sign-in opens the leaderboard.
            if (!UniversalPlayGameServicesManager.instance.isAuthenticated)
            {
                // Not signed
                StartCoroutine (ButtonPressed (delegate() {
                    UniversalPlayGameServicesManager.instance.Authenticate (); 
                }));
            }
            else
            {
                StartCoroutine (ButtonPressed (delegate() {
                    UniversalPlayGameServicesManager.instance.ShowLeaderboard (); 
                }));
            }
        }
                    
        GUI.skin.button.alignment = TextAnchor.MiddleCenter;
        GUI.skin.button.fontSize = boostsSize;
        GUI.skin.button.normal.textColor = Color.white;
        if (GUI.Button (boostsButtonArea, boostsText))
        {
            StartCoroutine (ButtonPressed (delegate() {
                StartCoroutine (EnterBoostsGui ());
            }));
        }

        // A flexible space before each box and after the last one spreads the three previews
        // evenly across the area.
        GUILayout.BeginArea (selectedBoostsPreviewArea);
        GUILayout.BeginHorizontal ();
        for (int i = 0; i < selectedBoosts.Length; i++)
        {
            GUILayout.FlexibleSpace ();
            GUILayout.Box (selectedBoosts [i], GUILayout.Width (boostPreviewSize), GUILayout.Height (boostPreviewSize));
        }
        GUILayout.FlexibleSpace ();
        GUILayout.EndHorizontal ();
        GUILayout.EndArea ();

        // An empty-text button laid over the preview area, drawn after the boxes, makes the whole
        // preview a second way into the boosts page.
        if (GUI.Button (selectedBoostsPreviewArea, string.Empty))
        {
            StartCoroutine (ButtonPressed (delegate() {
                StartCoroutine (EnterBoostsGui ());
            }));
        }

        GUI.skin.button.alignment = TextAnchor.MiddleLeft;
        if (GUI.Button (moreGamesArea, moreGamesText))
        {
            StartCoroutine (ButtonPressed (delegate () {
                UniversalChartboostManager.ShowMoreApps ();
            }));
        }

        GUI.skin.button.alignment = TextAnchor.MiddleRight;
        if (GUI.Button (rateArea, rateText))
        {
            StartCoroutine (ButtonPressed (delegate () {
                Application.OpenURL ("market://details?id=com.MivaTia.Babynaut"); 	
            }));
        }
    }

    /// <summary> 
    /// Muestra la GUI de boost
    /// </summary> 
    private void ShowBoostsGUI ()
    {
        // Vector2 is a struct, so the label offset is copied, changed and assigned back. This
        // local also hides the margin field of the same name.
        Vector2 offset = GUI.skin.label.contentOffset;
        offset.y = fontYOffset;
        GUI.skin.label.contentOffset = offset;
        GUI.skin.label.fontSize = coinsFontSize;
        GUI.skin.button.alignment = TextAnchor.MiddleLeft;
        GUI.skin.button.fontSize = coinsFontSize;
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        if (GUI.Button (backArea, backText))
        {
            StartCoroutine (ButtonPressed (delegate () { 
                StartCoroutine (ExitBoostsGui ());
            }));
            // Coins are saved at once on the press, before the exit animation runs.
            CoinManager.SaveCoins ();
        }

        GUI.skin.label.alignment = TextAnchor.MiddleRight;
        GUI.DrawTexture (coinIconArea, coinTexture);
        GUI.Label (coinsTextArea, CoinManager.coins.ToString ());

        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.Label (boostDescriptionArea, descriptionText);
        GUI.skin.label.fontSize = prizeFontSize;
        GUI.skin.label.alignment = TextAnchor.MiddleRight;

        GUILayout.BeginArea (selectedBoostsArea);
        GUILayout.BeginHorizontal ();
        for (int i = 0; i < selectedBoosts.Length; i++)
        {
            GUILayout.FlexibleSpace ();
            // The button comes first in the condition, so it is drawn for empty slots too; the
            // empty check only blocks the unequip effect.
            if (GUILayout.Button (selectedBoosts [i], GUILayout.Width (selectedBoostSize), GUILayout.Height (selectedBoostSize)) && 
                selectedBoosts [i] != emptyBoostTexture)
            {
                // Unequipping refunds the full price. For example, a slot holding an item priced
                // 50 while coins are 10 leaves coins at 60, clears the slot and disables the item.
                int listIndex = System.Array.IndexOf (boostsIcons, selectedBoosts [i]);
                CoinManager.coins += ItemManager.items [listIndex].price;
                ItemManager.items [listIndex].isEnabled = false;
                selectedBoosts [i] = emptyBoostTexture;
                cachedAudio.PlayOneShot (boostUnequipedSound);
            }
            if (selectedBoosts [i] != emptyBoostTexture)
            {
                // GetLastRect returns the slot button just laid out, so the mark is drawn on top
                // of it.
                GUI.DrawTexture (GUILayoutUtility.GetLastRect (), selectedItemMark);
            }
        }
        GUILayout.FlexibleSpace ();
        GUILayout.EndHorizontal ();
        GUILayout.EndArea ();

        GUILayout.BeginArea (boostsArea);
        GUILayout.FlexibleSpace ();
        GUILayout.BeginHorizontal ();
        for (int i = 0; i < ItemManager.items.Count; i++)
        {
            // At i = 0 this also closes the first horizontal group, so that group holds only a
            // flexible space; after that a new row starts every four items, for example items 0 to
            // 3 and items 4 to 7.
            if (i % 4 == 0)
            {
                GUILayout.FlexibleSpace ();
                GUILayout.EndHorizontal ();
                GUILayout.BeginHorizontal ();
            }
            GUILayout.FlexibleSpace ();
            GUILayout.BeginVertical ();
            if (GUILayout.Button (boostsIcons [i], GUILayout.Width (boostSize), GUILayout.Height (boostSize)))
            {
                // Can select item
                if (CoinManager.coins >= ItemManager.items [i].price 
                    && selectedBoosts.Any ((b) => b == emptyBoostTexture)
                    && !selectedBoosts.Any ((b) => b == boostsIcons [i]))
                {
                    CoinManager.coins -= ItemManager.items [i].price;
                    ItemManager.items [i].isEnabled = true;
                    // FindIndex cannot return -1 here, because the Any check above has already
                    // found a free slot.
                    int selectedIndex = System.Array.FindIndex (selectedBoosts, (b) => b == emptyBoostTexture);
                    selectedBoosts [selectedIndex] = boostsIcons [i];
                    descriptionText = I18n.T (ItemManager.items [i].description);
                    cachedAudio.PlayOneShot (itemPurchasedSound);
                }
                else if (CoinManager.coins < ItemManager.items [i].price)
                {
                    // Can't select item
                    descriptionText = "<color=red>" + notEnoughCoins + "</color>";
                    cachedAudio.PlayOneShot (notEnoughCoinsSound);
                }
            }
            GUILayout.BeginHorizontal ();
            // The price label is drawn with no offset and the coin icon is shifted down by
            // coinsYOffset. The offset is reset for each item because the icon leaves it at
            // coinsYOffset.
            offset.y = 0;
            GUI.skin.label.contentOffset = offset;
            GUILayout.Label (ItemManager.items [i].price.ToString (), GUILayout.Height (requiredCoinsHeight));
            GUILayout.Space (coinsAndTextHorizontalSeparation);
            offset.y = coinsYOffset;
            GUI.skin.label.contentOffset = offset;
            GUILayout.Label (coinTexture, GUILayout.Width (coinsSize), GUILayout.Height (coinsSize));
            GUILayout.EndHorizontal ();
            GUILayout.EndVertical ();
        }
        GUILayout.FlexibleSpace ();
        GUILayout.EndHorizontal ();
        GUILayout.FlexibleSpace ();
        GUILayout.EndArea ();
    }

    /// <summary> 
    /// Muestra la GUI del juego
    /// </summary> 
    protected virtual void OnGUI ()
    {
        // Assigning mySkin means later edits to GUI.skin styles change mySkin itself, so they
        // carry over between frames and pages.
        GUI.skin = mySkin;
        // Every Rect is relative to this group, so moving screenGroup slides the whole current
        // page.
        GUI.BeginGroup (screenGroup);
        if (currentPage == Page.Main)
        {
            ShowMainGUI ();
        }
        else if (currentPage == Page.Boosts)
        {
            ShowBoostsGUI ();
        }
        GUI.EndGroup ();
    }

    /// <summary> 
    /// Mover el grupo actual vericalmente
    /// </summary> 
    protected IEnumerator MoveGuiVertical (float startY, float endY)
    {
        // i grows by five per second, so a slide takes about 0.2 s; at 60 fps that is about 12
        // frames. Lerp clamps its factor, so the last step lands exactly on endY.
        float i = 0;
        screenGroup.y = startY;

        while (i < 1)
        {
            i += Time.deltaTime * 5;
            screenGroup.y = Mathf.Lerp (startY, endY, i);
            yield return null;
        }
    }

    /// <summary> 
    /// Mover el grupo actual horizontalmente
    /// </summary> 
    protected IEnumerator MoveGuiHorizontal (float startX, float endX)
    {
        float i = 0;
        screenGroup.x = startX;

        while (i < 1)
        {
            i += Time.deltaTime * 5;
            screenGroup.x = Mathf.Lerp (startX, endX, i);
            yield return null;
        }
    }

    /// <summary>
    /// Slides the main page down off the screen and waits for that, then switches page, resets y
    /// and slides the boosts page in from the left.
    /// </summary>
    private IEnumerator EnterBoostsGui ()
    {
        yield return StartCoroutine (MoveGuiVertical (0, Screen.height));
        currentPage = Page.Boosts;
        screenGroup.y = 0;
        StartCoroutine (MoveGuiHorizontal (-Screen.width, 0));
    }

    /// <summary>
    /// The reverse of EnterBoostsGui: slides the boosts page out to the left, switches page, resets
    /// x and slides the main page up from below.
    /// </summary>
    private IEnumerator ExitBoostsGui ()
    {
        yield return StartCoroutine (MoveGuiHorizontal (0, -Screen.width));
        currentPage = Page.Main;
        screenGroup.x = 0;
        StartCoroutine (MoveGuiVertical (Screen.height, 0));
    }



    void Update ()
    {
        // On the boosts page, Escape switches page at once with no animation and saves coins; on
        // the main page it quits the application.
        if (Input.GetKeyUp (KeyCode.Escape))
        {
            if (currentPage == Page.Boosts)
            {
                currentPage = Page.Main;
                CoinManager.SaveCoins ();
            }
            else
                Application.Quit ();
        }
    }
}
