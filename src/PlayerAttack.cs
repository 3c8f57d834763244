/*
 * Runs the player's melee attacks. An attack triggers the Attack animation, enables the current
 * weapon's hit collider, plays a delayed swing sound and starts the weapon's cooldown. A weapon
 * change plays the change animation, then puts a new copy of the weapon under the holder after
 * changeWeaponTime. Each equipped weapon reports its hits back to Hit, which returns the animator
 * to Idle.
 */
using UnityEngine;
using System.Collections;

public class PlayerAttack : MonoBehaviour
{
    [SerializeField] private Animator anim;
    [SerializeField] private Weapon currentWeapon;

    [SerializeField] private Transform weaponHolder;
    [SerializeField] private float swingSwoundDelay = 0.5f;
    [SerializeField] private float changeWeaponTime = 1.0f;

    /// <summary>
    /// Takes the weapon already placed as the holder's first child, so the holder needs one at
    /// startup. Its hits send the animator back to Idle too.
    /// </summary>
    private void Awake()
    {
        currentWeapon = GetCurrentWeapon();
        currentWeapon.OnHitAction += Hit;
    }

    public void ChangewWeapon(Weapon weapon)
    {
        // Weapons are compared by Name, so choosing the equipped weapon again does nothing.
        if (weapon.Name == currentWeapon.Name)
        {
            return;
        }

        ResetAllTriggers();
        anim.SetTrigger("Change Weapon");
        StartCoroutine(ChangeWeaponRoitine(weapon));
    }

    public void SetWeapon(Weapon weapon)
    {
        if (currentWeapon != null)
        {
            // The equipped weapon is taken to be the holder's first child, as in GetCurrentWeapon.
            Destroy(weaponHolder.transform.GetChild(0).gameObject);
        }

        GameObject weaponGObj = Instantiate(weapon.gameObject, weaponHolder.transform.position, weaponHolder.transform.rotation);
        weaponGObj.transform.SetParent(weaponHolder);
        // The new copy is the instance whose hits and readiness are tracked from now on; the
        // prefab passed in is not used after this.
        currentWeapon = weaponGObj.GetComponent<Weapon>();
        currentWeapon.OnHitAction += Hit;
    }

    private IEnumerator ChangeWeaponRoitine(Weapon weapon)
    {
        yield return new WaitForSeconds(changeWeaponTime);
        SetWeapon(weapon);
    }

    public void Attack()
    {
        // IsReady stays false from an attack until the weapon's cooldown routine ends, so presses
        // in that window are ignored.
        if (!currentWeapon.IsReady)
        {
            return;
        }

        ResetAllTriggers();
        anim.SetTrigger("Attack");

        currentWeapon.ActivaeWeaponCollder();
        StartCoroutine(PlaySwingSound());

        currentWeapon.StartCooldownRoutine();
        currentWeapon.IsReady = false;
    }

    private IEnumerator PlaySwingSound()
    {
        yield return new WaitForSeconds(swingSwoundDelay);
        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlaySound("Swing");
        }
    }

    private void Hit()
    {
        ResetAllTriggers();
        anim.SetTrigger("Idle");
    }

    /// <summary>
    /// Every trigger is cleared before a new one is set, so a trigger left over from an earlier
    /// call cannot fire a second transition.
    /// </summary>
    private void ResetAllTriggers()
    {
        anim.ResetTrigger("Attack");
        anim.ResetTrigger("Idle");
        anim.ResetTrigger("Change Weapon");
    }

    private Weapon GetCurrentWeapon()
    {
        return weaponHolder.GetChild(0).GetComponent<Weapon>();
    }
}
