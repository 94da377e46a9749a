/*
 * Stores map unlock flags in preferences: one global flag that a purchase sets, plus per-map flags
 * keyed by index. ApplyPurchase sets the global flag, asks any MapSelector in the scene to refresh
 * its locks, and then shows a localized confirmation.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockMapShopItem : ShopItem
{
    public const string PREFS_MAPS_UNLOCKED = "maps_unlocked";

	public override void ApplyPurchase(Purchaser.Item item)
    {
        UnlockMaps();

		MapSelector mapSelector = FindObjectOfType<MapSelector> ();
		if (mapSelector != null)
		{
			mapSelector.UpdateLocksOnMaps();
		}

        UIMessage.Show(Localizator.Instance().GetString(LANG.Key.DONE));

    }

	public static void UnlockMaps()
    {
        PrefsHelper.SetBool(PREFS_MAPS_UNLOCKED, true);
    }

    public static bool AreMapsUnlocked()
    {
        return PrefsHelper.GetBool(PREFS_MAPS_UNLOCKED, false);
    }

	public static void UnlockMap(int mapIndex)
	{
		// The key is the global key plus "_map:" plus the index, so index 3 gives
		// "maps_unlocked_map:3".
		PrefsHelper.SetBool(PREFS_MAPS_UNLOCKED + "_map:" + mapIndex, true);
	}

	public static bool IsMapUnlocked(int mapIndex)
	{
		// This reads only the per-map flag, not the global one.
		return PrefsHelper.GetBool(PREFS_MAPS_UNLOCKED + "_map:" + mapIndex, false);
	}
}
