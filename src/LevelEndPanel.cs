/*
 * End-of-level panel. At start it fills one star image per earned star and shows the level's
 * coins. Next may show an interstitial ad, starts the Entrance music and returns to the current
 * location scene. GetDoubleCoins needs a connection; it either requests a rewarded video or, with
 * no ads manager, records the coins to double, returns to the location and reports the press to
 * analytics.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelEndPanel : MonoBehaviour
{
	[SerializeField] private Image[] starsImgs;
	[SerializeField] private Sprite starFilled;
	[SerializeField] private Text doubleCoinsTxt;
	[SerializeField] private Text coinsTxt;
	[SerializeField] private float delay = 0.5f;

    private void Start()
	{
		int starsInLevel = ScoreManager.Instance.StarsInCurrentLevel;
		// starsImgs needs an entry for every star that ScoreManager reports, or the indexing
		// fails.
		for(int i = 0; i < starsInLevel; i++)
		{
			starsImgs[i].sprite = starFilled;
		}

		doubleCoinsTxt.text = "+" + ScoreManager.Instance.CurrentLevelCoins;
		coinsTxt.text = ScoreManager.Instance.CurrentLevelCoins.ToString();
	}

	private IEnumerator Init()
	{
		yield return new WaitForSeconds(delay);

	}

	public void Next()
	{
		if(AdsManager.Instance)
		{
			AdsManager.Instance.ShowIntersitial();
		}


        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlayMusic("Entrance");
        }

        if (ScenesController.Instance)
        {
            ScenesController.Instance.LoadLevelByName(LevelManager.Instance.Location);
        }
	
	}

	public void GetDoubleCoins()
	{
		
		// IsInternetAvailable itself shows the no-internet panel when the network is unreachable.
		if(Utility.IsInternetAvailable())
		{
            if (AdsManager.Instance)
            {
                AdsManager.Instance.videoAdType = AdsManager.VideoAdType.DOUBLE_COINS;
                AdsManager.Instance.ShowRewardedVideo();
            }

            // Simulation without ads
            else
            {
                // Without an ads manager, the level's coins go straight into Data.DoubleCoinsToAdd
                // before the location scene loads.
                Data.DoubleCoinsToAdd = ScoreManager.Instance.CurrentLevelCoins;

                if (ScenesController.Instance)
                {
                    ScenesController.Instance.LoadLevelByName(LevelManager.Instance.Location);
                }

                if (AnalyticsManager.Instance)
                {
                    AnalyticsManager.Instance.DoubleCoinsButtonPressed();
                }
            }
		}
		else
		{
			UIManager.Instance.ShowNoIntenetPanel();
		}
		
	}
}
