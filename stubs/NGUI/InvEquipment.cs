// Stand-in for NGUI's inventory example InvEquipment: the items a character wears, one per slot.
// Putting an item in a slot shows its attachment prefab on that slot's attachment points below.
using System;
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
    // One entry per slot, indexed by the Slot value (None's entry stays empty).
    [NonSerialized]
    private InvGameItem[] mItems;

    /// <summary>
    /// Puts the item in its base item's slot and returns what was there. An item without a base
    /// item is returned unchanged.
    /// </summary>
    public InvGameItem Equip(InvGameItem item)
    {
        if (item == null || item.baseItem == null)
        {
            return item;
        }
        return Replace(item.baseItem.slot, item);
    }

    /// <summary>
    /// Puts item (null empties it) in the slot and returns the previous item. An item that
    /// belongs to another slot, or the None slot, is refused: the item itself comes back.
    /// </summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        InvBaseItem bi = (item != null) ? item.baseItem : null;
        if (slot == InvBaseItem.Slot.None || (bi != null && bi.slot != slot))
        {
            return item;
        }

        int index = (int)slot;
        if (mItems == null)
        {
            mItems = new InvGameItem[Enum.GetValues(typeof(InvBaseItem.Slot)).Length];
        }
        InvGameItem previous = mItems[index];
        mItems[index] = item;

        GameObject prefab = (bi != null) ? bi.attachment : null;
        foreach (InvAttachmentPoint point in GetComponentsInChildren<InvAttachmentPoint>())
        {
            if (point.slot == slot)
            {
                point.Attach(prefab);
            }
        }
        return previous;
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        int index = (int)slot;
        if (mItems != null && index >= 0 && index < mItems.Length)
        {
            return mItems[index];
        }
        return null;
    }
}
