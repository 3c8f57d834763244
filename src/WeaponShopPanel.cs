using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot machine: a launch, paid in coins or by a rewarded video, unlocks one of the weapons not
/// yet unlocked, at random.
/// </summary>
public class WeaponShopPanel : MonoBehaviour
{
    [SerializeField] private int launchCost = 100;
    [SerializeField] private Text prizeTxt;

    public int LaunchCost
    {
        get
        {
            return launchCost;
        }
    }

    /// <summary>
    /// With fewer coins than the cost, or with every weapon unlocked, nothing is taken and nothing
    /// spins.
    /// </summary>
    public void Launch()
    {
        if (LockedWeaponIDs().Length == 0)
        {
            return;
        }

        if (Data.Coins < launchCost)
        {
            if (AnalyticsManager.Instance)
            {
                AnalyticsManager.Instance.NotEnoughMoneyToLaunch();
            }

            return;
        }

        Data.Coins -= launchCost;

        if (AnalyticsManager.Instance)
        {
            AnalyticsManager.Instance.LaunchSlotMachine();
        }

        Spin();
    }

    /// <summary>
    /// The launch is granted by AdsManager when the video finishes.
    /// </summary>
    public void WatchVideo()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.videoAdType = AdsManager.VideoAdType.SLOT_LAUNCH;
            AdsManager.Instance.ShowRewardedVideo();
        }
    }

    public void FreeLaunch()
    {
        Spin();
    }

    private void Spin()
    {
        var lockedIDs = LockedWeaponIDs();
        if (lockedIDs.Length == 0)
        {
            return;
        }

        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundName.Roulette);
            SoundManager.Instance.PlaySound(SoundManager.SoundName.RouletteSpin);
        }

        // IDs index the weapons in the order WeaponManager loads them.
        int id = lockedIDs[Random.Range(0, lockedIDs.Length)];
        Data.UnlockWeapon(id);
        prizeTxt.text = Resources.LoadAll<Weapon>("Weapons")[id].Name;

        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundName.WinGetItem);
        }
    }

    private static int[] LockedWeaponIDs()
    {
        return Enumerable.Range(0, Resources.LoadAll<Weapon>("Weapons").Length).Where(id => !Data.IsWeaponUnlocked(id)).ToArray();
    }
}
