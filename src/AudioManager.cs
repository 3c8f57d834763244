using UnityEngine;

/// <summary>
/// Persistent singleton that builds one AudioSource per configured sound and music entry under
/// Sounds and Music child objects.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    [SerializeField] Sound[] sounds;
    [SerializeField] Music[] music;

    Music currentMusic;

    GameObject soundsHolder;
    GameObject musicHolder;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            // The copy still goes on to build its holders below, since Destroy takes effect later.
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        // создаем объект Sounds, в котором храним все AudioSource для звуков
        soundsHolder = new GameObject("Sounds");
        soundsHolder.transform.SetParent(transform);

        // Создаем объект Music для хранения компонентов AudioSource музыки
        musicHolder = new GameObject("Music");
        musicHolder.transform.SetParent(transform);

        for (int i = 0; i < sounds.Length; i++)
        {
            GameObject newSound = new GameObject(sounds[i].name);
            newSound.transform.SetParent(soundsHolder.transform);
            sounds[i].SetSource(newSound.AddComponent<AudioSource>());
        }
        for (int i = 0; i < music.Length; i++)
        {
            GameObject newMusic = new GameObject(music[i].name);
            newMusic.transform.SetParent(musicHolder.transform);
            music[i].SetSource(newMusic.AddComponent<AudioSource>());
        }
    }

    /// <summary>
    /// Looks up by name in order, so with duplicate names only the first entry plays; an unknown
    /// name is only logged.
    /// </summary>
    public void PlaySound(string name)
    {
        for (int i = 0; i < sounds.Length; i++)
        {
            if (sounds[i].name == name)
            {
                sounds[i].Play();
                return;
            }
        }

        // если не нашли
        Debug.Log("Неправильное имя звук " + name);
    }

    /// <summary>
    /// Only one music track plays at a time; the previous one is stopped before the new one starts.
    /// </summary>
    public void PlayMusic(string name)
    {
        for (int i = 0; i < music.Length; i++)
        {
            if (music[i].name == name)
            {
                // если уже играет музыка 
                if (currentMusic != null)
                {
                    currentMusic.Stop();
                }

                currentMusic = music[i];
                currentMusic.Play();
                return;
            }
        }

        // если не нашли
        Debug.Log("Неправильное имя музыки " + name);
    }

    /// <summary>
    /// Throws if no music has been started yet, since currentMusic is still null.
    /// </summary>
    public void StopMusic()
    {
        currentMusic.Stop();
    }

    /// <summary>
    /// Pauses only sounds that are playing, so UnPause later resumes just those via HasPaused.
    /// The music is left out when none has been started yet.
    /// </summary>
    public void Pause()
    {
        if (currentMusic != null)
            currentMusic.Pause();

        for (int i = 0; i < sounds.Length; i++)
        {
            // если проигрывается => ставим на паузу
            if (sounds[i].Source.isPlaying)
                sounds[i].Pause();
        }
    }

    public void UnPause()
    {
        if (currentMusic != null)
            currentMusic.UnPause();

        for (int i = 0; i < sounds.Length; i++)
        {
            //если была на паузе => снимаем с паузы
            if (sounds[i].HasPaused)
                sounds[i].UnPause();
        }
    }
}
