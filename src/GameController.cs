/*
 * Acts as the scene-wide singleton hub that other scripts query for loaded prefabs, the spawned
 * player's components and the rage flag. Awake finds the UI and scene managers and the mobile
 * controls, and loads prefabs through ResourceLoader. If no AudioManager is in the scene, it
 * creates one from a prefab. It then spawns the player through the LevelManager or the
 * LevelSelector and caches the player's components. Update handles a debug key and cursor locking.
 * The remaining methods pause through timeScale and the audio managers, change scenes, store the
 * spawnpoint and toggle rage mode.
 */
using UnityEngine;
using TouchControlsKit;

public class GameController : MonoBehaviour 
{
	public static GameController Instance;

	[Header ("LoadedObjects")]
	private GameObject coin;
	private GameObject scoreCanvas;
	private GameObject sparks;
	private GameObject dust;
	private GameObject playerPrefab;

	[Header ("Vars")]
	[SerializeField]
	private float coinSpeed = 5;
	[SerializeField]
	private float closeLiftDelay = 1;

	[Header ("Managers")]
	private LevelManager levelManager;
	private LevelSelector levelSelector;
	private AudioManager audioManager;
	private UIManager uiManager;
	private ScenesController scenesManager;

	[Header ("Control and cusotimize")]
	[SerializeField]
	private bool voiceTurnOn = false;
	private GameObject mobileControlCanvas;
	private TCKJoystick joystick;
	private GameObject interactButtton;

	[Header ("Player")]
	private PlayerController playerController;
	private PlayerInteraction playerInteraction;
	private PlayerAttack playerAttack;

	private int levelIndex;

	[SerializeField]
	private bool rageModeOn;

	private bool isCursorLocked;

	public float CoinSpeed { get { return coinSpeed; } }
	public float CloseLiftDelay { get { return closeLiftDelay; } }
	public GameObject Coin { get { return coin; } }
	public GameObject ScoreCanvas { get { return scoreCanvas; } }
	public GameObject Sparks { get { return sparks; } }
	public GameObject Dust { get { return dust; } }
	public bool VoiceTurnOn { get { return voiceTurnOn; } }
	public GameObject MobileControlCanvas { get { return mobileControlCanvas; } }
	public PlayerController PlayerController { get { return playerController; } }
	public PlayerInteraction PlayerInteraction { get { return playerInteraction; } }
	public PlayerAttack PlayerAttack { get { return playerAttack; } }
	public int LevelIndex { get { return levelIndex; } }
	public bool RageModeOn { get { return rageModeOn; } }

