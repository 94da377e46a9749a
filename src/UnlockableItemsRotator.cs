/*
 * Cycles through a ring of unlockable items, showing only the current one and a lock image when it
 * is locked. OnItemSelected fires only for unlocked items.
 */
using System;
using UnityEngine;

public class UnlockableItemsRotator : MonoBehaviour
{
    public UnlockableItem[] items;
    public GameObject lockImage;
    public int currentIndex;

    public event Action<int, UnlockableItem> OnItemSelected;

    void Start()
    {
        ShowCurrentItem();
    }

    public void Next()
    {
        currentIndex = (currentIndex + 1) % items.Length;
        ShowCurrentItem();
    }

    public void Previous()
    {
        // Adding Length before subtracting keeps the index non-negative: with 3 items, Previous
        // from 0 gives (0+3-1)%3 = 2.
        currentIndex = (currentIndex + items.Length - 1) % items.Length;
        ShowCurrentItem();
    }

    public void ShowCurrentItem()
    {
        for (int i = 0; i < items.Length; i++)
            items[i].gameObject.SetActive(i == currentIndex);

        UnlockableItem item = items[currentIndex];
        item.Init();
        lockImage.SetActive(!item.isUnlocked);
        if (item.isUnlocked && OnItemSelected != null)
            OnItemSelected(currentIndex, item);
    }
}
