/*
 * Pressing this button raises PlayerInteraction's request flag, which is consumed on its next
 * Update.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InteractBtn : BtnControl
{
    private PlayerInteraction playerInteraction;

    private void Start()
    {
        playerInteraction = GameController.Instance.PlayerInteraction;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        playerInteraction.IsInteract = true;

    }
}
