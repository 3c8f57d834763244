/*
 * A level-select button. At start it compares its level number with the last unlocked level and
 * shows either a lock or the earned stars. A tap loads the level asynchronously by build index.
 * Level 1 is the exception: it first stops the music and loads the Cinematic scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelBtn : MonoBehaviour 
{
    [SerializeField] private int levelNum;
    private Button btn;
    [SerializeField] private bool isLocked;
    [SerializeField] private Image[] stars;
    [SerializeField] private Sprite starFilled;
    [SerializeField] private GameObject starsPanel;
    [SerializeField] private GameObject lockPanel;

    private void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(Tap);
    }

    private void Start()
    {
        // Here only levels up to LastLevelUnlocked itself are open, one fewer than the hub doors
        // allow.
        if (levelNum <= Data.LastLevelUnlocked)
        {
            isLocked = false;
        }
        else
        {
            isLocked = true;
        }

        if (isLocked)
        {
            starsPanel.SetActive(false);
            lockPanel.SetActive(true);
        }
        else
        {
            starsPanel.SetActive(true);
            lockPanel.SetActive(false);

            // The stars array must hold at least as many images as Data.GetStarsInLevel returns.
            for (int i =0; i<Data.GetStarsInLevel(levelNum); i++)
            {
                stars[i].sprite = starFilled;
            }
        }
    }

    public void Tap()
    {
        if (isLocked)
        {
            return;

        }


        // If ScenesController is missing, level 1 falls through to the index load below, after the
        // music has already stopped.
        if (levelNum == 1)
        {
            if (AudioManager.Instance)
            {
                AudioManager.Instance.StopMusic();
            }

            if (ScenesController.Instance)
            {
                ScenesController.Instance.LoadSceneAsynchronouslyByName("Cinematic");

                return;
            }
        }

        if (ScenesController.Instance)
        {
            ScenesController.Instance.LoadSceneAsynchronouslyByIndex(levelNum);
           
        }
    }
}
