using UnityEngine;

/// <summary>
/// Simple script that links up to the specified storage slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// Item storage that contains the item.
	/// </summary>

	public UIItemStorage storage;

	/// <summary>
	/// Item slot index.
	/// </summary>

	public int slot = 0;

	/// <summary>
	/// Item that will be drawn in the slot.
	/// </summary>

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Replace the currently observed item.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage the item passed in comes back unchanged; slot is the index into that
		// storage.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
