/*
 * Exercises game rules through the GameTest helpers. Most facts load a scene, often through
 * PlayLevel1, then drive input with Run commands such as taps, keys and waits. They then check
 * saved Data, scene names, UI text and sprites, and the log lines that Printed captures for
 * sounds, ads and analytics. Some facts reach into singletons such as ScoreManager.Instance and
 * AudioManager.Instance, and one reads a private field by reflection.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void SavedValuesOnlyRiseAndCoinsNeverGoNegative()
    {
        // The later, lower writes are ignored, so the stars stay at 3 and the last unlocked level
        // stays at 4.
        Data.SetStarsInLevel(1, 3);
        Data.SetStarsInLevel(1, 1);
        Assert.Equal(3, Data.GetStarsInLevel(1));
        Data.LastLevelUnlocked = 4;
        Data.LastLevelUnlocked = 2;
        Assert.Equal(4, Data.LastLevelUnlocked);
        Data.Coins = 10;
        // 10 - 11 would be -1, so the setter keeps the old 10 rather than store a negative value.
        Data.Coins -= 11;
        Assert.Equal(10, Data.Coins);
        Assert.False(Data.IsWeaponUnlocked(5));
        Data.UnlockWeapon(5);
        Assert.True(Data.IsWeaponUnlocked(5));
    }

    [Fact]
    public void StarsAtEachThirdAndNoScorePastTheTarget()
    {
        PlayLevel1();
        // 400 of 800 is past the first third (about 267) but short of two thirds (about 533), so
        // exactly one star shows after the wait.
        ScoreManager.Instance.AddScore(300);
        ScoreManager.Instance.AddScore(100);
        Run("wait 1");
        Assert.Equal(1, ScoreManager.Instance.StarsInCurrentLevel);
        Assert.Equal("Star Empty", Get<Image>("Score Star 2").sprite.name);

        // The 700 lifts the total to 1100, which is past 800, so the 100 that follows is not added
        // and the text reads 1100 rather than 1200.
        ScoreManager.Instance.AddScore(700);
        ScoreManager.Instance.AddScore(100);
        Assert.Equal("1100/800", Text("Score Text"));
        Run("wait 2.2");
        Assert.Equal(3, ScoreManager.Instance.StarsInCurrentLevel);
        Assert.Equal(3, Data.GetStarsInLevel(1));
    }

    [Fact]
    public void ABreakableAwardsTheScoreItWasSetToOnce()
    {
        PlayLevel1();
        var crate = Get<DamageableObject>("Crate");
        // After SetScore the target reads 1000 while the text still shows /800. Two hits of 2
        // break the crate, but only 300 is counted.
        crate.SetScore(300);
        Assert.Equal(1000, LevelManager.Instance.TargetScore);
        crate.TakeDamage(2, Vector3.zero);
        crate.TakeDamage(2, Vector3.zero);
        Assert.Equal("300/800", Text("Score Text"));
    }

    [Fact]
    public void BreaksAndDeathsNeedNoScoreManager()
    {
        PlayLevel1();
        // As in a scene that has none.
        Object.Destroy(ScoreManager.Instance.gameObject);
        ScoreManager.Instance = null;
        Get<DamageableObject>("Crate").TakeDamage(2, Vector3.zero);
        Assert.False(Get<MeshRenderer>("Crate").enabled);
        Get<EntityDamageController>("Worker").TakeDamage(2, Vector3.zero);
        // The worker's death is checked by its layer changing to 9.
        Assert.Equal(9, Find("Worker").layer);
    }

    [Fact]
    public void RageDoublesCoinsDamageAndPushesTheRagdoll()
    {
        PlayLevel1();
        Run(Keys("R", 11));
        Run("key C", "wait 7");
        // With rage on, collecting coins credits 20.
        Assert.Equal(20, Data.Coins);

        Run(Keys("R", 11));
        Walk(0.3f);
        Assert.Contains("[sound] Fatal Punch", Printed("tap Attack Btn"));
        // Under rage the punch is fatal and pushes at least one ragdoll body faster than 100.
        Assert.Contains(Find("Worker").GetComponentsInChildren<Rigidbody>(), body => body.velocity.magnitude > 100);
    }

    [Fact]
    public void NoAttackWhileAimingAtAnInteractable()
    {
        PlayLevel1();
        // Turning by -1 aims at an interactable, so tapping attack plays no swing sound and leaves
        // the Attack flag false.
        Turn(-1);
        Assert.DoesNotContain("[sound] Swing", Printed("tap Attack Btn", "wait 1"));
        Assert.False(Get<Animator>("Player(Clone)").GetBool("Attack"));
    }

    [Fact]
    public void LevelButtonsAndDoorsLockPastTheLastLevel()
    {
        // With the starting save, door 3 is locked, so interacting keeps the scene and shows the
        // locked dialogue.
        Load("Floor_2");
        Assert.True(Find("Door 3 Lock").activeSelf);
        Turn(-1);
        Run("tap Interact Btn", "wait 0.1");
        Assert.Equal("Floor_2", Scene());
        Assert.Equal("Этот уровень ещё закрыт.", Text("Dialogue Text"));

        // Unlocking level 2 with one star frees its menu button, fills only its first star and
        // unlocks door 3, while level 3 stays locked in the menu.
        Data.LastLevelUnlocked = 2;
        Data.SetStarsInLevel(2, 1);
        Load("Menu");
        Assert.False(Find("Level 2 Lock").activeSelf);
        Assert.Equal("Star Filled", Get<Image>("Level 2 Star 1").sprite.name);
        Assert.Equal("Star Empty", Get<Image>("Level 2 Star 2").sprite.name);
        Assert.True(Find("Level 3 Lock").activeSelf);
        Load("Floor_2");
        Assert.False(Find("Door 3 Lock").activeSelf);
        Turn(-1);
        Run("tap Interact Btn", "wait 0.1");
        Assert.Equal("Level 3", Scene());
    }

    [Fact]
    public void WayLoopsOverItsWaypoints()
    {
        // Way reads its children in order, A at the origin and B at z = 5, and wraps back to A
        // after B.
        var way = new GameObject("Test Way");
        new GameObject("A").transform.SetParent(way.transform);
        var b = new GameObject("B");
        b.transform.position = new Vector3(0, 0, 5);
        b.transform.SetParent(way.transform);
        var path = way.AddComponent<Way>();
        Assert.Equal(Vector3.zero, path.GetNextWaypoint());
        Assert.Equal(new Vector3(0, 0, 5), path.GetNextWaypoint());
        Assert.Equal(Vector3.zero, path.GetNextWaypoint());
    }

    [Fact]
    public void AudioManagerLogsUnknownNamesAndResumesOnlyWhatItPaused()
    {
        var audio = AudioManager.Instance;
        Assert.Contains("Неправильное имя звук Nope", Printed("call Audio Manager PlaySound Nope"));
        Assert.Contains("Неправильное имя музыки Nope", Printed("call Audio Manager PlayMusic Nope"));
        audio.PlaySound("Punch");
        audio.Pause();
        Assert.False(Playing("Punch"));
        Assert.False(Playing("Entrance"));
        // The private sounds array is read by reflection to inspect HasPaused. Only Punch was
        // playing when Pause ran, so only Punch is marked, and UnPause clears the mark.
        var sounds = (Sound[])typeof(AudioManager).GetField("sounds", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(audio);
        Assert.Equal(new[] { "Punch" }, sounds.Where(s => s.HasPaused).Select(s => s.name));
        audio.UnPause();
        Assert.True(Playing("Punch"));
        Assert.True(Playing("Entrance"));
        Assert.DoesNotContain(sounds, s => s.HasPaused);
    }

    [Fact]
    public void VolumeIsSavedWithNoSourceListening()
    {
        // The volumes are kept even though no audio source is listening.
        SoundManager.Instance.SetSoundVolume(0.3f);
        SoundManager.Instance.SetMusicVolume(0.4f);
        Assert.Equal(0.3f, SoundManager.Instance.SoundVolume);
        Assert.Equal(0.4f, SoundManager.Instance.MusicVolume);
    }

    [Fact]
    public void DoubleCoinsAlwaysSpawnTenAndCreditNothingDirectlyBelowTen()
    {
        PlayLevel1();
        // An extra amount of 5 still spawns ten coins, and the ten pickups credit 10 in total.
        ScoreManager.Instance.AddExtraCoins(5);
        var printed = Printed("wait 2");
        Assert.Equal(10, printed.Split("[sound] Coin Collected").Length - 1);
        Assert.Equal(10, Data.Coins);
    }

    [Fact]
    public void DoubleCoinsNeedTheInternetAndAreGrantedWithOrWithoutAds()
    {
        PlayLevel1();
        Run("key C", "wait 3.5");
        Walk(1.8f);
        // With the network off the button only opens the panel. Once it is back on, the rewarded
        // video is shown, the game moves to Floor_1 and the coins reach 20.
        Run("network off", "tap Double Coins Btn");
        Assert.True(Find("No Internet Panel").activeSelf);
        Assert.Equal("Level 1", Scene());

        Assert.Contains("[ads] rewarded video shown", Printed("network on", "tap Double Coins Btn"));
        Assert.Equal("Floor_1", Scene());
        Run("wait 2");
        Assert.Equal(20, Data.Coins);

        // With the ads manager gone, the button still logs its event and the coins double again,
        // to 40.
        Object.Destroy(AdsManager.Instance.gameObject);
        Load("Level 1");
        Run("key C", "wait 3.5");
        Walk(1.8f);
        Assert.Contains("double_coins_button_pressed", Printed("tap Double Coins Btn"));
        Run("wait 2");
        Assert.Equal(40, Data.Coins);
    }

    [Fact]
    public void LaunchWithTooFewCoinsChangesNothing()
    {
        PlayLevel1();
        Turn(2);
        Run("tap Interact Btn");
        // 99 coins is too few to launch, so the balance, the prize text and every weapon from 1 to
        // 7 stay unchanged.
        Data.Coins = 99;
        Assert.Contains("[analytics] Not Enough Money To Launch", Printed("tap Launch Btn"));
        Assert.Equal(99, Data.Coins);
        Assert.Equal("", Text("Prize Text"));
        Assert.DoesNotContain(Enumerable.Range(1, 7), Data.IsWeaponUnlocked);
    }
}
