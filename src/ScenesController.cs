/*
 * Acts as a singleton that loads scenes by build index or name. The synchronous loads for the
 * next, current or named scene raise OnLoadLevel right after the request; LoadLevelByIndex does
 * not raise it. The asynchronous loads show a loading screen and update a fill image from the
 * operation's progress each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class ScenesController : MonoBehaviour
{
	public delegate void LoadLevelAction();
	public event LoadLevelAction OnLoadLevel;

	public static ScenesController Instance;

	[SerializeField]
	private Image loadingSlider;
	[SerializeField]
	private GameObject loadingScreen;

	private void Awake()
	{
		if (!Instance)
			Instance = this;
		else if (Instance != this)
			Destroy(gameObject);
	}

	public void LoadNextLevel()
	{
		int currentSceneIndex = SceneManager.GetActiveScene().buildIndex;

		// The target is one build index past the active scene: from scene 2, scene 3 loads.
		SceneManager.LoadScene(currentSceneIndex + 1);

		// SceneManager.LoadScene completes on the next frame, so listeners run while the old scene
		// is still active.
		if (OnLoadLevel != null) OnLoadLevel();
	}

	public void RestartLevel()
	{
		int currentSceneIndex = SceneManager.GetActiveScene().buildIndex;
		SceneManager.LoadScene(currentSceneIndex);

		if (OnLoadLevel != null) OnLoadLevel();
	}

	public void LoadLevelByName(string name)
	{
		SceneManager.LoadScene(name);

		if (OnLoadLevel != null) OnLoadLevel();
	}

	public void LoadLevelByIndex(int index)
	{
		SceneManager.LoadScene(index);
	}

	public int GetSceneIndex()
	{
		return SceneManager.GetActiveScene().buildIndex;
	}

	public void LoadMenu()
	{
		LoadLevelByName("Menu");
	}

	public void LoadSceneAsynchronouslyByName(string name)
	{
		StartCoroutine(LoadAsynchronouslyByNameRoutine(name));
	}

	public void LoadSceneAsynchronouslyByIndex(int index)
	{
		StartCoroutine(LoadAsynchronouslyByIdndexRoutine(index));
	}

	private IEnumerator LoadAsynchronouslyByNameRoutine(string name)
	{
		loadingScreen.SetActive(true);

		AsyncOperation operation = SceneManager.LoadSceneAsync(name);

		while (!operation.isDone)
		{
			// Async progress holds at 0.9 until activation, so it is rescaled to fill the image
			// completely. For example, 0.45 gives a fill of 0.5.
			float proress = Mathf.Clamp01(operation.progress / .9f);
			loadingSlider.fillAmount = proress;

			yield return null;
		}
	}

	private IEnumerator LoadAsynchronouslyByIdndexRoutine(int index)
	{
		loadingScreen.SetActive(true);

		AsyncOperation operation = SceneManager.LoadSceneAsync(index);

		while (!operation.isDone)
		{
			float proress = Mathf.Clamp01(operation.progress / .9f);
			loadingSlider.fillAmount = proress;

			yield return null;
		}
	}
}
