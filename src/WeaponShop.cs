/*
 * Interacting opens the weapon shop panel and, when analytics is present, reports the interaction.
 */
using UnityEngine;

public class WeaponShop : InteractableObject
{

    public override void Interact()
    {
        UIManager.Instance.ShowWeaponShopPanel();

        if (AnalyticsManager.Instance)
        {
            AnalyticsManager.Instance.InnteractWithSlotMachine();
        }
    }
}
