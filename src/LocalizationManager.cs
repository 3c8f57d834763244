/*
 * Loads a JSON key/value table from Resources/Localization into a dictionary and answers lookups,
 * falling back to a fixed missing-text string. The file name comes from the ru field at Start, so
 * no table exists before then.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager : MonoBehaviour
{
    public static LocalizationManager Instance;

    public string ru;

    private Dictionary<string, string> localizedText;

    private string missingTextString = "Text is missing";

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        LoadLocalizedText(ru);
    }

    public void LoadLocalizedText(string fileName)
    {
        // A fresh dictionary is built on every load, so loading another file drops the old keys.
        localizedText = new Dictionary<string, string>();

        var localizedFilePath = "Localization/" + fileName;
         var localizedFileText = Resources.Load<TextAsset>(localizedFilePath);

        LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(localizedFileText.text);

        for (int i = 0; i < loadedData.items.Length; i++)
        {
            // Dictionary.Add throws on a repeated key, so each key must appear only once in the
            // file.
            localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
        }
    }

    public string GetLocalizedValue(string key)
    {
        string result = missingTextString;

        if (localizedText.ContainsKey(key))
        {
            result = localizedText[key];
        }

        return result;
    }
}
