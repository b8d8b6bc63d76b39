using UnityEngine;

/// <summary>
/// Very simple item slot -- either displays the inventory slot's item, or the provided preview item.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// Inventory that contains the equipment.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// Type of equipment to show in the slot.
	/// </summary>

	public InvBaseItem.Slot slot;

	/// <summary>
	/// The item that this object observes.
	/// </summary>

	protected override InvGameItem observedItem
	{
		get
		{
			// With no equipment assigned the slot shows nothing.
			return (equipment != null) ? equipment.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Replace the currently observed item.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment the item passed in is returned unchanged, as if no swap took place.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
