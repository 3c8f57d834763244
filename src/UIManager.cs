using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Per-scene holder of the HUD panels, shown and hidden for the other scripts.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    [SerializeField] private Image aim;
    [SerializeField] private Sprite starFilled;
    [SerializeField] private Text dialogueTxt;

    [Header("Panels")]
    [SerializeField] private GameObject levelEndPanel;
    [SerializeField] private GameObject noInternetPanel;
    [SerializeField] private GameObject liftPanel;
    [SerializeField] private GameObject weaponPanel;
    [SerializeField] private GameObject weaponShopPanel;
    [SerializeField] private GameObject ratePanel;

    public Image Aim
    {
        get
        {
            return aim;
        }
    }

    public Sprite StarFilled
    {
        get
        {
            return starFilled;
        }
    }

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void ShowDialogueText(string text)
    {
        dialogueTxt.text = text;
        dialogueTxt.gameObject.SetActive(true);
    }

    public void LevelEnd()
    {
        levelEndPanel.SetActive(true);
    }

    public void ShowNoIntenetPanel()
    {
        noInternetPanel.SetActive(true);
    }

    public void ShowLiftPanel()
    {
        liftPanel.SetActive(true);
    }

    public void HideLiftPanel()
    {
        liftPanel.SetActive(false);
    }

    public void HideWeaponPanel()
    {
        weaponPanel.SetActive(false);
    }

    public void ShowWeaponShopPanel()
    {
        weaponShopPanel.SetActive(true);
    }

    public void HideRatePanel()
    {
        ratePanel.SetActive(false);
    }
}
