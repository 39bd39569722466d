/// <summary>
/// A boost that can be bought and enabled for a play.
/// </summary>
public class Item
{
    /// <summary>
    /// The item name, used to look it up.
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// The item price, in coins.
    /// </summary>
    public int price { get; set; }

    /// <summary>
    /// The resource path of the item icon.
    /// </summary>
    public string iconPath { get; set; }

    /// <summary>
    /// Determines if the item is active.
    /// </summary>
    public bool isEnabled { get; set; }

    /// <summary>
    /// The english description of the item.
    /// </summary>
    public string description { get; set; }
}
