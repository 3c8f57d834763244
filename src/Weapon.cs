/*
 * A melee weapon with a name, a power and a cooldown. Its child WeaponCollider is active only
 * during an attack. A trigger hit hides the collider and forwards to OnHitAction. CooldownRoutine
 * makes the weapon ready again after coollDownAttack seconds.
 */
using UnityEngine;
using System.Collections;

public class Weapon : MonoBehaviour 
{
    [SerializeField] private string name;

    WeaponCollider weaponCollider;
    public delegate void HitAction();
    public HitAction OnHitAction;
    [SerializeField] private float colliderCollDownAfterHit = 0.5f;
    [SerializeField] private float coollDownAttack = 0.9f;
    [SerializeField] private float power = 1f;

    public string Name
    {
        get
        {
            return name;
        }
    }

    public float Power
    {
        get
        {
            return power;
        }
    }

    public bool IsReady
    {
        get
        {
            return isReady;
        }
        set
        {
            isReady = value;
        }
    }

    public bool isReady = true;
    
    private void Start()
    {
        weaponCollider = GetComponentInChildren<WeaponCollider>();
        weaponCollider.OnTrigger += Hit;
        // The collider starts inactive, so the weapon cannot hit anything until
        // ActivaeWeaponCollder is called.
        weaponCollider.gameObject.SetActive(false);
    }

    public void Hit()
    {
        weaponCollider.gameObject.SetActive(false);
        // OnHitAction may have no subscribers, such as before PlayerAttack hooks up the weapon.
        if (OnHitAction != null)
        {
            OnHitAction();
        }
    
    }

    public void ActivaeWeaponCollder()
    {
        weaponCollider.gameObject.SetActive(true);
    }

    public void DeactivateWeaponCollider()
    {
        weaponCollider.gameObject.SetActive(false);
    }

    public void StartCooldownRoutine()
    {
        StartCoroutine(CooldownRoutine());
    }

    private IEnumerator CooldownRoutine()
    {
        yield return new WaitForSeconds(coollDownAttack);
        // This also closes the hit window when a swing hit nothing, 0.9 seconds after the attack
        // with the default cooldown.
        DeactivateWeaponCollider();
        isReady = true;
    }
}
