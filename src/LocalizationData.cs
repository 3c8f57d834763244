/*
 * The JsonUtility-serializable shape of a localization file: an array of key/value pairs.
 */
using System;

[Serializable]
public class LocalizationData
{
    public LocalizationItem[] items;
}

[Serializable]
public class LocalizationItem
{
    public string key;
    public string value;
}
