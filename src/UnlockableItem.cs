/*
 * Decides and stores whether an item is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockableItem : MonoBehaviour
{

	public string id;
	public int cost;
	public bool isUnlocked;

	public void Init()
	{
		if (isUnlocked)
			return;

		// XP must exceed cost: with cost 100 and 100 XP, only the other two conditions can unlock.
		isUnlocked = GameController.GetXP() > cost || UnlockVehiclesShopItem.AreVehiclesUnlocked() || PlayerPrefs.GetInt(id) == 1;
	}

	public void Unlock()
	{
		PlayerPrefs.SetInt(id, 1);
		PlayerPrefs.Save();
		isUnlocked = true;
	}
}
