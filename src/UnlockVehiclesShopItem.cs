/*
 * Persists a single all-vehicles unlock flag in preferences. ApplyPurchase sets the flag,
 * refreshes the rotator's current item and hides the unlock button when those objects are found.
 * It then shows a fixed confirmation. UnlockVehiclesController reads the same flag at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockVehiclesShopItem : ShopItem
{
    public const string PREFS_VEHICLES_UNLOCKED = "prefs_vehicles_unlocked";

    public override void ApplyPurchase(Purchaser.Item item)
    {
		UnlockAllVehicles();

        UnlockableItemsRotator rotator = FindObjectOfType<UnlockableItemsRotator>();
        UnlockVehiclesController button = FindObjectOfType<UnlockVehiclesController>();

        // Either lookup may return null, and each is checked before use.
        if (rotator != null)
        {
            rotator.ShowCurrentItem();
        }

        if (button != null)
        {
            button.unlockButton.gameObject.SetActive(false);
        }

        UIMessage.Show("Vehicles unlocked!");
    }

	public static void UnlockAllVehicles()
    {
        PrefsHelper.SetBool(PREFS_VEHICLES_UNLOCKED, true);
    }

	public static bool AreVehiclesUnlocked()
    {
        return PrefsHelper.GetBool(PREFS_VEHICLES_UNLOCKED, false);
    }
}
