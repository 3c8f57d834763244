/*
 * Shows the weapon shop's launch cost once at start; the text does not update after that.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaunchBtn : MonoBehaviour
{
    [SerializeField] private Text costTxt;
    [SerializeField] private WeaponShopPanel weaponShop;

    private void Start()
    {
        costTxt.text = weaponShop.LaunchCost.ToString();
    }
}
