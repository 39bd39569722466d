/*
 * Registers a builder for each scene name with the engine, and each builder creates that scene's
 * objects, adds their components and sets in code the fields an inspector would hold. The game
 * builder first makes inactive templates with Prefab, copies the platform template for the first
 * platform, and hands every template to the GameManager on the controller object. The tags set
 * here ("Player", "MainCamera", "GameController") are how the scripts find these objects at run
 * time.
 */
using UnityEngine;

/// <summary>
/// The game's two scenes, "Main" and "Game", built from its real classes with the inspector values
/// that Unity's scene files would hold. Textures and sounds are named placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registers both scenes with the engine.
    /// </summary>
    public static void Register()
    {
        // The names are the keys that Engine.LoadScene takes; the program starts by loading
        // "Main".
        Engine.RegisterScene("Main", BuildMain);
        Engine.RegisterScene("Game", BuildGame);
    }

    /// <summary>
    /// The menu: coins, the menu GUI and an animated background.
    /// </summary>
    private static void BuildMain()
    {
        // In the menu the coin manager sits on its own object, while in the game it shares the
        // GameController object.
        new GameObject("CoinManager").AddComponent<CoinManager>();

        GameObject menu = new GameObject("Menu");
        menu.AddComponent<AudioSource>();
        Main main = menu.AddComponent<Main>();
        // Main is filled through its CommonGui base, so it gets the same skin, textures and sounds
        // as the game over screen; the logo is the only field set just for the menu.
        SetMenuFields(main);
        main.logoTexture = new Texture2D("Logo");

        GameObject background = new GameObject("Background");
        background.AddComponent<Renderer>();
        background.AddComponent<AnimateUVs>();
    }

    /// <summary>
    /// The game: camera, player, first platform, game controller and the prefabs it creates.
    /// </summary>
    private static void BuildGame()
    {
        // A solid box (not a trigger), 1.4 wide and 0.3 high, unlike the pickup templates below,
        // which are triggers.
        GameObject platformPrefab = Prefab("Platform", 1.4f, 0.3f, false);
        platformPrefab.AddComponent<LinearMovement>();
        platformPrefab.AddComponent<ClearObject>();
        GameObject glow = new GameObject("Glow");
        glow.AddComponent<Renderer>();
        // Glow is a child of the platform template, so it sits under the platform's transform.
        glow.transform.parent = platformPrefab.transform;

        // Pickups are triggers so their OnTriggerEnter runs when the player touches them, as
        // OxygenBottle expects.
        GameObject bottlePrefab = Prefab("OxygenBottle", 0.3f, 0.5f, true);
        bottlePrefab.AddComponent<OxygenBottle>().oxygenGetSound = new AudioClip("OxygenGet");

        GameObject alienPrefab = Prefab("Alien", 0.5f, 0.5f, false);
        Rigidbody alienBody = alienPrefab.AddComponent<Rigidbody>();
        // Kinematic and without gravity, so physics never pushes or drops the alien, while its
        // rigidbody still takes part in contacts.
        alienBody.isKinematic = true;
        alienBody.useGravity = false;
        alienPrefab.AddComponent<Animator>();
        alienPrefab.AddComponent<LinearMovement>();
        alienPrefab.AddComponent<Alien>().deadClip = new AudioClip("AlienDead");
        alienPrefab.AddComponent<ClearObject>();

        GameObject coinPrefab = Prefab("Coin", 0.3f, 0.3f, true);
        coinPrefab.AddComponent<Coin>().coinGetSound = new AudioClip("CoinGet");

        GameObject bumperPrefab = Prefab("Bumper", 0.6f, 0.6f, true);
        bumperPrefab.AddComponent<Animator>();
        bumperPrefab.AddComponent<Bumper>();

        GameObject helmetPrefab = new GameObject("Helmet");
        // The helmet template has no collider; it is handed to ItemManager below.
        helmetPrefab.SetActive(false);
        helmetPrefab.AddComponent<Renderer>();
        helmetPrefab.AddComponent<Helmet>();

        GameObject gameOverPrefab = new GameObject("GameOver");
        // Kept inactive as a template for GameManager; it is a CommonGui too, so it shares the
        // menu fields.
        gameOverPrefab.SetActive(false);
        gameOverPrefab.AddComponent<AudioSource>();
        GameOver gameOver = gameOverPrefab.AddComponent<GameOver>();
        SetMenuFields(gameOver);
        gameOver.gameOverSound = new AudioClip("GameOver");
        gameOver.gameOverGuiAppears = new AudioClip("GameOverGuiAppears");

        // The first platform is centred at y = 1, so its top is at 1 + 0.3 / 2 = 1.15.
        GameObject firstPlatform = (GameObject)Object.Instantiate(platformPrefab, new Vector3(0, 1, 0), Quaternion.identity);
        firstPlatform.name = "First Platform";

        GameObject player = new GameObject("Player");
        player.tag = "Player";
        // The player's box is 0.5 high, so its bottom at 1.4 - 0.25 = 1.15 rests exactly on the
        // first platform's top.
        player.transform.position = new Vector3(0, 1.4f, 0);
        player.AddComponent<Rigidbody>();
        // This size gives PlayerController a halfHeight of 0.25 from the collider bounds.
        player.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1);
        player.AddComponent<Renderer>();
        player.AddComponent<PlayerController>();

        GameObject mainCamera = new GameObject("Main Camera");
        // Camera.main finds the camera by this tag.
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(0, 0, -10);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<FollowerCamera>().target = player.transform;

        GameObject background = new GameObject("Background");
        background.transform.parent = mainCamera.transform;
        // The parent is at z = -10 and has no rotation, so the background ends up at world z = 10,
        // behind the player at z = 0.
        background.transform.localPosition = new Vector3(0, 0, 20);
        background.AddComponent<Renderer>();
        background.AddComponent<BackgroundScroll>().target = mainCamera.transform;

        GameObject controller = new GameObject("GameController");
        // OxygenBottle and PlayerController find this object by its tag and then look up Timer and
        // GameManager on it, so those components must stay on this object.
        controller.tag = "GameController";
        controller.AddComponent<AudioSource>();
        controller.AddComponent<CoinManager>();
        controller.AddComponent<ItemManager>().helmetPrefab = helmetPrefab;
        // Timer finds the player by the "Player" tag in its Start, so that tag must be set on the
        // player.
        controller.AddComponent<Timer>();
        InGameGui inGameGui = controller.AddComponent<InGameGui>();
        inGameGui.mySkin = new GUISkin();
        inGameGui.coinTexture = new Texture2D("Coin");
        inGameGui.buttonSound = new AudioClip("Button");
        GameManager gameManager = controller.AddComponent<GameManager>();
        gameManager.player = player.transform;
        // The chain of platforms starts from the copy's LinearMovement, not from the template's.
        gameManager.lastPlatform = firstPlatform.GetComponent<LinearMovement>();
        gameManager.platformPrefab = platformPrefab;
        gameManager.oxygenBottlePrefab = bottlePrefab;
        gameManager.alienPrefab = alienPrefab;
        gameManager.coinPrefab = coinPrefab;
        gameManager.bumperPrefab = bumperPrefab;
        gameManager.gameOverPrefab = gameOverPrefab;
    }

    /// <summary>
    /// An inactive object with a box collider and a renderer, to be copied.
    /// </summary>
    private static GameObject Prefab(string name, float width, float height, bool isTrigger)
    {
        GameObject prefab = new GameObject(name);
        // Inactive, so the template itself neither runs its scripts nor takes part as a live
        // object; only its copies are used.
        prefab.SetActive(false);
        BoxCollider box = prefab.AddComponent<BoxCollider>();
        // Depth is 1 in every template, since only width and height vary.
        box.size = new Vector3(width, height, 1);
        box.isTrigger = isTrigger;
        prefab.AddComponent<Renderer>();
        return prefab;
    }

    /// <summary>
    /// The skin, textures and sounds shared by the menu and the game over screen.
    /// </summary>
    private static void SetMenuFields(CommonGui gui)
    {
        gui.mySkin = new GUISkin();
        gui.buttonSound = new AudioClip("Button");
        gui.emptyBoostTexture = new Texture2D("EmptyBoost");
        gui.coinTexture = new Texture2D("Coin");
        gui.selectedItemMark = new Texture2D("SelectedMark");
        gui.itemPurchasedSound = new AudioClip("ItemPurchased");
        gui.notEnoughCoinsSound = new AudioClip("NotEnoughCoins");
        gui.boostUnequipedSound = new AudioClip("BoostUnequiped");
    }
}
