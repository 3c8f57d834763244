/*
 * Relays a Player-tagged collider entering or leaving this trigger as the OnPlayerInside or
 * OnPlayerOutside event; Lift subscribes to both.
 */
using UnityEngine;

public class TriggerLift : Trigger
{
    [SerializeField] private Lift lift;

    public delegate void PlayerInside();
    public delegate void PlayerOutSide();

    public event PlayerInside OnPlayerInside;
    public event PlayerInside OnPlayerOutside;

    public override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);

        // Colliders with other tags are ignored, and with no subscriber nothing happens.
        if (other.CompareTag("Player") && OnPlayerInside != null)
        {
            OnPlayerInside();
        }
    }

    public override void OnTriggerExit(Collider other)
    {
        base.OnTriggerExit(other);

        if (other.CompareTag("Player") && OnPlayerOutside != null)
        {
            OnPlayerOutside();
        }
    }
}
