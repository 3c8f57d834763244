/*
 * Plays the level's closing scene. Start force-closes the openable object if it is active and
 * caches the player. Play hides the player and shows the cutscene character holding the current
 * weapon. It then opens the object, switches on the cutscene camera and plays applause. StopPlayer
 * sends the character's Stop trigger walkingTimeDelay seconds later.
 */
using System.Collections;
using UnityEngine;

public class Cutscene : MonoBehaviour
{
    [SerializeField] private GameObject cam;
    private GameObject player;
    [SerializeField] private CutsceneCharacter cutsceneCharacter;
    [SerializeField] private Animator openableObjectAnim;

    [SerializeField] private float walkingTimeDelay = 2f;

    private void Start()
    {
        if (openableObjectAnim.gameObject.activeSelf)
        {
            openableObjectAnim.SetTrigger("Force Close");
        }

        // The player is cached here, so Play must not run before Start, and GameController must
        // already hold its PlayerController.
        player = GameController.Instance.PlayerController.gameObject;
    }

    public void Play()
    {
        player.SetActive(false);
        cutsceneCharacter.gameObject.SetActive(true);
        cutsceneCharacter.SetWeapon(WeaponManager.Instance.GetCurrentWeapon());

        if (openableObjectAnim.gameObject.activeSelf)
        {
            openableObjectAnim.SetTrigger("Open");
        }

        cam.SetActive(true);
        StartCoroutine(StopPlayer());

        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundName.Applause);
        }
    }

    private IEnumerator StopPlayer()
    {
        yield return new WaitForSeconds(walkingTimeDelay);

        // This fires once walkingTimeDelay has passed since Play, 2 s by default.
        cutsceneCharacter.GetComponent<Animator>().SetTrigger("Stop");
    }
}
