/*
 * Loads a scene asynchronously and copies its progress into an Image's fill amount each frame
 * until loading is done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour
{
    public Image slider;

    public void LoadSceneAsynchronously(string name)
    {
        StartCoroutine(LoadAsynchronouslyRoutine(name));
    }

    private IEnumerator LoadAsynchronouslyRoutine(string name)
    {
        var operation = SceneManager.LoadSceneAsync(name);

        while (!operation.isDone)
        {
            // Unity reports progress only up to 0.9 before activation, so dividing by 0.9 maps
            // that to a full bar; for example, 0.45 shows as 0.5.
            var proress = Mathf.Clamp01(operation.progress / 0.9f);

            slider.fillAmount = proress;

            yield return null;
        }
    }

}
