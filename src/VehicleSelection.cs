/*
 * Exposes the chosen vehicle's index and id through static fields. Start resets the index to 0 but
 * leaves the id unchanged, then subscribes to the rotator's selection event.
 */
using UnityEngine;

public class VehicleSelection : MonoBehaviour
{

    public static int SELECTED_VEHICLE_INDEX = 0;
    public static string SELECTED_VEHICLE_ID;

    void Start()
    {
        SELECTED_VEHICLE_INDEX = 0;

        var rotator = FindObjectOfType<UnlockableItemsRotator>();
        // FindObjectOfType returns null if no rotator is in the scene, and this line would then
        // throw.
        rotator.OnItemSelected += OnVehicleSelected;

    }
    
    public void OnVehicleSelected(int index, UnlockableItem item)
    {
        SELECTED_VEHICLE_INDEX = index;
        SELECTED_VEHICLE_ID = item.id;
    }
}
