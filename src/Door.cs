/*
 * A door that toggles on interaction. When locked, interacting plays the object's dialogue
 * instead. Each toggle raises OnDoorOpen. The door unlocks itself when the level's goal is first
 * reached, and UnlockAndOpen unlocks and toggles it in one call.
 */
using UnityEngine;

public class Door : InteractableObject
{
    [SerializeField] private bool isLocked = false;
    private bool isOpen = false;

    private Animator anim;

    public delegate void DoorOpenAction();
    public event DoorOpenAction OnDoorOpen;

    private void Awake()
    {
        anim = GetComponent<Animator>();

        // If this object has no Animator, the parent's Animator is used.
        if (anim != null)
        {
            return;
        }

        anim = transform.parent.GetComponent<Animator>();
    }

    private void Start()
    {
        if (LevelManager.Instance)
        {
            LevelManager.Instance.OnGoalAchieved += Unlock;
        }
    }

    public override void Interact()
    {
        base.Interact();

        if (isLocked)
        {
            PlayDialogue();
            return;
        }

        Open();
    }

    public void Open()
    {
        if (isOpen)
        {
            anim.SetTrigger("Close");
        }
        else
        {
            anim.SetTrigger("Open");
        }

        // The flag flips after the trigger is set, so OnDoorOpen fires on closing as well as on
        // opening.
        isOpen = !isOpen;

        if (OnDoorOpen != null)
        {
            OnDoorOpen();
        }
    }

    public void UnlockAndOpen()
    {
        isLocked = false;
        Open();
    }

    public void Unlock()
    {
        isLocked = false;

        if (LevelManager.Instance)
        {
            // Unsubscribing stops later GoalAchieved calls from reaching this door.
            LevelManager.Instance.OnGoalAchieved -= Unlock;
        }
    }
}
