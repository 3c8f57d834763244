/*
 * Holds an object's localization keys, one per state. GetText shows the text for a state index and
 * ignores indices past the end of the array.
 */
using UnityEngine;

public class LocalaizedText : MonoBehaviour
{
    public string[] slugs;

    public void GetText(int stateID)
    {
        if (stateID >= slugs.Length)
        {
            return;
        }

        var localizedText = LocalizationManager.Instance.GetLocalizedValue(slugs[stateID]);
        DialogueManager.Instance.ShowText(localizedText);
    }
}
