/*
 * Holds at most one item. Add replaces whatever is held, Remove clears it, and CompareItems checks
 * by reference whether the given item is the held one.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public static Inventory Instance;

    public Item currentItem;

    private void Awake()
    {
        Instance = this;
    }

    public void Add(Item item)
    {
        currentItem = item;
    }

    public void Remove()
    {
        currentItem = null;
    }

    public bool CompareItems(Item item)
    {
        if (item == currentItem)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

}
