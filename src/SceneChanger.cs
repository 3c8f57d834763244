/*
 * Loads the scene named Level 1 every time this object becomes enabled.
 */
using UnityEngine;

public class SceneChanger : MonoBehaviour
{

    private void OnEnable()
    {
        if (ScenesController.Instance)
        {
            ScenesController.Instance.LoadLevelByName("Level 1");
        }
    }
}
