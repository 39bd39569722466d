/*
 * Holds the static catalogue of eight purchasable boosts, each with a name, price, icon path and
 * description. Named static properties report each boost's isEnabled flag by finding its entry by
 * name. Because the list is static, the flags persist across scenes. Start attaches a helmet
 * object to the player when the helmet boost is on. DisableItems clears every flag, and GameOver
 * calls it when a run ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Manages the game boosts.
/// It initializes the list of available items and it launches the actual used items.
/// </summary>
public class ItemManager : MonoBehaviour
{
    /// <summary>
    /// The helmet prefab.
    /// </summary>
    public GameObject helmetPrefab;
    
    /// <summary>
    /// All the available items.
    /// </summary>
    public static List<Item> items = new List<Item>()
    {
        new Item(){
            // Each name must be unique and must equal the literal used by its property below.
            // Single throws InvalidOperationException when no item or more than one item matches.
            name = "MoreOxygen", 
            price = 20, 
            iconPath = "Textures/Boosts/MoreOxygen", 
            description = "Bottles give you more oxygen"},
        
        new Item(){
            name = "MoreCoins", 
            price = 15, 
            iconPath = "Textures/Boosts/MoreCoins", 
            description = "More coins appear"},
        
        new Item(){
            name = "DoubleCoins", 
            price = 20, 
            iconPath = "Textures/Boosts/DoubleCoins", 
            description = "Coins count twice"},
        
        new Item(){
            name = "SlowEnemies", 
            price = 25, 
            iconPath = "Textures/Boosts/SlowEnemies", 
            description = "Enemy slowdown"},
        
        new Item(){
            name = "Helmet", 
            price = 75, 
            iconPath = "Textures/Boosts/Helmet", 
            description = "Protection against five enemies"},
        
        new Item(){
            name = "PowerfulSpring", 
            price = 50, 
            iconPath = "Textures/Boosts/PowerfulSpring", 
            description = "Springs boost you further"},
        
        new Item(){
            name = "EnemyJump", 
            price = 50, 
            iconPath = "Textures/Boosts/EnemyJump", 
            description = "Aliens act like springs"},
        
        new Item(){
            name = "SlowPlatforms", 
            price = 50, 
            iconPath = "Textures/Boosts/SlowPlatforms", 
            description = "Slower mobile platforms"}
    };


    /// <summary>
    /// Every getter scans the whole list on each access instead of caching the item.
    /// </summary>
    public static bool moreOxygen
    {
        get{ return items.Single(i => i.name == "MoreOxygen").isEnabled; }
    }

    public static bool slowEnemies
    {
        get{ return items.Single(i => i.name == "SlowEnemies").isEnabled; }
    }

    public static bool moreCoins
    {
        get{ return items.Single(i => i.name == "MoreCoins").isEnabled; }
    }

    /// <summary>
    /// The only boost with a setter; Helmet sets it to false when its energy drops to zero.
    /// </summary>
    public static bool helmet
    {
        get{ return items.Single(i => i.name == "Helmet").isEnabled; }
        set{ items.Single(i => i.name == "Helmet").isEnabled = value; }
    }

    public static bool doubleCoins
    {
        get{ return items.Single(i => i.name == "DoubleCoins").isEnabled; }
    }

    public static bool slowPlatforms
    {
        get{ return items.Single(i => i.name == "SlowPlatforms").isEnabled; }
    }

    public static bool enemyJump
    {
        get{ return items.Single(i => i.name == "EnemyJump").isEnabled; }
    }

    public static bool powerfulSpring
    {
        get{ return items.Single(i => i.name == "PowerfulSpring").isEnabled; }
    }

    /// <summary>
    /// If the player has the helmet active, a helmet prefab is attacched to the player.
    /// </summary>
    private void Start()
    {
        //Check if the player has a helmet possessed.
        if (helmet)
        {
            // Instantiate returns an Object, so it is cast to GameObject before the transform is
            // taken.
            Transform helmetTransform = (Instantiate(helmetPrefab) as GameObject).transform;
            // FindWithTag returns null when no object tagged Player exists, and reading transform
            // would then throw.
            helmetTransform.parent = GameObject.FindWithTag("Player").transform;
            // Set after parenting, so the offset is relative to the player: 0.125 units above its
            // origin.
            helmetTransform.localPosition = new Vector2(0, 0.125f);
            // Renames the clone to Helmet.helmetName so it no longer carries the "(Clone)" suffix.
            helmetTransform.name = Helmet.helmetName;
        }
    }

    /// <summary>
    /// Disables all the items.
    /// </summary>
    public void DisableItems()
    {
        // Clearing the shared flags means a bought boost lasts for only one run.
        foreach(Item item in items)
        {
            item.isEnabled = false;
        }
    }
}
