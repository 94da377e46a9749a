/*
 * At start, if vehicles are already unlocked, this disables the Purchaser on the same object and
 * hides the unlock button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockVehiclesController : MonoBehaviour
{
    public Button unlockButton;

    void Start()
    {
        if (UnlockVehiclesShopItem.AreVehiclesUnlocked())
        {
            GetComponent<Purchaser>().enabled = false;
            unlockButton.gameObject.SetActive(false);
        }
    }

}
