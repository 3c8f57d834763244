/*
 * Hooks for a cinematic's UI: ShowSkipPanel swaps the skip button for the skip panel,
 * HideSkipPanel plays the panel's Hide animation, and Skip loads Level 1 through ScenesController
 * when one exists.
 */
using UnityEngine;

public class Cinematic : MonoBehaviour
{
    public GameObject skipPanel;
    public GameObject skipBtn;

    public void ShowSkipPanel()
    {
        skipPanel.SetActive(true);
        skipBtn.SetActive(false);
    }

    public void HideSkipPanel()
    {
        skipPanel.GetComponent<Animator>().SetTrigger("Hide");
    }

    public void Skip()
    {
        if (ScenesController.Instance)
        {
            ScenesController.Instance.LoadLevelByName("Level 1");
        }
    }
}
