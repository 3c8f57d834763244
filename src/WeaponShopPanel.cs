using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot machine: a launch, paid in coins or by a rewarded video, unlocks one of the weapons at
/// random.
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
    /// With fewer coins than the cost nothing is taken and nothing spins.
    /// </summary>
    public void Launch()
    {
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
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundName.Roulette);
            SoundManager.Instance.PlaySound(SoundManager.SoundName.RouletteSpin);
        }

        // IDs index the weapons in the order WeaponManager loads them.
        var weapons = Resources.LoadAll<Weapon>("Weapons");
        int id = Random.Range(0, weapons.Length);
        Data.UnlockWeapon(id);
        prizeTxt.text = weapons[id].Name;

        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundName.WinGetItem);
        }
    }
}