	private void Awake()
	{
		// Destroy takes effect at the end of the frame, so a duplicate still runs the rest of this
		// Awake.
		if (!Instance)
			Instance = this;
		else if (Instance != this)
			Destroy(gameObject);

		uiManager = FindObjectOfType<UIManager>();
		scenesManager = FindObjectOfType<ScenesController>();

		// The mobile controls are the object carrying TCKInput; the joystick and interact button
		// are found as children by name.
		GameObject MobileControlCanvasObj = FindObjectOfType<TCKInput>().gameObject;

		if (MobileControlCanvasObj != null)
			mobileControlCanvas = MobileControlCanvasObj;

		Debug.Log("ANDROID");

		joystick = mobileControlCanvas.transform.Find("Joystick").GetComponent<TCKJoystick>();
		interactButtton = mobileControlCanvas.transform.Find("Interact Btn").gameObject;
	
		coin = ResourceLoader.GetGameObject("Coin");
		scoreCanvas = ResourceLoader.GetGameObject("Score Canvas");
		sparks = ResourceLoader.GetGameObject("Sparks");
		playerPrefab = ResourceLoader.GetGameObject("Characters/Player");
		dust = ResourceLoader.GetGameObject("Dust");

		audioManager = FindObjectOfType<AudioManager>();

		if (audioManager == null) 
		{
			GameObject audioManagerObj = ResourceLoader.GetGameObject("AudioManager");
			Instantiate(audioManagerObj, transform.position, Quaternion.identity);
		}

		levelManager = FindObjectOfType<LevelManager>();
		levelSelector = FindObjectOfType<LevelSelector>();
		// The level index is the active scene's build index.
		levelIndex = scenesManager.GetSceneIndex();

		if (levelManager != null) 
		{
			GameObject player = levelManager.SpawnPlayer(playerPrefab);
			playerController = player.GetComponent<PlayerController>();
			// PlayerInteraction is read from the spawned player's first child, so that child must
			// carry it.
			playerInteraction = player.transform.GetChild(0).GetComponent<PlayerInteraction>();
			playerAttack = player.GetComponent<PlayerAttack>();
		}

		// If a scene has both managers, this branch runs last and its player's components replace
		// the cached ones.
		if (levelSelector != null) 
		{
			// GetInt returns 0 when the key has never been written; SetSpawnPoint writes this key.
			GameObject player = levelSelector.SpawnPlayer(PlayerPrefs.GetInt("Last spawnpoint"), playerPrefab);
			playerController = player.GetComponent<PlayerController>();
			playerInteraction = player.transform.GetChild(0).GetComponent<PlayerInteraction>();
			playerAttack = player.GetComponent<PlayerAttack>();
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.P))
		{
			// This also clears the saved spawnpoint and any other stored progress.
			PlayerPrefs.DeleteAll();
			Debug.Log("Delete All PlayerPrefs");
		}

		// Each press of Escape flips the lock state once, however long the key is held.
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			if (!isCursorLocked) 
			{
				Cursor.lockState = CursorLockMode.Locked;
				Cursor.visible = false;
				isCursorLocked = true;
			} 
			else 
			{
				Cursor.lockState = CursorLockMode.None;
				Cursor.visible = true;
				isCursorLocked = false;
			}
		}
	}

	public void LevelCompleted()
	{
		levelManager.LevelCompleted();
		uiManager.LevelEnd();
	}

	public void ShowIntetactBtn(bool isShow)
	{
		interactButtton.SetActive(isShow);
	}

	public void Pause()
	{
		// A timeScale of 0 freezes time-scaled updates; UnPause, Restart and Menu set it back to 1
		// so that a scene loaded from pause does not start frozen.
		Time.timeScale = 0;

		if (SoundManager.Instance) {
			SoundManager.Instance.PasueAllAudio ();
		}

		if (AudioManager.Instance) {
			AudioManager.Instance.Pause ();
		}
	}

	public void UnPause()
	{
		Time.timeScale = 1;

		if (SoundManager.Instance) {
			SoundManager.Instance.ResumePauseAudio ();
		}

		if (AudioManager.Instance) {
			AudioManager.Instance.UnPause ();
		}
	}

	public void Restart()
	{
		Time.timeScale = 1;

		if (ScenesController.Instance) 
		{
			ScenesController.Instance.RestartLevel();
		}
		else
		{
			Debug.LogError("Scenes Controller is missing...");
		}
	}
	public void Menu()
	{
		Time.timeScale = 1;

		if (ScenesController.Instance) 
		{
			ScenesController.Instance.LoadMenu();
		}
		else
		{
			Debug.LogError("Scenes Controller is missing...");
		}
	}

	public void SetSpawnPoint(SpawnpointType spawnpoint)
	{
		PlayerPrefs.SetInt("Last spawnpoint", (int)spawnpoint);
	}

	public void TurnOnRage()
	{
		// EntityDamageController.SetKinematic reads this flag to push ragdolls while rage is on.
		rageModeOn = true;
		playerController.RageOn();

		if (AudioManager.Instance)
			AudioManager.Instance.PlayMusic("Rage");
	}
	public void TurnOffRage()
	{
		rageModeOn = false;
		playerController.RageOff();

		if (AudioManager.Instance)
			AudioManager.Instance.PlayMusic("Level");
	}
}
