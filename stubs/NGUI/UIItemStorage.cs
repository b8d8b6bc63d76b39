// Stand-in for NGUI's inventory example UIItemStorage: a fixed number of numbered item slots.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIItemStorage : MonoBehaviour
{
    public int maxItemCount = 8;

    [NonSerialized]
    private List<InvGameItem> mItems;

    /// <summary>
    /// The item in the slot, or null when it is empty or out of range.
    /// </summary>
    public InvGameItem GetItem(int slot)
    {
        if (mItems != null && slot >= 0 && slot < mItems.Count)
        {
            return mItems[slot];
        }
        return null;
    }

    /// <summary>
    /// Puts item in the slot and returns the previous one. A slot out of range is refused: the
    /// item itself comes back.
    /// </summary>
    public InvGameItem Replace(int slot, InvGameItem item)
    {
        if (slot < 0 || slot >= maxItemCount)
        {
            return item;
        }
        if (mItems == null)
        {
            mItems = new List<InvGameItem>();
        }
        while (mItems.Count <= slot)
        {
            mItems.Add(null);
        }
        InvGameItem previous = mItems[slot];
        mItems[slot] = item;
        return previous;
    }
}
