/*
 * On pickup the item plays its dialogue, becomes the inventory's only item, and then hides itself.
 */
using UnityEngine;

public class Item : InteractableObject
{
    public override void Interact()
    {
        base.Interact();

        PlayDialogue();

        Inventory.Instance.Add(this);

        gameObject.SetActive(false);
    }
}
