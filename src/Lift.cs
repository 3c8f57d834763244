/*
 * A lift driven by interaction and by a child TriggerLift. Interacting, or the player entering,
 * opens the lift. Entering while it is already open shows the lift panel. Leaving closes the lift
 * and hides the panel. Opening disables the BoxCollider and closing enables it again.
 */
using UnityEngine;

public class Lift : InteractableObject
{
    private Animator anim;
    private bool isOpen = false;

    private TriggerLift trigger;

    private BoxCollider boxCollider;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        trigger = GetComponentInChildren<TriggerLift>();
        boxCollider = GetComponent<BoxCollider>();

        // These subscriptions are made once and never removed, and Awake fails if there is no
        // TriggerLift child.
        trigger.OnPlayerInside += PlayerInside;
        trigger.OnPlayerOutside += PlayerOutside;
    }

    public override void Interact()
    {
        base.Interact();

        if (!isOpen)
        {
            Open();
        }
    }

    public void Open()
    {
        anim.SetTrigger("Open");
        isOpen = true;
        boxCollider.enabled = false;
    }

    public void Close()
    {
        anim.SetTrigger("Close");
        isOpen = false;
        boxCollider.enabled = true;
    }

    /// <summary>
    /// The first entry into a closed lift only opens it; the panel appears on an entry while it is
    /// already open.
    /// </summary>
    public void PlayerInside()
    {
        if (!isOpen)
        {
            Open();
        }
        else
        {
            UIManager.Instance.ShowLiftPanel();
        }
    }

    public void PlayerOutside()
    {
        Close();
        UIManager.Instance.HideLiftPanel();
    }
}
