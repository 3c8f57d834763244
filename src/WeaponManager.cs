/*
 * A per-scene weapon registry. Start loads every Weapon from Resources/Weapons, makes sure weapon
 * 0 is unlocked, and equips the saved weapon on the player's attack component. ChangeWeapon swaps
 * the weapon and saves the choice, and GetCurrentWeapon supplies the cutscene's weapon. Keys 1–8
 * change weapon and Q unlocks eight weapons.
 */
using UnityEngine;

public class WeaponManager : MonoBehaviour
{
    public static WeaponManager Instance;

    private PlayerAttack player;

    [SerializeField] private Weapon[] weapons;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        player = GameController.Instance.PlayerAttack;

        // This replaces any serialized array. Weapon IDs index into it, so they depend on the
        // order LoadAll returns.
        weapons = Resources.LoadAll<Weapon>("Weapons");

        // Makes sure at least the first weapon is unlocked before the saved one is equipped.
        Data.UnlockWeapon(0);

        SetWeapon(Data.CurrentWeaponID);
    }

    public GameObject GetCurrentWeapon()
    {
        return weapons[Data.CurrentWeaponID].gameObject;
    }

    public void SetWeapon(int id)
    {
        // Skipped when GameController had no PlayerAttack at Start.
        if (player != null)
        {
            player.SetWeapon(weapons[id]);
        }
    }

    public void ChangeWeapon(int id)
    {
        // Unlike SetWeapon, this has no null check, so a player must be present.
        player.ChangewWeapon(weapons[id]);

        Data.CurrentWeaponID = id;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Unlocks IDs 0 through 7.
            for (int i = 0; i < 8; i++)
            {
                Data.UnlockWeapon(i);
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            ChangeWeapon(1);
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            ChangeWeapon(2);
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            ChangeWeapon(3);
        }

        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            ChangeWeapon(4);
        }

        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            ChangeWeapon(5);
        }

        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            ChangeWeapon(6);
        }

        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            ChangeWeapon(7);
        }

        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            // Key 8 maps to ID 0, while keys 1–7 map to IDs 1–7.
            ChangeWeapon(0);
        }
    }
}
