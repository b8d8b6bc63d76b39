// Stand-in for NGUI's inventory example InvBaseItem: the definition of an item in a database.
using System;
using UnityEngine;

[Serializable]
public class InvBaseItem
{
    public enum Slot
    {
        None,
        Weapon,
        Shield,
        Body,
        Shoulders,
        Bracers,
        Boots,
        Trinket,
    }

    /// <summary>
    /// The item's id within its database (the lower 16 bits of a full item id).
    /// </summary>
    public int id16;
    public string name;
    public Slot slot = Slot.None;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
    public string iconName = "";

    /// <summary>
    /// Prefab shown on the matching InvAttachmentPoint when the item is equipped.
    /// </summary>
    public GameObject attachment;
}
