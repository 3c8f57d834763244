/*
 * A singleton that survives scene loads and handles dialogue. One key names both a voice clip
 * under Resources/Dialogues and a LocalizationManager entry, and the localized text is sent to
 * UIManager.
 */
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    public static DialogueManager Instance;

    private AudioSource audioSource;

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            // A duplicate is destroyed, but the rest of Awake still runs on it before the object
            // is removed.
            Destroy(gameObject);
        }

        audioSource = GetComponent<AudioSource>();
    }

    public void PlayDialogue(string name)
    {
        // With voice turned off, only the text is shown.
        if (GameController.Instance.VoiceTurnOn)
        {
            var clip = Resources.Load<AudioClip>("Dialogues/" + name);
            audioSource.clip = clip;
            audioSource.Play();
        }

        var localizedText = LocalizationManager.Instance.GetLocalizedValue(name);
        ShowText(localizedText);
    }

    public void ShowText(string text)
    {
        UIManager.Instance.ShowDialogueText(text);
    }
}
