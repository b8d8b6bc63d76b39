// Stand-in for NGUI's inventory example UIItemSlot: the base of a UI slot that shows one item and
// swaps it with the item held on the cursor when clicked.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour
{
    /// <summary>
    /// The item held on the cursor, shared by every slot.
    /// </summary>
    public static InvGameItem mDraggedItem;

    public UISprite icon;
    public UILabel label;

    protected abstract InvGameItem observedItem { get; }

    protected abstract InvGameItem Replace(InvGameItem item);

    /// <summary>
    /// Shows the observed item: its name on the label (empty when none), its icon when it has one.
    /// </summary>
    protected virtual void Update()
    {
        InvGameItem item = observedItem;
        InvBaseItem bi = (item != null) ? item.baseItem : null;

        if (label != null)
        {
            label.text = (bi != null && bi.name != null) ? bi.name : "";
        }
        if (icon != null)
        {
            bool show = bi != null && !string.IsNullOrEmpty(bi.iconName);
            icon.spriteName = show ? bi.iconName : "";
            icon.enabled = show;
        }
    }

    /// <summary>
    /// Swaps the held item with the slot's item. A refused item stays held.
    /// </summary>
    protected virtual void OnClick()
    {
        if (mDraggedItem == null && observedItem == null)
        {
            return;
        }
        mDraggedItem = Replace(mDraggedItem);
    }
}
