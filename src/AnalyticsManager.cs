using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Persistent singleton that sends Unity Analytics custom events; events without a payload send
/// only the event name.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
	public static AnalyticsManager Instance;

	// Use this for initialization
	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}

		DontDestroyOnLoad(gameObject);
	}

    #region Level analytics
    /// <summary>
    /// The level index is sent as level_index; LevelComplete uses the same key so starts and
    /// completions can be matched.
    /// </summary>
    public void LevelStart(int levelIndex)
	{
		string eventName = "level_start";

		var eventData = new Dictionary<string, object> {
			{ "level_index", levelIndex },
		};

		Analytics.CustomEvent(eventName, eventData);

	}

	public void LevelComplete(int levelIndex)
	{
		string eventName = "level_complete";

		var eventData = new Dictionary<string, object> {
			{ "level_index", levelIndex },
		};

		Analytics.CustomEvent(eventName, eventData);

	}
    #endregion

    #region Slot machine analytics
    // количество взаимодействий со слот машиной
    public void InnteractWithSlotMachine()
    {
        Analytics.CustomEvent("Interact With Slot Machine");
    }

    // Количество не хватало монет для запуска
    public void NotEnoughMoneyToLaunch()
    {
        Analytics.CustomEvent("Not Enough Money To Launch");
    }

    // количество запусков слот машины
    public void LaunchSlotMachine()
    {
        Analytics.CustomEvent("Launch Slot Machine");
    }
    #endregion

    #region Coins analytics

    // как много монет было заработано по итогу прохождения уровня
    public void HowMuchCoins(int levelIndex, int currentLevelCoins, int totalCoins)
    {
        string eventName = "coins_per_level";

        var eventData = new Dictionary<string, object> {
            { "level_index", levelIndex },
            { "coins", currentLevelCoins },
            { "total_coins", totalCoins }
        };

        Analytics.CustomEvent(eventName, eventData);
    }

    // количество раз, сколько раз на уровне игрок удвоил монеты видео
    public void DoubleCoinsButtonPressed()
    {
        Analytics.CustomEvent("double_coins_button_pressed");
    }

    // количество запутсков видео для Double Coins
    public void DoubleCoinsVideoStart()
    {
        Analytics.CustomEvent("double_coins_video_start");
    }

    // количество просмотров видео и получкения монет для Double Coins
    public void DoubleCoinsVideoFinished()
    {
        Analytics.CustomEvent("double_coins_video_finished");
    }

	// количество раз, сколько раз игрок пытался получить монеты
	public void ExtraCoinsButtonPressed()
	{
		Analytics.CustomEvent("extra_coins_button_pressed");
	}

	// количество запутсков видео для Extra Coins
	public void ExtraCoinsVideoStart()
	{
		Analytics.CustomEvent("extra_coins_video_start");
	}

	// количество просмотров видео и получкения монет для Extra Coins
	public void ExtraCoinsVideoFinished()
	{
		Analytics.CustomEvent("extra_coins_video_finished");
	}

    #endregion

    #region Rate analytics

    // общее количество показов формы Rate Us
    public void RateUsShow()
    {
        Analytics.CustomEvent("rate_us_show");
    }

    // Количество выборов игроков (like - dont like)
    public void LikeGame(int like)
    {
        string eventName = "like_game";

        var eventData = new Dictionary<string, object> {
            { "like", like },
        };

        Analytics.CustomEvent(eventName, eventData);
    }

    // Количество нажатий на кнопку Rate в панели Мы хотим,чтобы ты поставил нам оценку
    public void RateButton()
    {
        Analytics.CustomEvent("rate_button");
    }

    // количество закрытий панели Rate Us (без оценки)
    public void CloseRatePanel()
    {
        Analytics.CustomEvent("close_rate_panel");
    }

    #endregion


}
