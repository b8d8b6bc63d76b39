// Stand-in for NGUI's inventory example InvDatabase: a scene component holding item definitions.
// Every database in the scene is listed; a full item id is the database id in the upper 16 bits
// and the item's id16 in the lower 16.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
    private static List<InvDatabase> mList = new List<InvDatabase>();

    public int databaseID = 0;
    public List<InvBaseItem> items = new List<InvBaseItem>();

    /// <summary>
    /// The databases in the scene, in the order they woke.
    /// </summary>
    public static List<InvDatabase> list
    {
        get
        {
            mList.RemoveAll(db => db == null);
            return mList;
        }
    }

    private void Awake()
    {
        mList.Add(this);
    }

    private void OnDestroy()
    {
        mList.Remove(this);
    }

    /// <summary>
    /// The base item with this full id, or null when no database or item matches.
    /// </summary>
    public static InvBaseItem FindByID(int id)
    {
        int dbID = (id >> 16) & 0xFFFF;
        int itemID = id & 0xFFFF;
        foreach (InvDatabase db in list)
        {
            if (db.databaseID != dbID || db.items == null)
            {
                continue;
            }
            foreach (InvBaseItem item in db.items)
            {
                if (item != null && item.id16 == itemID)
                {
                    return item;
                }
            }
        }
        return null;
    }
}
