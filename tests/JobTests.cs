/*
 * Drives the game end to end through the GameTest helpers, one xUnit fact per feature. Each test
 * sends host commands such as tapping a button, pressing a key, pushing a stick, waiting some
 * seconds or calling a method. It then checks scene names, UI texts and sprites, animator flags,
 * Data and PlayerPrefs values, lines printed to the console, and object positions. State that
 * outlives a scene, such as Data, PlayerPrefs and the AdsManager object, is set up and checked
 * within a single test. Many waits sit on either side of a game delay; for example, a weapon swap
 * lands between 0.9 and 1.1 s. Changing such a delay, or one of the waits, can move an assertion
 * to the wrong side of the effect it expects.
 */
using System.Linq;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, driven as a user would from the Menu.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void MainMenu()
    {
        // Sets the coin total so that the label check has a known value.
        Data.Coins = 0;
        Assert.Equal("0", Text("Total Coins Text"));
        Run("tap Right Btn");
        Assert.True(Find("Page 2").activeSelf);
        Assert.False(Find("Page 1").activeSelf);
        Assert.False(Find("Right Btn").activeSelf);
        // Turns the Menu off and on between taps, so paging is also checked after the menu has
        // been reactivated.
        Run("call Menu SetActive False", "call Menu SetActive True", "tap Right Btn");
        Assert.True(Find("Page 2").activeSelf);
        Run("tap Left Btn");
        Assert.True(Find("Page 1").activeSelf);
        Assert.False(Find("Left Btn").activeSelf);

        // Level 2 is still locked here, so tapping its button must leave the scene on Menu, even
        // after a wait long enough for a load.
        Assert.True(Find("Level 2 Lock").activeSelf);
        Run("tap Level 2 Btn", "wait 0.2");
        Assert.Equal("Menu", Scene());

        // Checked right after the tap, before any wait: the loading screen is up, its bar is a
        // third full and the Entrance music is not yet playing. The last argument of Assert.Equal
        // is the number of decimal places compared, so 1/3 ≈ 0.333 matches any fill that rounds to
        // 0.33.
        var printed = Printed("tap Level 1 Btn");
        Assert.True(Find("Loading Screen").activeSelf);
        Assert.Equal(1 / 3f, Get<Image>("Loading Bar").fillAmount, 2);
        Assert.False(Playing("Entrance"));
        Run("wait 0.1");
        Assert.Equal("Cinematic", Scene());
    }

    [Fact]
    public void Cinematic()
    {
        // After one second of the cinematic, the Presenter is past x = 34.5. The camera's
        // StartMoving is then given 30,2,-5, and two seconds later the camera is expected at x =
        // 30 to one decimal place.
        Run("tap Level 1 Btn", "wait 0.2", "wait 1");
        Assert.True(Find("Presenter").transform.position.x > 34.5f);
        Run("call Cinematic Camera StartMoving 30,2,-5", "wait 2");
        Assert.Equal(30, Find("Cinematic Camera").transform.position.x, 1);

        // Skip asks for confirmation. The panel opens and the Skip button is hidden, No only sets
        // the panel's Hide flag, and Yes loads Level 1.
        Run("tap Skip Btn");
        Assert.True(Find("Skip Panel").activeSelf);
        Assert.False(Find("Skip Btn").activeSelf);
        Run("tap No Btn");
        Assert.True(Get<Animator>("Skip Panel").GetBool("Hide"));
        Run("tap Yes Btn");
        Assert.Equal("Level 1", Scene());

        // Loading Cinematic again and activating its Scene Changer object is a second path into
        // Level 1.
        Load("Cinematic");
        Run("call Scene Changer SetActive True", "wait 0.1");
        Assert.Equal("Level 1", Scene());
    }

    [Fact]
    public void MoveAndLook()
    {
        // The player starts Level 1 at z = 0. Holding the stick fully forward for 0.2 s brings it
        // to z ≈ 1.1, and it stays grounded at y = 0.
        PlayLevel1();
        Walk(0.2f);
        Assert.Equal(1.1f, Player.position.z, 1);
        Assert.Equal(0, Player.position.y);
        Assert.True(Get<CharacterController>("Player(Clone)").isGrounded);

        // Turn(1) holds the look stick right for 0.9 × 1 − 0.02 = 0.88 s, which is expected to
        // give a yaw of 90 degrees.
        Turn(1);
        Assert.Equal(90, Player.rotation.eulerAngles.y, 0);
        // Euler angles come back in the range 0..360, so a pitch of −85 degrees reads as 275.
        // Looking the other way for a further 2 s ends at +85 and no further, so the pitch is
        // expected to stay within ±85.
        Run("stick Touchpad 0 1", "wait 1", "stick Touchpad 0 0");
        Assert.Equal(360 - 85, Find("Camera").transform.localEulerAngles.x, 1);
        Run("stick Touchpad 0 -1", "wait 2", "stick Touchpad 0 0");
        Assert.Equal(85, Find("Camera").transform.localEulerAngles.x, 1);
    }

    [Fact]
    public void AttackAndBreakThings()
    {
        PlayLevel1();
        Walk(0.2f);
        // Two taps with no wait between them give only one Hit sound. Splitting on the sound name
        // counts its occurrences: one occurrence gives two parts, so the count is Length − 1.
        var printed = Printed("tap Attack Btn", "tap Attack Btn");
        Assert.Equal(1, printed.Split("[sound] Hit").Length - 1);
        Assert.NotNull(Find("Sparks(Clone)"));
        // One hit leaves the crate whole, with its pieces inactive. A second attack one second
        // later breaks it.
        Assert.False(Find("Crate Piece 1").activeInHierarchy);

        printed = Printed("wait 1", "tap Attack Btn");
        Assert.Contains("[sound] Swing", printed);
        Assert.Contains("[sound] Break", printed);
        Assert.True(Find("Crate Piece 1").activeInHierarchy);
        Assert.False(Find("Crate Extras").activeInHierarchy);
        Assert.False(Get<MeshRenderer>("Crate").enabled);
        // Breaking the crate scores 100 toward the level's goal of 800, shows a floating 100 and
        // fills about a fifth of the rage bar.
        Assert.Equal("100/800", Text("Score Text"));
        Assert.Equal("100", Find("Score Canvas(Clone)").GetComponentInChildren<Text>().text);
        Assert.InRange(Get<Image>("Rage Bar").fillAmount, 0.19f, 0.2f);

        // Three seconds later the crate object is gone, and the test accepts one or two coins.
        Run("wait 3");
        Assert.Null(Find("Crate"));
        Assert.InRange(Data.Coins, 1, 2);
    }

    [Fact]
    public void People()
    {
        // After one second, the level's Walker has moved forward and its Walk animator flag is
        // set.
        PlayLevel1();
        Run("wait 1");
        Assert.True(Find("Walker").transform.position.z > 0.5f);
        Assert.True(Get<Animator>("Walker").GetBool("Walk"));

        // Walking for 0.6 s brings the player to the Worker, and the first punch only makes it
        // panic.
        Walk(0.6f);
        var printed = Printed("tap Attack Btn");
        Assert.Contains("[sound] Punch", printed);
        Assert.True(Get<Animator>("Worker").GetBool("Panic"));
        Assert.NotNull(Find("Dust(Clone)"));

        // A second punch one second later is fatal. The Worker's agent stops, its animator is
        // switched off, every child Rigidbody stops being kinematic and its layer becomes 9.
        printed = Printed("wait 1", "tap Attack Btn");
        Assert.Contains("[sound] Fatal Punch", printed);
        var worker = Find("Worker");
        Assert.True(worker.GetComponent<NavMeshAgent>().isStopped);
        Assert.False(worker.GetComponent<Animator>().enabled);
        Assert.All(worker.GetComponentsInChildren<Rigidbody>(), body => Assert.False(body.isKinematic));
        Assert.Equal(9, worker.layer);
        Assert.True(Get<ParticleSystem>("Worker Blood").isPlaying);
        Assert.Equal("300", Find("Score Canvas(Clone)").GetComponentInChildren<Text>().text);
        Assert.Equal("300/800", Text("Score Text"));
        Run("wait 2");
        // Coins arrive two seconds after the kill, and the test accepts any count from 3 to 5.
        Assert.InRange(Data.Coins, 3, 5);
    }

    [Fact]
    public void ScoreStarsAndGoal()
    {
        PlayLevel1();
        Assert.Equal("0/800", Text("Score Text"));
        // Space raises the score, which reads 1000 against the goal of 800 after 2.5 s. The fill
        // matches 1000 / 800 = 1.25, so it goes past 1 instead of stopping at a full bar. All
        // three stars are shown filled and saved for level 1.
        Run("key Space", "wait 2.5");
        Assert.Equal("1000/800", Text("Score Text"));
        Assert.InRange(Get<Image>("Score Fill").fillAmount, 1.25f, 1.27f);
        Assert.All(new[] { "Score Star 1", "Score Star 2", "Score Star 3" }, star => Assert.Equal("Star Filled", Get<Image>(star).sprite.name));
        Assert.Equal(3, Data.GetStarsInLevel(1));

        // A quarter turn left faces the office door, which opens here with the score over the
        // goal. The Interact test shows the same door staying shut at a score of 0.
        Turn(-1);
        Run("tap Interact Btn", "wait 0.1");
        Assert.True(Get<Animator>("Office Door").GetBool("Open"));

        // One press of R adds about a tenth to the rage bar; Rage presses it eleven times on the
        // same basis.
        Run("key R");
        Assert.InRange(Get<Image>("Rage Bar").fillAmount, 0.09f, 0.1f);
    }

    [Fact]
    public void Coins()
    {
        PlayLevel1();
        // C adds 10 coins after 3.5 s. V adds 100 more to the total, but not to the level's own
        // count, which stays at 10.
        Run("key C", "wait 3.5");
        Assert.Equal(10, Data.Coins);
        Assert.Equal("10", Text("Coins Text"));

        Run("key V", "wait 2");
        Assert.Equal(110, Data.Coins);
        Assert.Equal("110", Text("Coins Text"));
        Assert.Equal(10, ScoreManager.Instance.CurrentLevelCoins);

        // Loading a floor takes the pending double-coin amount: the field is 0 right after the
        // load, and two seconds later the total is 110 + 30 = 140.
        Data.DoubleCoinsToAdd = 30;
        Load("Floor_1");
        Assert.Equal(0, Data.DoubleCoinsToAdd);
        Run("wait 2");
        Assert.Equal(140, Data.Coins);
    }

    [Fact]
    public void Rage()
    {
        PlayLevel1();
        // Eleven presses, about a tenth of the bar each, fill it and switch rage mode on.
        var printed = Printed(Keys("R", 11));
        Assert.Contains("[sound] Rage", printed);
        Assert.True(GameController.Instance.RageModeOn);
        Assert.True(Find("Rage Glow").activeSelf);
        Assert.True(Find("Coins Multiplier").activeSelf);
        // In rage, the same 0.2 s walk covers 2.2 units, twice the 1.1 seen in MoveAndLook, and
        // the bar is still above 0.9 afterwards.
        Walk(0.2f);
        Assert.Equal(2.2f, Player.position.z, 1);
        Assert.InRange(Get<Image>("Rage Bar").fillAmount, 0.9f, 0.96f);

        // Rage is over five seconds later. The next 0.2 s walk adds the normal 1.1 again, so 2.2 +
        // 1.1 = 3.3.
        printed = Printed("wait 5");
        Assert.Contains("[sound] Level", printed);
        Assert.False(GameController.Instance.RageModeOn);
        Assert.False(Find("Rage Glow").activeSelf);
        Walk(0.2f);
        Assert.Equal(3.3f, Player.position.z, 1);
    }

    [Fact]
    public void Interact()
    {
        PlayLevel1();
        // The Interact button stays hidden until the aim rests on something usable. At that moment
        // the aim sprite also switches to Aim Interact.
        Assert.False(Find("Interact Btn").activeSelf);
        Turn(-1);
        Assert.Equal("Aim Interact", Get<Image>("Aim").sprite.name);
        Assert.True(Find("Interact Btn").activeSelf);
        Run("tap Interact Btn", "wait 0.1");
        Assert.Equal("Дверь заперта. Сначала наберите очки.", Text("Dialogue Text"));
        Assert.False(Get<Animator>("Office Door").GetBool("Open"));

        // Two quarter turns from the door face the key. Picking it up hides the key and adds it to
        // the inventory, and a moment later the aim goes back to Aim Default.
        Turn(2);
        Run("tap Interact Btn", "wait 0.1");
        Assert.Equal("Вы нашли ключ.", Text("Dialogue Text"));
        Assert.False(Find("Key").activeSelf);
        Assert.True(Inventory.Instance.CompareItems(Find("Key").GetComponent<Key>()));
        Run("wait 0.1");
        Assert.Equal("Aim Default", Get<Image>("Aim").sprite.name);
    }

    [Fact]
    public void Localization()
    {
        PlayLevel1();
        // A missing localization key gives the fixed text "Text is missing" instead of null or an
        // exception.
        Assert.Equal("Вы нашли ключ.", LocalizationManager.Instance.GetLocalizedValue("key_found"));
        Assert.Equal("Text is missing", LocalizationManager.Instance.GetLocalizedValue("no_such_key"));
        // Calling GetText(0) on the door's text component shows the dialogue box with the door's
        // locked message.
        Get<LocalaizedText>("Office Door").GetText(0);
        Assert.True(Find("Dialogue Text").activeSelf);
        Assert.Equal("Дверь заперта. Сначала наберите очки.", Text("Dialogue Text"));
    }

    [Fact]
    public void LevelComplete()
    {
        PlayLevel1();
        // The 10 coins from C are later reported as the level coins and as the doubled amount. A
        // 1.8 s walk forward reaches the exit.
        Run("key C", "wait 3.5");
        var printed = Printed("stick Joystick 0 1", "wait 1.8", "stick Joystick 0 0");
        Assert.False(Player.gameObject.activeSelf);
        Assert.True(Find("Double").activeSelf);
        // At the exit, the player object is hidden and a Double takes its place, holding the
        // player's bat in its Hand. The exit door opens and a cutscene camera takes over.
        Assert.Equal("Bat(Clone)", Find("Hand").transform.GetChild(0).name);
        Assert.True(Get<Animator>("Exit Door").GetBool("Open"));
        Assert.True(Find("Cutscene Camera").activeSelf);
        Assert.Contains("[sound] Applause", printed);
        // The analytics lines are matched exactly as Analytics.CustomEvent prints them, with the
        // pairs in the order given: level index, level coins, then total coins.
        Assert.Contains("[analytics] level_complete {level_index: 1}", printed);
        Assert.Contains("[analytics] coins_per_level {level_index: 1, coins: 10, total_coins: 10}", printed);
        // Finishing level 1 unlocks level 2 and saves Level1 as the spawnpoint, so the floor that
        // Next loads places the player at Spawn Level1.
        Assert.Equal(2, Data.LastLevelUnlocked);
        Assert.Equal((int)SpawnpointType.Level1, PlayerPrefs.GetInt("Last spawnpoint"));
        Assert.True(Find("Level End Panel").activeSelf);
        Assert.Equal("10", Text("Level Coins Text"));
        Assert.Equal("+10", Text("Double Coins Text"));
        Run("wait 2");
        Assert.True(Get<Animator>("Double").GetBool("Stop"));

        // Next shows an interstitial ad, plays the Entrance music and loads Floor_1.
        printed = Printed("tap Next Btn", "wait 0.1");
        Assert.Contains("[ads] interstitial shown", printed);
        Assert.Contains("[sound] Entrance", printed);
        Assert.Equal("Floor_1", Scene());
        Assert.Equal(Find("Spawn Level1").transform.position, Player.position);
    }

    [Fact]
    public void LobbyFloorsAndLift()
    {
        // With LastLevelUnlocked at 1 and two stars saved for level 1, Floor_1 shows door 1's star
        // 2 filled and star 3 empty, and leaves door 2 unlocked.
        Data.LastLevelUnlocked = 1;
        Data.SetStarsInLevel(1, 2);
        Load("Floor_1");
        Run("wait 0.1");
        Assert.Equal("Star Filled", Get<Image>("Door 1 Star 2").sprite.name);
        Assert.Equal("Star Empty", Get<Image>("Door 1 Star 3").sprite.name);
        Assert.False(Find("Door 2 Lock").activeSelf);
        // A quarter turn right faces door 2, and interacting with it loads Level 2.
        Turn(1);
        Run("tap Interact Btn", "wait 0.1");
        Assert.Equal("Level 2", Scene());

        Load("Floor_1");
        // Facing forward from the spawn, Interact opens the lift. A 0.3 s walk enters it, which
        // shows the lift panel with the current floor's button disabled.
        Run("wait 0.1", "tap Interact Btn", "wait 0.1");
        Assert.True(Get<Animator>("Lift").GetBool("Open"));
        Walk(0.3f);
        Assert.True(Find("Lift Panel").activeSelf);
        Assert.False(Get<Button>("Floor 1 Btn").interactable);
        // The floor change is delayed: the scene is still Floor_1 at 0.9 s and is Floor_2 by 1.1
        // s. The player then stands at the lift spawnpoint and the lift is open.
        Run("tap Floor 2 Btn", "wait 0.9");
        Assert.Equal("Floor_1", Scene());
        Run("wait 0.2");
        Assert.Equal("Floor_2", Scene());
        Assert.Equal((int)SpawnpointType.Lift, PlayerPrefs.GetInt("Last spawnpoint"));
        Assert.Equal(Find("Spawn Lift").transform.position, Player.position);
        Assert.True(Get<Animator>("Lift").GetBool("Open"));

        // Walking backward out of the lift closes it and hides its panel.
        Walk(0.4f, -1);
        Assert.True(Get<Animator>("Lift").GetBool("Close"));
        Assert.False(Find("Lift Panel").activeSelf);
    }

    [Fact]
    public void Weapons()
    {
        PlayLevel1();
        // The bat is the first weapon held, and weapon 1 starts locked in the panel.
        Assert.Equal("Bat(Clone)", Find("Weapon Holder").transform.GetChild(0).name);
        Run("tap Weapons Btn");
        Assert.True(Get<Button>("Weapon 0 Btn").interactable);
        Assert.False(Get<Button>("Weapon 1 Btn").interactable);

        // Key Q makes weapon 1 selectable. Choosing it closes the panel and starts the change
        // animation, and the held weapon is swapped between 0.9 and 1.1 s after the tap, which
        // also stores id 1.
        Run("tap Close Weapons Btn", "key Q", "tap Weapons Btn", "tap Weapon 1 Btn");
        Assert.False(Find("Weapon Panel").activeSelf);
        Assert.True(Get<Animator>("Player(Clone)").GetBool("Change Weapon"));
        Run("wait 0.9");
        Assert.Equal("Bat(Clone)", Find("Weapon Holder").transform.GetChild(0).name);
        Run("wait 0.2");
        Assert.Equal("Pipe(Clone)", Find("Weapon Holder").transform.GetChild(0).name);
        Assert.Equal(1, Data.CurrentWeaponID);

        // Alpha4 picks the axe directly, and the choice outlives a restart of the level.
        Run("key Alpha4", "wait 1.1");
        Assert.Equal("Axe(Clone)", Find("Weapon Holder").transform.GetChild(0).name);
        Run("tap Restart Btn", "wait 0.1");
        Assert.Equal("Axe(Clone)", Find("Weapon Holder").transform.GetChild(0).name);
    }

    [Fact]
    public void WeaponShop()
    {
        PlayLevel1();
        // Two quarter turns face the slot machine. Interacting logs an analytics event and opens
        // the shop with a spin cost of 100.
        Turn(2);
        var printed = Printed("tap Interact Btn", "wait 0.1");
        Assert.Contains("[analytics] Interact With Slot Machine", printed);
        Assert.True(Find("Weapon Shop Panel").activeSelf);
        Assert.Equal("100", Text("Cost Text"));

        // With 700 coins, the five Launch spins cost 5 × 100 = 500 and leave 200, while the two
        // Video spins are paid for by a rewarded ad. The seven prizes are compared after sorting,
        // so they must be every name in Scenes.Weapons except the first, each exactly once; the
        // list therefore holds eight names.
        Data.Coins = 700;
        var prizes = new System.Collections.Generic.List<string>();
        foreach (var launch in new[] { "Launch", "Video", "Launch", "Launch", "Video", "Launch", "Launch" })
        {
            printed = Printed("tap " + launch + " Btn");
            Assert.Contains(launch == "Video" ? "[ads] rewarded video shown" : "[analytics] Launch Slot Machine", printed);
            prizes.Add(Text("Prize Text"));
        }
        Assert.Equal(Scenes.Weapons.Skip(1).OrderBy(w => w), prizes.OrderBy(w => w));
        Assert.Equal(200, Data.Coins);
        // With every prize already won, one more Launch takes no coins.
        Run("tap Launch Btn");
        Assert.Equal(200, Data.Coins);

        Run("tap Close Shop Btn");
        Assert.False(Find("Weapon Shop Panel").activeSelf);
    }

    [Fact]
    public void PauseRestartMenu()
    {
        PlayLevel1();
        // Pause sets the time scale to 0 and stops the level music, so walking leaves the player
        // at z = 0. Resume restores a scale of 1 and the music.
        Assert.Contains("[sound] Level paused", Printed("tap Pause Btn"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Playing("Level"));
        Walk(0.2f);
        Assert.Equal(0, Player.position.z);

        Assert.Contains("[sound] Level resumed", Printed("tap Resume Btn"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Playing("Level"));

        var controller = GameController.Instance;
        // Restart loads Level 1 again with a new GameController, and Menu returns to the Menu
        // scene.
        Run("tap Restart Btn", "wait 0.1");
        Assert.Equal("Level 1", Scene());
        Assert.NotSame(controller, GameController.Instance);
        Run("tap Menu Btn", "wait 0.1");
        Assert.Equal("Menu", Scene());

        // A floor started with no music yet still pauses and resumes the sounds.
        Object.Destroy(AudioManager.Instance.gameObject);
        // Lets a frame pass after the Destroy before Floor_1 loads.
        Run("wait 0.02");
        Load("Floor_1");
        AudioManager.Instance.PlaySound("Punch");
        Run("tap Pause Btn");
        Assert.False(Playing("Punch"));
        Run("tap Resume Btn");
        Assert.True(Playing("Punch"));
    }

    [Fact]
    public void Audio()
    {
        var audio = AudioManager.Instance;
        // Playing looks up these 7 sound sources and 3 music sources by name. After
        // PlayMusic("Level"), only Level is playing.
        Assert.Equal(7, audio.transform.Find("Sounds").childCount);
        Assert.Equal(3, audio.transform.Find("Music").childCount);
        Assert.Contains("[sound] Punch", Printed("call Audio Manager PlaySound Punch"));
        audio.PlayMusic("Level");
        Assert.False(Playing("Entrance"));
        Assert.True(Playing("Level"));

        // The Sounds and Music buttons each toggle a mixer parameter. After one tap each, both
        // read 0, and a second tap on Sounds brings Sounds back to 1.
        Run("tap Sounds Btn", "tap Music Btn");
        float sounds, music;
        Get<Settings>("Settings").masterMixer.GetFloat("Sounds", out sounds);
        Get<Settings>("Settings").masterMixer.GetFloat("Music", out music);
        Assert.Equal(0, sounds);
        Assert.Equal(0, music);
        Run("tap Sounds Btn");
        Get<Settings>("Settings").masterMixer.GetFloat("Sounds", out sounds);
        Assert.Equal(1, sounds);

        // SoundManager is checked through its named sources. Applause starts and stops,
        // SwitchMusic puts the Entrance clip on Music Source, and pause and resume act on the
        // music. SetSoundVolume reaches Roulette Source and is saved as SoundVolume.
        PlayLevel1();
        var soundManager = SoundManager.Instance;
        soundManager.PlaySound(SoundManager.SoundName.Applause);
        Assert.True(Get<AudioSource>("Applause Source").isPlaying);
        soundManager.StopSound(SoundManager.SoundName.Applause);
        Assert.False(Get<AudioSource>("Applause Source").isPlaying);
        soundManager.SwitchMusic(SoundManager.MusicName.Entrance);
        Assert.Equal("Entrance", Get<AudioSource>("Music Source").clip.name);
        soundManager.PasueAllAudio();
        Assert.False(Get<AudioSource>("Music Source").isPlaying);
        soundManager.ResumePauseAudio();
        Assert.True(Get<AudioSource>("Music Source").isPlaying);
        soundManager.SetSoundVolume(0.5f);
        Assert.Equal(0.5f, Get<AudioSource>("Roulette Source").volume);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("SoundVolume"));
    }

    [Fact]
    public void AdsAndAnalytics()
    {
        // The AdsManager taken on the Menu is the same object after Level 1, and FindObjectOfType
        // still finds it after the return to the Menu.
        var ads = AdsManager.Instance;
        var printed = PlayLevel1();
        Assert.Contains("[ads] interstitial shown", printed);
        Assert.Contains("[analytics] level_start {level_index: 1}", printed);
        Assert.Same(ads, AdsManager.Instance);

        Run("tap Menu Btn", "wait 0.1");
        Assert.Same(ads, Object.FindObjectOfType<AdsManager>());
        Assert.Equal("0", Text("Total Coins Text"));
        // The test video button adds 500 coins, taking the total from 0 to 500.
        Run("tap Test Video Btn");
        Assert.Equal("500", Text("Total Coins Text"));
    }

    [Fact]
    public void RateUs()
    {
        // Rate opens the store page and records Asked; Dont Ask and Ask Later each record their
        // own status. Rate and Ask Later both close the panel.
        Run("tap Rate Us Btn");
        Assert.True(Find("Rate Panel").activeSelf);
        Assert.Contains("[url] market://details?id=com.example.game", Printed("tap Rate Btn"));
        Assert.Equal((int)AskRateType.Asked, Data.AskRateStatus);
        Assert.False(Find("Rate Panel").activeSelf);

        Run("tap Rate Us Btn", "tap Dont Ask Btn");
        Assert.Equal((int)AskRateType.DontAskAgain, Data.AskRateStatus);
        Run("tap Rate Us Btn", "tap Ask Later Btn");
        Assert.Equal((int)AskRateType.AskLater, Data.AskRateStatus);
        Assert.False(Find("Rate Panel").activeSelf);
    }

    [Fact]
    public void SavedProgressAndDebugKeys()
    {
        // Two runs of the game, the first saving on quit as the example does.
        PlayerPrefs.FilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
        // Host.Start begins a new run. The coins and unlocked level it shows come from the temp
        // file that Save has just written.
        try
        {
            PlayLevel1();
            Run("key C", "wait 3.5", "tap Menu Btn", "wait 0.1");
            PlayerPrefs.Save();
            Host.Start();
            Assert.Equal("10", Text("Total Coins Text"));
            Assert.Equal(1, Data.LastLevelUnlocked);
        }
        finally
        {
            // File.Delete does nothing when the file is missing. Clearing FilePath makes later
            // Save calls return without touching the disk.
            System.IO.File.Delete(PlayerPrefs.FilePath);
            PlayerPrefs.FilePath = null;
        }

        PlayLevel1();
        // Key P clears the progress, taking both the coins and the unlocked level to 0.
        Run("key P");
        Assert.Equal(0, Data.Coins);
        Assert.Equal(0, Data.LastLevelUnlocked);

        // Escape toggles the cursor: the first press locks and hides it, and the second unlocks
        // it.
        Assert.Contains("[cursor] Locked", Printed("key Escape"));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Run("key Escape");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void SceneLoading()
    {
        // Each load finishes a frame after its call, so a 0.02 s wait is enough to see it in
        // Scene(). LoadLevelByIndex 2 lands on Level 2, and LoadNextLevel from there gives Level
        // 3.
        Run("call Scenes Controller LoadLevelByIndex 2", "wait 0.02");
        Assert.Equal("Level 2", Scene());
        var controller = ScenesController.Instance;
        // RestartLevel reloads the scene, which brings a new ScenesController.
        Run("call Scenes Controller RestartLevel", "wait 0.02");
        Assert.NotSame(controller, ScenesController.Instance);
        Run("call Scenes Controller LoadNextLevel", "wait 0.02");
        Assert.Equal("Level 3", Scene());
        Run("call Scenes Controller LoadLevelByName Floor_2", "wait 0.02");
        Assert.Equal("Floor_2", Scene());
        Run("call Scenes Controller LoadMenu", "wait 0.02");
        Assert.Equal("Menu", Scene());

        // Once level 2 is unlocked, its Menu button starts a load with the same one-third bar as
        // level 1.
        Data.LastLevelUnlocked = 2;
        Load("Menu");
        Run("tap Level 2 Btn");
        Assert.Equal(1 / 3f, Get<Image>("Loading Bar").fillAmount, 2);
        Run("wait 0.1");
        Assert.Equal("Level 2", Scene());

        // The asynchronous load shows a third of the bar at once and a full bar after 0.04 s. The
        // new scene only appears after a further 0.02 s.
        Run("call Scenes Controller LoadSceneAsynchronously Floor_1");
        Assert.Equal(1 / 3f, Get<Image>("Loading Bar").fillAmount, 2);
        Run("wait 0.04");
        Assert.Equal(1, Get<Image>("Loading Bar").fillAmount, 2);
        Run("wait 0.02");
        Assert.Equal("Floor_1", Scene());
    }

    [Fact]
    public void Effects()
    {
        PlayLevel1();
        // Repeats the crate break from AttackAndBreakThings to produce sparks, a floating score
        // and crate pieces.
        Walk(0.2f);
        Run("tap Attack Btn", "wait 1", "tap Attack Btn");
        var score = Find("Score Canvas(Clone)");
        var height = score.transform.position.y;
        var fan = Find("Fan").transform.rotation.eulerAngles.y;
        Run("wait 1");
        // The Fan turns 90 degrees per second, and the modulo keeps the expected yaw within
        // 0..360: a start of 300 expects 30.
        Assert.Equal((fan + 90) % 360, Find("Fan").transform.rotation.eulerAngles.y, 0);
        // Over the same second, the floating score rises and its text fades to about half alpha.
        Assert.True(score.transform.position.y > height);
        Assert.InRange(score.GetComponentInChildren<Text>().color.a, 0.4f, 0.6f);
        Assert.Equal(9, Find("Crate Piece 1").layer);
        Assert.True(Get<MeshCollider>("Crate Piece 1").convex);
        // The Sign copies the camera's rotation, and the Test Character stays on the floor.
        Assert.Equal(Find("Camera").transform.rotation, Find("Sign").transform.rotation);
        Assert.Equal(0, Find("Test Character").transform.position.y);
        Run("wait 1.2");
        Assert.Null(Find("Sparks(Clone)"));
        // Uses Object's bool conversion, which is false for a destroyed object. The check
        // therefore passes once the floating score is destroyed, even though the test still holds
        // the reference.
        Assert.False(score);
        // The crate pieces are only removed after a much longer wait, 18 s more.
        Run("wait 18");
        Assert.Null(Find("Crate Piece 1"));
    }
}
