using UnityEngine;

/// <summary>
/// Checks network reachability; when the network is unreachable, it shows the no-internet panel and
/// returns false.
/// </summary>
public static class Utility
{
	public static bool IsInternetAvailable()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			UIManager.Instance.ShowNoIntenetPanel();
			return false;
		}
		return true;
	}
}
