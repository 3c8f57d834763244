/*
 * An interactable door for one level. It shows a lock for levels past the next playable one, and
 * the earned stars otherwise. Interacting plays a dialogue when the door is locked and loads the
 * level when it is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoorLevel : InteractableObject
{
    [SerializeField] private int levelNum;
    [SerializeField] private Image[] stars;
    [SerializeField] private GameObject starsPanel;
    [SerializeField] private GameObject lockImg;
    private bool isLocked;


    private void Start()
    {
        // The door is open up to one level past the last unlocked level: with LastLevelUnlocked 3,
        // door 4 is open and door 5 is locked.
        isLocked = levelNum <= Data.LastLevelUnlocked + 1 ? false : true;

        if (isLocked)
        {
            lockImg.SetActive(true);
            starsPanel.SetActive(false);
        }
        else
        {
            lockImg.SetActive(false);
            starsPanel.SetActive(true);

            // The stars array needs at least as many images as the star count reported for the
            // level.
            for (int i = 0; i < Data.GetStarsInLevel(levelNum); i++)
            {
                stars[i].sprite = UIManager.Instance.StarFilled;
            }
        }
    }

    public override void Interact()
    {
        base.Interact();

        if (isLocked)
        {
            PlayDialogue();
        }
        else
        {
            ScenesController.Instance.LoadLevelByIndex(levelNum);
        }
    }
}
