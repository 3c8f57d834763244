/*
 * The weapon's hit volume. On touching a collider tagged Hitable, it notifies its weapon and
 * damages any IDamagable there, passing its own position as the hit point.
 */
using UnityEngine;

public class WeaponCollider : MonoBehaviour 
{
    public delegate void TriggerAction();
    public TriggerAction OnTrigger;
    private Weapon weapon;

    private void Start()
    {
        // The Weapon must be on the direct parent; its Power sets the damage.
        weapon = transform.parent.GetComponent<Weapon>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Hitable"))
        {
         
            if (OnTrigger != null)
            {
                // The weapon is notified before damage is applied, so its collider is already
                // being hidden.
                OnTrigger();
            }

            IDamagable damagable = other.GetComponent<IDamagable>();
            if(damagable!=null)
            {
                // Rage mode doubles the damage: power 1 deals 2.
                if (GameController.Instance.RageModeOn)
                {
                    // Double damage influence
                    damagable.TakeDamage(weapon.Power * 2f, transform.position);
                }
                else
                {
                    damagable.TakeDamage(weapon.Power, transform.position);
                }
                
            }
            
        }
    }
}
