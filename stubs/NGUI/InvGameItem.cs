// Stand-in for NGUI's inventory example InvGameItem: one concrete item made from a base item,
// with its own quality and level.
using System;

[Serializable]
public class InvGameItem
{
    // Twelve grades, from the worst to the best.
    public enum Quality
    {
        Grade1, Grade2, Grade3, Grade4, Grade5, Grade6, Grade7, Grade8, Grade9, Grade10, Grade11, Grade12
    }

    public Quality quality = Quality.Grade5;
    public int itemLevel = 1;

    private int mBaseItemID;
    private InvBaseItem mBaseItem;

    public InvGameItem(int id, InvBaseItem bi)
    {
        mBaseItemID = id;
        mBaseItem = bi;
    }

    public int baseItemID
    {
        get { return mBaseItemID; }
    }

    public InvBaseItem baseItem
    {
        get { return mBaseItem; }
    }
}
