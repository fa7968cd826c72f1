// Stand-in for NGUI (widgets, button message, centre-on-child, position tween, NGUITools) and
// NGUI's inventory example classes (InvDatabase, InvBaseItem, InvGameItem, InvEquipment).
// Only the members src/ uses; the widgets hold their state for the host to show.
using System.Collections.Generic;
using UnityEngine;

// Stand-in for NGUI's UILabel: the text and colour of a label.
public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

// Stand-in for NGUI's UISprite: the name of the atlas sprite it shows.
public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}

// Stand-in for NGUI's UISlicedSprite: a UISprite drawn nine-sliced.
public class UISlicedSprite : UISprite
{
}

// Stand-in for NGUI's UISlider: its fill value, 0 to 1.
public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;
}

// Stand-in for NGUI's UITexture: the texture it draws.
public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

// Stand-in for NGUI's UIButtonMessage: on a click, sends functionName to target
// (its own game object when target is null). Disabled, or with no function name, it does nothing.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick ()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject go = (target != null) ? target : gameObject;
		go.SendMessage(functionName);
	}
}

// Stand-in for NGUI's UICenterOnChild: remembers which child is centred; the host centres one
// with CenterOn (no scrolling is animated).
public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject;

	public void CenterOn (Transform t)
	{
		centeredObject = (t != null) ? t.gameObject : null;
	}
}

// Stand-in for NGUI's TweenPosition: moves the local position linearly from where it is to a
// target over a duration in unscaled time; enabled while running, disabled at the end.
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	float factor;

	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tp = go.GetComponent<TweenPosition>();
		if (tp == null) tp = go.AddComponent<TweenPosition>();
		tp.from = go.transform.localPosition;
		tp.to = pos;
		tp.duration = duration;
		tp.factor = 0f;

		if (duration <= 0f)
		{
			go.transform.localPosition = pos;
			tp.enabled = false;
		}
		else tp.enabled = true;
		return tp;
	}

	void Update ()
	{
		factor += (duration > 0f) ? Time.unscaledDeltaTime / duration : 1f;

		if (factor >= 1f)
		{
			transform.localPosition = to;
			enabled = false;
		}
		else transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

// Stand-in for NGUITools: the one helper src uses.
public static class NGUITools
{
	// A random int from min to max, both included.
	public static int RandomRange (int min, int max)
	{
		if (min >= max) return min;
		return Random.Range(min, max + 1);
	}
}

// Stand-in for NGUI's InvBaseItem: an item template in an InvDatabase. id is its number within
// that database; slot is where it is equipped.
[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Head }

	public int id;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

// Stand-in for NGUI's InvGameItem: one item made from a template, with a quality and a level.
// The game passes the item's full ID to the constructor, and reads it no more.
[System.Serializable]
public class InvGameItem
{
	// Twelve qualities, worst to best (values 0 to 11).
	public enum Quality { Broken, Cursed, Damaged, Worn, Plain, Sturdy, Polished, Fine, Superior, Enchanted, Magical, Legendary }

	public InvBaseItem baseItem;
	public Quality quality = Quality.Plain;
	public int itemLevel = 1;

	public InvGameItem (int id, InvBaseItem baseItem)
	{
		this.baseItem = baseItem;
	}
}

// Stand-in for NGUI's InvDatabase: a list of item templates under a database id.
// A full item ID is (databaseID << 16) | item id; FindByID searches every InvDatabase in the scene.
public class InvDatabase : MonoBehaviour
{
	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvBaseItem FindByID (int id)
	{
		int dbID = id >> 16;
		int itemID = id & 0xFFFF;

		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(InvDatabase)))
		{
			InvDatabase db = o as InvDatabase;
			if (db == null || db.databaseID != dbID || db.items == null) continue;

			foreach (InvBaseItem item in db.items)
				if (item != null && item.id == itemID) return item;
		}
		return null;
	}
}

// Stand-in for NGUI's InvEquipment: one equipped item per slot; equipping replaces the slot's
// previous item. Items whose template has slot None are not equipped.
public class InvEquipment : MonoBehaviour
{
	public InvGameItem[] equippedItems = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	public void Equip (InvGameItem item)
	{
		if (item == null || item.baseItem == null || item.baseItem.slot == InvBaseItem.Slot.None) return;
		equippedItems[(int)item.baseItem.slot] = item;
	}
}
