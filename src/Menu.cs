/*
 * Drives the main menu by showing the coin total, paging through panels with arrow buttons and
 * requesting ads. Awake registers this menu as the Instance, replacing any earlier one, and raises
 * a stored LastLevelUnlocked of 0 to 1. Each time the menu is enabled it shows only the first
 * page.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour 
{
	public static Menu Instance;

	[SerializeField]
	private Text totalCoinsTxt;

	[SerializeField]
	private GameObject[] pages;
	[SerializeField]
	private GameObject leftBtn;
	[SerializeField]
	private GameObject rightBtn;
	private int currentPageIndex;

	private void Awake()
	{
		Instance = this;

		if (Data.LastLevelUnlocked == 0)
		{
			Data.LastLevelUnlocked = 1;
		}
	}

	/// <summary>
	/// The menu opens on the first page each time it is enabled.
	/// </summary>
	private void OnEnable()
	{
		CloseAllPages();

		currentPageIndex = 0;
		pages [0].SetActive (true);
		leftBtn.SetActive (false);
		rightBtn.SetActive (true);
	}

	private void Start()
	{
		totalCoinsTxt.text = Data.Coins.ToString();

		if (AdsManager.Instance)
		{
			// The ad type is set before each ShowRewardedVideo call: NONE here and TEST_MENU in
			// TestVideoAds.
			AdsManager.Instance.videoAdType = AdsManager.VideoAdType.NONE;
			AdsManager.Instance.ShowRewardedVideo();
		}
		
		if (AudioManager.Instance)
		{
			AudioManager.Instance.PlayMusic("Entrance");
		}
	}
		
	public void NextPage()
	{
		pages [currentPageIndex].SetActive (false);
		currentPageIndex++;
		pages [currentPageIndex].SetActive (true);

		// The arrows change only at an end. With three pages, Next from 0 to 1 leaves them as they
		// were, and from 1 to 2 it hides right and shows left.
		if (currentPageIndex >= pages.Length - 1) 
		{
			rightBtn.SetActive (false);
			leftBtn.SetActive (true);
		}
	}
	public void PreviousPage()
	{
		pages [currentPageIndex].SetActive (false);
		currentPageIndex--;
		pages [currentPageIndex].SetActive (true);

		// Reaching page 0 hides the left arrow and shows the right one.
		if (currentPageIndex <= 0) 
		{
			leftBtn.SetActive (false);
			rightBtn.SetActive (true);
		}
	}

	private void CloseAllPages()
	{
		for (int i = 0; i < pages.Length; i++) 
		{
			pages[i].SetActive(false);
		}
	}

	public void TestVideoAds()
	{
		if (AdsManager.Instance)
		{
			AdsManager.Instance.videoAdType = AdsManager.VideoAdType.TEST_MENU;
			AdsManager.Instance.ShowRewardedVideo();
		}
	}

	/// <summary>
	/// Other code can refresh the label after Start's initial read of Data.Coins.
	/// </summary>
	public void SetTotalCoins(int amount)
	{
		totalCoinsTxt.text = amount.ToString();
	}
}
