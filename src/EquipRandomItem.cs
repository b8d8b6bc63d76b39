using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Example script that equips the inventory with a randomly selected item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	/// <summary>
	/// Equipment that will receive the random item.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// Items come only from InvDatabase.list[0], so at least one database must exist.
	/// </summary>
	void OnClick ()
	{
		if (equipment == null)
		{
			// Nothing to equip if there is no equipment
			return;
		}

		// Get a list of all inventory items defined
		List<InvBaseItem> items = InvDatabase.list[0].items;

		if (items.Count == 0)
		{
			// This should never happen, but just in case.
			return;
		}

		// The integer Random.Range excludes the upper bound, so quality runs from 0 to 11.
		int maxQuality = 12;
		
		// Select a random item
		int index = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[index];

		// Create a new item
		InvGameItem item = new InvGameItem(index, baseItem);

		// Randomize some properties
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		// The level is drawn from the base item's own minimum and maximum.
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Finally, equip the item
		equipment.Equip(item);
	}
}
