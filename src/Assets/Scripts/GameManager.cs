using MivaTia.GuiTools;
using UnityEngine;
using System.Linq;

/// <summary>
/// Class for managing game: creating platforms, enemies, items, increasing difficulty...
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The last created platform, save it for creating the next one.
    /// </summary>
    public LinearMovement lastPlatform;

    /// <summary>
    /// The player transform.
    /// </summary>
    public Transform player;
    
    /// <summary>
    /// The position in the "y" axis up to which platforms are created.
    /// </summary>
    private float spawnLimit;
    
    /// <summary>
    /// The position in the "y" axis for creating new platforms.
    /// </summary>
    private float spawnTrigger;
    
    /// <summary>
    /// The platform prefab.
    /// </summary>
    public GameObject platformPrefab;

    /// <summary>
    /// The height from which the next oxygen bottle is created.
    /// </summary>
    private float metersForNextOxygenBottle;
    
    /// <summary>
    /// The oxygen bottle prefab.
    /// </summary>
    public GameObject oxygenBottlePrefab;

    /// <summary>
    /// The player's meters.
    /// </summary>
    public static int meters;

    /// <summary>
    /// Checks if a platform is the first one in the screen to create, for avoiding weird positions.
    /// </summary>
    private bool isFirstScreenPlatform;
    
    /// <summary>
    /// Checks if the game has ended, for avoiding multiple calls to it.
    /// </summary>
    private bool isGameOver;
    
    /// <summary>
    /// The game over prefab.
    /// </summary>
    public GameObject gameOverPrefab;
    
    /// <summary>
    /// The probability for creating an enemy in each platform.
    /// </summary>
    private float currentEnemyProbability;

    /// <summary>
    /// The current difficulty setting.
    /// </summary>
    private float currentMaxYSeparation = 1.1f;
    
    /// <summary>
    /// The current X difficulty setting.
    /// </summary>
    private float currentMaxXSeparation = 1.5f;

    /// <summary>
    /// Minimum separation from the previous platform.
    /// </summary>
    private float minPlatformYSeparation = 1f;
    
    /// <summary>
    /// Max separation from the previous platform.
    /// </summary>
    private float maxPlatformYSeparation = 2f;

    /// <summary>
    /// Maximun separation from the X coord from the previous platform. The objective is to make the game easier.
    /// </summary>
    private float maxPlatformXSeparation = 2.5f;

    /// <summary>
    /// The size of the vertical space that will be filled with platforms.
    /// </summary>
    private float spawnSize = 15f;

    /// <summary>
    /// The horizontal displacement for moving platforms.
    /// </summary>
    private float horizontalDisplacement = 2;
    
    /// <summary>
    /// The vertical and diagonal displacement for moving platforms.
    /// </summary>
    private float verticalAndDiagonDisplacement = 1.5f;
    
    /// <summary>
    /// The maximum platform speed.
    /// </summary>
    private float maxSpeed = 2;
    
    /// <summary>
    /// The minimum platform speed.
    /// </summary>
    private float minSpeed = 0.7f;
    
    /// <summary>
    /// The platform speed used for the setting right now. It increases with player's meters.
    /// </summary>
    private float currentMaxSpeed = 1;
    
    /// <summary>
    /// The maximum probability for a platform to move horizontally or vertically.
    /// </summary>
    private float maxMovevementProbability = 3;
    
    /// <summary>
    /// The probability that the platform moves for the level that we are playing right now. Increases over time.
    /// </summary>
    private float currentMovementProbability = 1;

    /// <summary>
    /// The object name of the oxygen bottle spawned inside a platform. It's important that the inner platform name is that one, just for avoiding adding coins in the same object.
    /// </summary>
    private string oxygenBottleName = "OxygenBottle";
    
    /// <summary>
    /// The meters separation between two oxygen bottles.
    /// </summary>
    private float distanceBetweenOxygenBottles = 6;

    /// <summary>
    /// The maximum enemy probability.
    /// </summary>
    private float maxEnemyProbability = 0.5f;
    
    /// <summary>
    /// The minimum enemy speed.
    /// </summary>
    private float minEnemySpeed = 1;
    
    /// <summary>
    /// The maximum enemy speed.
    /// </summary>
    private float maxEnemySpeed = 1.4f;
    
    /// <summary>
    /// The horizontal length of the path that an enemy will follow.
    /// </summary>
    private float enemyMovement = 3;
    
    /// <summary>
    /// The last enemy created. Store it for avoiding multiple enemies at the same height.
    /// </summary>
    private Transform lastEnemy;

    /// <summary>
    /// The coin prefab.
    /// </summary>
    public GameObject coinPrefab;
    
    /// <summary>
    /// The vertical coin offset.
    /// </summary>
    private float coinVerticalOffset = 0.28f;

    /// <summary>
    /// The bumper prefab.
    /// </summary>
    public GameObject bumperPrefab;
    
    /// <summary>
    /// The bumper probability.
    /// </summary>
    private float bumperProbability = 2;

    /// <summary>
    /// The game starts resetting the meters, creating the first screen of platforms and showing the banner.
    /// </summary>
    private void Start()
    { 
        // meters is static, so it keeps its value across scene loads unless reset here.
        meters = 0;
        metersForNextOxygenBottle = distanceBetweenOxygenBottles;
        // lastPlatform must already be assigned, because CreateScreen reads its position.
        CreateScreen();
        
        UniversalAdMobManager.instance.ShowBanner("Bottom");
    }

    /// <summary>
    /// Checks if the player height is higher than the spawn limit and spawns a new platform.
    /// </summary>
    private void Update()
    {
        // The trigger is halfway up the newest screen. After the first screen spawnLimit is 15, so
        // the next screen is built at y 7.5.
        if (player.position.y >= spawnTrigger)
        {
            IncrementDifficulty();
            CreateScreen();
        }
        
        // meters only goes up and is truncated, so y 7.9 counts as 7.
        if(player.position.y > meters)
        {
            meters = (int) player.position.y;
        }
    }

    /// <summary>
    /// Increases game difficulty.
    /// </summary>
    private void IncrementDifficulty()
    {
        // Each value rises once per screen until it reaches its cap, and may pass the cap by up to
        // one step. For example, currentMaxSpeed goes from 1 to 2 in about 10 screens.
        if (currentMaxSpeed < maxSpeed)
        {
            currentMaxSpeed += 0.1f;        
        }

        if (currentMaxXSeparation < maxPlatformXSeparation)
        {
            currentMaxXSeparation += 0.05f;            
        }

        if (currentMaxYSeparation < maxPlatformYSeparation)
        {
            currentMaxYSeparation += 0.05f;            
        }

        if (currentMovementProbability < maxMovevementProbability)
        {
            currentMovementProbability += 0.1f;            
        }
        
        if (currentEnemyProbability < maxEnemyProbability)
        {
            currentEnemyProbability += 0.1f;            
        }
    }

    /// <summary>
    /// Creates the next vertical screen to fill with platforms.
    /// </summary>
    private void CreateScreen()
    {
        spawnLimit += spawnSize;
        spawnTrigger = spawnLimit - spawnSize * 0.5f;
        isFirstScreenPlatform = true;
        // Each new platform is at least minPlatformYSeparation (1) above the previous one's
        // position or target point, so this loop always ends.
        while (lastPlatform.cachedTransform.position.y < spawnLimit)
        {
            CreatePlatform();

            // The first platform at or above each 6-meter mark gets a bottle. The first mark is at
            // 6.
            if (lastPlatform.cachedTransform.position.y >= metersForNextOxygenBottle)
            {
                metersForNextOxygenBottle += distanceBetweenOxygenBottles;
                CreateOxygenBottle();
            }

            // Keep this order. CreateCoins looks for the bottle by name, and CreateBumper needs
            // childCount 1, which any coin or bottle parented earlier raises.
            CreateEnemy();
            CreateCoins();
            CreateBumper();
        }
    }

    /// <summary>
    /// Creates a bumper in the last platform that has been created, in the case that the probability is ok.
    /// The bumper forces the player to jump again even if it's falling.
    /// </summary>
    private void CreateBumper()
    {
        // Random.Range(1f, 10f) <= 2 holds about 1 time in 9. A platform that already has a coin
        // or bottle gets no bumper.
        if (lastPlatform.cachedTransform.childCount == 1 && Random.Range(1f, 10f) <= bumperProbability)
        {
            Transform tempBumper = (Instantiate(bumperPrefab) as GameObject).transform;
            tempBumper.parent = lastPlatform.cachedTransform;
            tempBumper.localPosition = new Vector3(0, 0.312f, 0);
        }
    }

    /// <summary>
    /// Creates an oxygen bottle inside the last platform.
    /// </summary>
    private void CreateOxygenBottle()
    {
        Transform oxygenTransform = (Instantiate(oxygenBottlePrefab) as GameObject).transform;
        // CreateCoins finds the bottle by this name, so it must match.
        oxygenTransform.name = oxygenBottleName;
        oxygenTransform.parent = lastPlatform.cachedTransform;
        oxygenTransform.localPosition = new Vector3(0, 0.44f, 0);
    }

    /// <summary>
    /// Creates a platform, static or moving, in a given position in the next generated screen.
    /// Sets the movement of the platform, if it's going to move, and if it isn't, checks if 
    /// the last created platform is moving vertically or not, for avoiding weird platform positions. 
    /// </summary>
    private void CreatePlatform()
    {
        LinearMovement tempPlatform = (Instantiate(platformPrefab, GetPlatformPosition(), Quaternion.identity) as GameObject).GetComponent<LinearMovement>();
        // The draw is 0 to 10, so a probability of 1 moves about 10% of platforms and the cap of 3
        // about 30%.
        if(Random.Range(0.0f, 10.0f) <= currentMovementProbability)
        {
            float tempSpeed = 0;
            tempPlatform.targetPoint = tempPlatform.cachedTransform.position;

            //1 horizontal, 2 vertical, 3 diagonal
            int platformType = Random.Range(1, 4);
            // The first platform of each screen always moves horizontally, but platformType keeps
            // its drawn value for the checks below.
            if(isFirstScreenPlatform || platformType == 1) //Horizontal
            {
                tempPlatform.targetPoint.x += Random.Range(0, 2) == 1 ? - horizontalDisplacement : horizontalDisplacement;
            }
            else if(platformType == 2) //Vertical
            {
                tempPlatform.targetPoint.y += verticalAndDiagonDisplacement;
            }
            else if (platformType == 3) //Diagonal
            {
                tempPlatform.targetPoint.x += Random.Range(0, 2) == 1 ? - verticalAndDiagonDisplacement : verticalAndDiagonDisplacement;
                tempPlatform.targetPoint.y += verticalAndDiagonDisplacement;
            }

            // If the previous platform moves upward, this one starts at its target point and
            // travels back at the same speed.
            if(platformType != 1 && lastPlatform.targetPoint.y > lastPlatform.cachedTransform.position.y)
            {
                tempPlatform.reverseMovement = true;
                tempSpeed = lastPlatform.speed;
            }
            else if(platformType == 1 && lastPlatform.targetPoint.y == lastPlatform.cachedTransform.position.y)
            {
                // This keeps drawing until the speed is within 0.2 of lastPlatform.speed. For
                // example, a previous speed of 1.0 accepts 0.8 to 1.2. It can only finish if that
                // speed is at most 0.2 outside the minSpeed to currentMaxSpeed range.
                do
                {
                   tempSpeed = Random.Range(minSpeed, currentMaxSpeed); 
                }while (Mathf.Abs(tempSpeed - lastPlatform.speed) >= 0.2f);    
            }
            else
            {
                tempSpeed = Random.Range(minSpeed, currentMaxSpeed);
            }
            
            // Reversed platforms keep the copied speed. Other platforms are slowed, for example
            // from 1.2 to 0.9.
            if (ItemManager.slowPlatforms && !tempPlatform.reverseMovement)
            {
                tempSpeed *= 0.75f;
            }
            tempPlatform.speed = tempSpeed;
        }


        // Static platforms keep the prefab's speed. GetPlatformPosition and CreateEnemy treat
        // speed 0 as static.
        lastPlatform = tempPlatform;
        isFirstScreenPlatform = false;
    }

    /// <summary>
    /// Gets the random position for the new platform.
    /// </summary>
    /// <returns>
    /// The platform position.
    /// </returns>
    private Vector3 GetPlatformPosition()
    {
        // If the last platform is not moving, position it correctly in it's static position.
        Vector3 tempVector = lastPlatform.speed == 0 ? lastPlatform.cachedTransform.position : (Vector3)lastPlatform.targetPoint;

        // For example, base (0, 10) with separations 1.5 and 1.1 gives x between -1.5 and 1.5 and
        // y between 11 and 11.1.
        float x = Random.Range(tempVector.x - currentMaxXSeparation, tempVector.x + currentMaxXSeparation);
        float y = Random.Range(tempVector.y + minPlatformYSeparation, tempVector.y + currentMaxYSeparation);

        return new Vector3(x, y, 0.0f);
    }

    /// <summary>
    /// Creates a enemy above a stationary platform, in the case that the probability is ok.
    /// </summary>
    private void CreateEnemy()
    {
        // Enemies only go on static platforms. currentEnemyProbability starts at 0, so the first
        // screen never gets one.
        if (lastPlatform.speed != 0 || Random.Range(0.0f, 1.0f) >= currentEnemyProbability)
        {
            return;
        }
        
        // A new enemy must be more than 4 units from the last one's current position.
        if(lastEnemy == null || Vector2.Distance(lastEnemy.position, lastPlatform.cachedTransform.position) > 4)
        {
            LinearMovement tempEnemy = (Instantiate(alienPrefab) as GameObject).GetComponent<LinearMovement>();
            // The path is enemyMovement long and centred on the platform: from x - 1.5 to x + 1.5,
            // 0.43 above it.
            tempEnemy.cachedTransform.position = tempEnemy.targetPoint = new Vector2(lastPlatform.cachedTransform.position.x - enemyMovement * 0.5f, lastPlatform.cachedTransform.position.y + 0.43f); //The position of the alien should be above the platform
            tempEnemy.targetPoint.x += enemyMovement;
            tempEnemy.speed = Random.Range(minEnemySpeed, maxEnemySpeed);
            
            if (ItemManager.slowEnemies)
            {
                tempEnemy.speed *= 0.75f;
            }
            tempEnemy.reverseMovement = Random.Range(0, 2) == 1;
            lastEnemy = tempEnemy.cachedTransform;
        }
    }

    /// <summary>
    /// Creates coins into a platform if there aren't any oxygen bottles on it, with a given probability.
    /// </summary>
    private void CreateCoins()
    {
        if (lastPlatform.cachedTransform.Find(oxygenBottleName))
        {
            return;
        }

        int coinProbability = ItemManager.moreCoins ? 1 : 0;
        // The integer range gives 0 to 4, so coins appear 1 time in 5, or 2 in 5 with moreCoins.
        if(Random.Range(0, 5) <= coinProbability)
        {
            // Values 1 and 2 give one centred coin (2 in 3). Value 3 gives two coins 0.3 either
            // side.
            int position = Random.Range(1, 4);
            
            if(position <= 2)
            {
            	CreateCoin(new Vector2(lastPlatform.cachedTransform.position.x, lastPlatform.cachedTransform.position.y + coinVerticalOffset));
            }
            else
            {
                CreateCoin(new Vector2(lastPlatform.cachedTransform.position.x - 0.3f, lastPlatform.cachedTransform.position.y + coinVerticalOffset));
                CreateCoin(new Vector2(lastPlatform.cachedTransform.position.x + 0.3f, lastPlatform.cachedTransform.position.y + coinVerticalOffset));
            }
        }
    }

    /// <summary>
    /// Creates a coin into a given position.
    /// </summary>
    /// <param name="position">
    /// The position to create the coin.
    /// </param>
    private void CreateCoin(Vector2 position)
    {
        Transform tempCoin = (Instantiate(coinPrefab, position, Quaternion.identity) as GameObject).transform;
        // Parenting makes the coin move with the platform and raises its childCount.
        tempCoin.parent = lastPlatform.cachedTransform;
    }

    /// <summary>
    /// Called by the player when the game has ended.
    /// The game over object is created only once.
    /// </summary>
    public void GameOver()
    {
        if (!isGameOver)
        {
            Instantiate(gameOverPrefab);
            isGameOver = true;
        }
    }

    /// <summary>
    /// The alien prefab.
    /// </summary>
    public GameObject alienPrefab;
}
