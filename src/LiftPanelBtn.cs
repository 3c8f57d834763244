/*
 * A lift floor button. A tap waits for the game controller's lift-closing delay, then loads the
 * scene named Floor_ plus its floor number and sets the spawn point to use there.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LiftPanelBtn : MonoBehaviour
{
    private Button btn;
    [SerializeField] private int floor;
    [SerializeField] private SpawnpointType spawnpoint;

    public int Floor
    {
        get
        {
            return floor;
        }
    }

    private void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(Tap);
    }

    private void Start()
    {
    }

    private void Tap()
    {
        StartCoroutine(LiftRoutine());
    }

    public void Deactivate()
    {
        btn.interactable = false;
    }

    private IEnumerator LiftRoutine()
    {
        yield return new WaitForSeconds(GameController.Instance.CloseLiftDelay);
        // With floor 2, the scene name is Floor_2.
        ScenesController.Instance.LoadLevelByName("Floor_" + floor);
        // The spawn point is set after the load call, within the same routine step.
        GameController.Instance.SetSpawnPoint(spawnpoint);
    }
}
