/*
 * Pressing this on-screen button makes the player's controller attack on touch-down.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AttackBtn : BtnControl 
{
    public override void OnPointerDown(PointerEventData eventData)
    {
        GameController.Instance.PlayerController.Attack();
    }
}
