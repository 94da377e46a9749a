/*
 * Shows each map's lock unless all maps are unlocked or that map's index is unlocked.
 */
using UnityEngine;

public class MapSelector : MonoBehaviour
{
    public GameObject[] mapLocks;

    void Start()
    {
        UpdateLocksOnMaps();
    }

    public void UpdateLocksOnMaps()
    {
        for (int i = 0; i < mapLocks.Length; i++)
            mapLocks[i].SetActive(!UnlockMapShopItem.AreMapsUnlocked() && !UnlockMapShopItem.IsMapUnlocked(i));
    }
}
