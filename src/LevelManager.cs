/*
 * A per-scene singleton for one level. Start starts the level music, reports the level start to
 * analytics and, on level 1, shows an interstitial ad. GoalAchieved relays to OnGoalAchieved
 * subscribers such as doors. LevelCompleted plays the cutscene, records the spawn point type,
 * unlocks the next level in Data, and reports completion along with coin counts.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    [SerializeField] private string location;

    public static LevelManager Instance;

    public string Location
    {
        get
        {
            return location;
        }
    }

    private int targetScore;
    /// <summary>
    /// This is 0 until something sets it. ScoreManager copies it in its own Start.
    /// </summary>
    public int TargetScore
    {
        get
        {
            return targetScore;
        }

        set
        {
            targetScore = value;
        }
    }

    [SerializeField] private Cutscene cutscene;

    [SerializeField] private Transform spawnPoint;
    [SerializeField] private SpawnpointType spawnpointType;

    [SerializeField] private int level;

    public delegate void GoalAchievedAction();
    public event GoalAchievedAction OnGoalAchieved;

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            // Only the first instance stays; later ones destroy themselves.
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlayMusic("Level");
        }

        if (AnalyticsManager.Instance)
        {
            AnalyticsManager.Instance.LevelStart(level);
        }

        if (level == 1 && AdsManager.Instance)
        {
            AdsManager.Instance.ShowIntersitial();
        }
    }

    /// <summary>
    /// Each call notifies every current subscriber. ScoreManager calls this on every score gain
    /// once the score has passed a third of the target.
    /// </summary>
    public void GoalAchieved()
    {
        if (OnGoalAchieved != null)
        {
            OnGoalAchieved();
        }
    }

    public int CalucalteTargetScore()
    {
        return 0;
    }

    public void ShowCutscene()
    {
        cutscene.Play();
    }

    public GameObject SpawnPlayer(GameObject playerPrefab)
    {
        var player = Instantiate(playerPrefab, spawnPoint.transform.position, spawnPoint.transform.rotation);

        return player;
    }

    public void LevelCompleted()
    {
        ShowCutscene();
        SetSpawnPoint();

        // For example, completing level 3 sets this to 4.
        Data.LastLevelUnlocked = level + 1;

        if (AudioManager.Instance)
        {
            AudioManager.Instance.StopMusic();
            AudioManager.Instance.PlaySound("Applause");
        }

        if (AnalyticsManager.Instance)
        {
            AnalyticsManager.Instance.LevelComplete(level);
            // This reads ScoreManager.Instance without a check, so a ScoreManager must exist
            // whenever analytics is present.
            AnalyticsManager.Instance.HowMuchCoins(level, ScoreManager.Instance.CurrentLevelCoins, Data.Coins);
        }
    }

    public void SetSpawnPoint()
    {
        GameController.Instance.SetSpawnPoint(spawnpointType);
    }
}
