/*
 * Equips each listed item ID on this object's InvEquipment, adding that component if it is
 * missing. Each item gets a random quality and level. The script then destroys itself, so this
 * setup runs only once.
 */
using UnityEngine;

/// <summary>
/// This script will add the specified item to the specified equipment automatically on Start().
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			int high = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{
					InvGameItem gi = new InvGameItem(id, bi);
					// Integer Random.Range excludes its upper bound, so quality is one of 0
					// through 11.
					gi.quality = (InvGameItem.Quality)Random.Range(0, high);
					gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					eq.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		Destroy(this);
	}
}
