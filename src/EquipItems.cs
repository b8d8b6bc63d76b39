using UnityEngine;

/// <summary>
/// Randomly equips 3 items out of the ones assigned in the Editor.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
    public int[] itemIDs;

    void Start ()
    {
        // Null or empty itemIDs equip nothing, yet the component still destroys itself at the end
        // of Start.
        if (itemIDs != null && itemIDs.Length > 0)
        {
            // First get the Equipment script
            InvEquipment eq = GetComponent<InvEquipment>();
            // InvEquipment is added when missing so the items below have somewhere to go.
            if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

            // The integer Random.Range excludes the upper bound, so quality runs from 0 to 11.
            int maxQuality = 12;

            // Loop through all the items
            for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
            {
                int id = itemIDs[i];

                // Resolve the item
                InvBaseItem bi = InvDatabase.FindByID(id);

                // Unresolved IDs are logged and skipped while the remaining IDs are still
                // equipped.
                if (bi != null)
                {
                    // Create an item
                    InvGameItem item = new InvGameItem(id, bi);

                    // Randomize properties
                    item.quality	= (InvGameItem.Quality)UnityEngine.Random.Range(0, maxQuality);
                    item.itemLevel	= NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

                    // And finally equip it
                    eq.Equip(item);
                }
                else Debug.LogWarning("Can't resolve the item ID of " + id);
            }
        }

        // Remove this script as it's no longer needed
        Destroy(this);
    }
}
