/*
 * Runs a level's HUD and economy. It tracks score toward a target on a three-star slider, credits
 * coins through spawned Coin objects, and keeps a rage meter that, when full, turns on rage mode
 * for a fixed time. Score gains animate the slider in FillSlider, which awards stars and saves
 * them to Data. Coin grants spawn Coin prefabs that call back AddCoin or AddDoubleCoin. Update
 * drains the rage meter or counts down rage mode. The Space, C, V and R keys add score, coins,
 * double coins and rage.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager Instance;

    private int score = 0;

    [Header("Score")]
    [SerializeField] private Image scoreSliderFill;
    [SerializeField] private Image scoreSliderPreFill;
    [SerializeField] private Text scoreTxt;

    [Header("Stars")]
    [SerializeField] private Image[] starsImgs;
    [SerializeField] private Sprite starFilled;
    [SerializeField] private Sprite starEmpty;

    [Header("Coins")]
    [SerializeField] private Text coinsTxt;

    [Header("Rage")]
    [SerializeField] private Image rageBar;
    [SerializeField] private GameObject rageGlow;
    [SerializeField] private GameObject coinsMultiplierIcon;

    private float rage;
    [SerializeField] private float rageReduceSpeed = 0.5f;
    private float rageTimeRemain;
    [SerializeField] private float rageMaxTime = 5f;

    /// <summary>
    /// Index of the next star to award, which also equals the number of goals reached, from 0 up to
    /// starsImgs.Length.
    /// </summary>
    private int goalIndex = 0;
    private int starsInCurrentLevel;

    /// <summary>
    /// One third of the target. From here on, each score gain raises the level goal.
    /// </summary>
    private float scoreToFirstGoal;

    private int currentLevelCoins;
    private int coinsModifer = 2;


    /// <summary>
    /// Used only until Start copies LevelManager's value; the score text shows 0/1000-style values
    /// only when a LevelManager exists.
    /// </summary>
    private int targetScore = 1000;

    /// <summary>
    /// The rage needed to enter rage mode. Any excess is lost, because TurnOnRage resets rage to 0.
    /// </summary>
    private float targetRage = 1000f;

    // coins
    private GameObject coin;
    private GameObject doubleCoin;

    public int StarsInCurrentLevel => starsInCurrentLevel;
    public int CurrentLevelCoins => currentLevelCoins;


    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

        // Prefabs loaded once from Resources; the two coin routines clone them.
        coin = ResourceLoader.GetGameObject("Coin");
        doubleCoin = ResourceLoader.GetGameObject("Double Coin");
    }

    void Start()
    {
        if (LevelManager.Instance)
        {
            targetScore = LevelManager.Instance.TargetScore;
            scoreTxt.text = score + "/" + targetScore.ToString();
        }

        // Computed after targetScore has been replaced; for example, a target of 900 gives 300.
        scoreToFirstGoal = targetScore / 3f;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            AddScore(1000);
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            AddCoins(10);
        }

        if (Input.GetKeyDown(KeyCode.V))
        {
            StartCoroutine(AddDoubleCoinsRoutine(100));
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            AddRage(100);
        }

        var rageModeOn = GameController.Instance.RageModeOn;

        // Outside rage mode the meter drains by rageReduceSpeed each frame, not each second. At
        // 0.5, a meter at 1000 empties in 2000 frames.
        if (!rageModeOn && rage > 0)
        {
            rage -= rageReduceSpeed;

            rageBar.fillAmount = rage / targetRage;
        }

        // In rage mode the bar shows the time left instead; for example, 2.5 of 5 s remaining
        // shows half a bar.
        if (rageModeOn)
        {
            rageTimeRemain -= Time.deltaTime;

            rageBar.fillAmount = rageTimeRemain / rageMaxTime;

            if (rageTimeRemain <= 0)
            {
                TurnOffRage();
            }
        }
    }

    public void AddScore(int amount)
    {
        // Gains are applied only while the score is below the target. The gain that crosses it is
        // kept whole, so 900 + 1000 gives 1900 of 1000.
        if (score >= targetScore)
        {
            return;
        }

        score += amount;

        // Each gain starts its own fill coroutine, and fills that run side by side share
        // goalIndex.
        StartCoroutine(FillSlider());

        scoreTxt.text = score + "/" + targetScore.ToString();

        // This fires on every gain once the score reaches a third of the target, not only on the
        // first.
        if (LevelManager.Instance && score >= scoreToFirstGoal)
        {
            LevelManager.Instance.GoalAchieved();
        }
    }

    private IEnumerator FillSlider()
    {
        // The fill starts from the bar's current value and climbs 0.01 every 0.02 s, so an
        // empty-to-full fill takes about 2 s. The pre-fill image jumps straight to the target.
        var sliderValue = scoreSliderFill.fillAmount;
        var targetSliderValue = (float)score / targetScore;

        scoreSliderPreFill.fillAmount = targetSliderValue;
        // Star thresholds sit at 1/3, 2/3 and 1 of the bar; for example, a fill from 0.3 to 0.7
        // awards the first and second stars.
        var sliderValueToNextGoal = (goalIndex + 1) / 3f;

        while (sliderValue < targetSliderValue)
        {
            sliderValue += 0.01f;

            scoreSliderFill.fillAmount = sliderValue;

            // Another fill running beside this one may have reached a goal, so it is read again.
            sliderValueToNextGoal = (goalIndex + 1) / 3f;

            if (goalIndex < starsImgs.Length && sliderValue >= sliderValueToNextGoal)
            {
                starsInCurrentLevel++;
                // goalIndex indexes starsImgs, so no goal is reached past the last image.
                starsImgs[goalIndex].sprite = starFilled;
                goalIndex++;

                SetLevelStars();
            }

            yield return new WaitForSeconds(0.02f);
        }
    }

    private void SetLevelStars()
    {
        var levelIndex = GameController.Instance.LevelIndex;
        // This is saved each time a star is gained, so Data holds the current count before the
        // level ends.
        Data.SetStarsInLevel(levelIndex, starsInCurrentLevel);
    }

    public void AddCoin()
    {
        // Raises both this level's count and the saved total; the HUD shows the level count.
        currentLevelCoins++;
        Data.Coins++;

        UpdateCoinsTxt(currentLevelCoins);

        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlaySound("Coin Collected");
        }
    }

    public void AddDoubleCoin()
    {
        // Only the saved total rises, and the HUD switches to showing that total rather than this
        // level's count.
        Data.Coins++;

        UpdateCoinsTxt(Data.Coins);

        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlaySound("Coin Collected");
        }
    }

    public void UpdateCoinsTxt(int amount)
    {
        coinsTxt.text = amount.ToString();
    }

    public void AddCoins(int amount)
    {
        // Rage mode doubles the number of coins spawned; for example, 10 becomes 20.
        if (GameController.Instance.RageModeOn)
        {
            amount = 2 * amount;
        }

        StartCoroutine(AddCoinsRoutine(amount));
    }

    private IEnumerator AddCoinsRoutine(int amount)
    {
        var coinsAdded = 0;

        // One Coin is spawned every 0.1–0.3 s, and each credits itself later, so the total arrives
        // gradually.
        while (coinsAdded < amount)
        {
            var coinObj = Instantiate(coin, transform.position, Quaternion.identity);
            coinObj.transform.SetParent(this.transform);
            coinsAdded++;

            yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
        }
    }

    private IEnumerator AddDoubleCoinsRoutine(int amount)
    {
        UpdateCoinsTxt(Data.Coins);

        var coinsAdded = 0;

        // Always spawns 10 double coins within a 2-unit sphere, whatever the amount.
        while (coinsAdded < 10)
        {
            var randomPos = transform.position + Random.insideUnitSphere * 2;

            var coinObj = Instantiate(doubleCoin, randomPos, Quaternion.identity);
            coinObj.transform.SetParent(this.transform);

            coinsAdded++;

            yield return new WaitForSeconds(Random.Range(0.05f, 0.1f));
        }

        // Each of the 10 spawned coins adds one when it credits, so the rest is added directly. An
        // amount of 100 spawns 10 and adds 90; amounts below 10 add nothing directly.
        if (amount >= 10)
        {
            amount -= 10;
            Data.Coins += amount;
        }

        // Coins still in flight credit after this point and update the text themselves.
        UpdateCoinsTxt(Data.Coins);
    }

    public void AddExtraCoins(int amount)
    {
        StartCoroutine(AddDoubleCoinsRoutine(amount));
    }

    public void CheckCoinsToAdded()
    {
        if (Data.DoubleCoinsToAdd > 0)
        {
            // The pending count is cleared right after the routine starts, so it is granted once.
            StartCoroutine(AddDoubleCoinsRoutine(Data.DoubleCoinsToAdd));

            Data.DoubleCoinsToAdd = 0;
        }
        else
        {
            coinsTxt.text = Data.Coins.ToString();
        }
    }

    public void SetTestReward()
    {
        AddCoins(20);

        // Adds score directly, skipping AddScore's target check and text update.
        score += 2000;

        StartCoroutine(FillSlider());

        // No null check here, so a LevelManager must exist.
        LevelManager.Instance.GoalAchieved();
    }

    public void AddRage(int amount)
    {
        // Rage gained during rage mode is discarded.
        if (GameController.Instance.RageModeOn)
        {
            return;
        }

        rage += amount;

        rageBar.fillAmount = rage / targetRage;

        // Crossing the threshold switches mode at once; for example, 950 + 100 = 1050, which is at
        // least 1000.
        if (rage >= targetRage)
        {
            TurnOnRage();
        }
    }

    public void TurnOnRage()
    {
        GameController.Instance.TurnOnRage();

        rageTimeRemain = rageMaxTime;
        rageGlow.gameObject.SetActive(true);
        coinsMultiplierIcon.SetActive(true);

        // The meter empties on entry, and Update then shows the rage time remaining instead.
        rage = 0;
        rageBar.fillAmount = rage / targetRage;
    }

    public void TurnOffRage()
    {
        GameController.Instance.TurnOffRage();
        rageGlow.gameObject.SetActive(false);
        coinsMultiplierIcon.SetActive(false);
    }
}
