/*
 * A weapon-selection button that is clickable only while its weapon ID is unlocked; a tap hides
 * the weapon panel and asks the weapon manager to switch to that ID.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChangeWeaponBtn : MonoBehaviour
{
    private Button btn;
    [SerializeField] private bool isAvailable;
    [SerializeField] private int ID;

    private void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(Tap);
    }

    private void OnEnable()
    {
        // This is checked again on every enable, so the state updates each time the panel opens.
        btn.interactable = Data.IsWeaponUnlocked(ID);
        isAvailable = btn.interactable;
    }

    private void Tap()
    {
        if (!isAvailable)
        {
            return;
        }

        UIManager.Instance.HideWeaponPanel();
        WeaponManager.Instance.ChangeWeapon(ID);
    }
}
