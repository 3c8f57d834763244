/*
 * Wraps the Appodeal ad network as a singleton that persists across scenes. It sets up
 * interstitial and rewarded video ads and registers itself to receive the rewarded video
 * callbacks. Each show call only displays an ad that is already loaded. Callers must set
 * videoAdType before showing a rewarded video, because the finish callback reads it to choose the
 * reward.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

public class AdsManager : MonoBehaviour, IRewardedVideoAdListener
{
    public enum VideoAdType { NONE, DOUBLE_COINS, SLOT_LAUNCH, TEST_MENU }

	/// <summary>
	/// Read only in onRewardedVideoFinished and never reset there, so the last value set applies to
	/// later videos too.
	/// </summary>
	public VideoAdType videoAdType;

    public static AdsManager Instance;
	public string appKey;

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

	void Start () 
	{
	    Appodeal.disableLocationPermissionCheck();
	    // The two ad types are OR-ed into one bit mask, so a single call prepares both.
	    Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
		// Show Method can only be called after initialization
        Appodeal.setRewardedVideoCallbacks(Instance);
	}

    public void ShowIntersitial()
    {
		// If no interstitial is loaded, nothing is shown and the request is not kept for later.
		if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
        {
			Appodeal.show(Appodeal.INTERSTITIAL);
		}
	}

	public void ShowRewardedVideo()
	{
		if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
		{
            Appodeal.show(Appodeal.REWARDED_VIDEO);
		}
	}

    public void onRewardedVideoLoaded(bool precache) { }
    public void onRewardedVideoFailedToLoad() { }
    public void onRewardedVideoShown() { }
    public void onRewardedVideoFinished(double amount, string name)
    {
		switch (videoAdType)
		{
            case VideoAdType.NONE:
                break;
			case VideoAdType.DOUBLE_COINS:
                // Saves this level's coin count to PlayerPrefs before the level scene is reloaded;
                // the amount and name arguments from the network are ignored.
                Data.DoubleCoinsToAdd = ScoreManager.Instance.CurrentLevelCoins;

                if (ScenesController.Instance)
                {
                    ScenesController.Instance.LoadLevelByName(LevelManager.Instance.Location);
                }

                if (AnalyticsManager.Instance)
                {
                    AnalyticsManager.Instance.DoubleCoinsVideoFinished();
                }

				break;
            case VideoAdType.SLOT_LAUNCH:
                // Looks up the shop panel at callback time, so one must exist in the open scene.
                FindObjectOfType<WeaponShopPanel>().FreeLaunch();
                break;
            case VideoAdType.TEST_MENU:
                Menu.Instance.SetTotalCoins(500);
                break;
			default:
				break;
		}
    }
    public void onRewardedVideoClosed(bool finished) { }
    public void onRewardedVideoExpired() { }
}
