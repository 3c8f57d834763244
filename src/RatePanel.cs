/*
 * A rating prompt. Each choice stores its AskRateType in Data.AskRateStatus as an int and hides
 * the panel through UIManager. Rate first opens the configured URL.
 */
using UnityEngine;

public class RatePanel : MonoBehaviour
{
    [SerializeField] private GameObject questionPanel;
    [SerializeField] private GameObject ratePanel;
    [SerializeField] private string url;

    public AskRateType askRateType;

    public void ShowRatePanel()
    {
        ratePanel.SetActive(true);
    }

    public void HideRatePanel()
    {
        ratePanel.SetActive(false);
    }

    public void Rate()
    {
        Application.OpenURL(url);

        askRateType = AskRateType.Asked;
        // The status is stored as the enum's integer value, so reordering AskRateType would change
        // what saved values mean.
        Data.AskRateStatus = (int)askRateType;

        UIManager.Instance.HideRatePanel();
    }

    public void DontAskAgain()
    {
        askRateType = AskRateType.DontAskAgain;
        Data.AskRateStatus = (int)askRateType;

        UIManager.Instance.HideRatePanel();
    }

    public void AskLater()
    {
        askRateType = AskRateType.AskLater;
        Data.AskRateStatus = (int)askRateType;

        UIManager.Instance.HideRatePanel();
    }
}
