/*
 * Places the player at a typed spawn point in this scene. On Start it asks ScoreManager to deliver
 * any coins still pending from earlier play.
 */
using UnityEngine;

public class LevelSelector : MonoBehaviour
{
    public static LevelSelector Instance;

    [SerializeField] private Spawnpoint[] spawnpoints;
    private SpawnpointType spawnpointType;

    [SerializeField] private int floor;
    public int Floor
    {
        get
        {
            return floor;
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Start runs after every Awake in the scene, so ScoreManager.Instance is set if one exists
        // here.
        ScoreManager.Instance.CheckCoinsToAdded();
    }

    public GameObject SpawnPlayer(int spawnPointNum, GameObject playerPrefab)
    {
        // The number is cast straight to SpawnpointType, so callers must use the enum's numeric
        // values; for example, 0 selects its first member.
        spawnpointType = (SpawnpointType)spawnPointNum;

        // The first spawn point of the matching type wins. If none matches, null is returned and
        // nothing is spawned.
        for (int i = 0; i < spawnpoints.Length; i++)
        {
            if (spawnpoints[i].SpawnpointType == spawnpointType)
            {
                var spawnpoint = spawnpoints[i];

                var player = Instantiate(playerPrefab, spawnpoint.transform.position, spawnpoint.transform.rotation);

                return player;
            }
        }

        return null;
    }
}
