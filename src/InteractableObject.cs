/*
 * Base for things the player can interact with. PlayDialogue plays the LocalaizedText key at index
 * stateID, and does nothing if that component is absent.
 */
using UnityEngine;

public class InteractableObject : MonoBehaviour
{
    protected int stateID = 0;

    public virtual void Interact()
    {
    }

    public void PlayDialogue()
    {
        var localText = GetComponent<LocalaizedText>();

        if (localText == null)
        {
            return;
        }

        DialogueManager.Instance.PlayDialogue(localText.slugs[stateID]);
    }
}
