using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Manager to handle Audio sources (hardcoded for now).
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Music that plays on menu.
    /// </summary>
    public AudioClip menuMusic;
    /// <summary>
    /// Music that plays on game.
    /// </summary>
    public AudioClip gameMusic;
    /// <summary>
    /// click sound.
    /// </summary>
    public AudioClip gameClick;
    /// <summary>
    /// For the click audio sound we need an additional audiosource.
    /// </summary>
    public AudioSource clickSource;

    /// <summary>
    /// Already referenced source. It persists throughout scenes.
    /// </summary>
    private AudioSource _audioSource;

    /// <summary>
    /// The SoundManager that persists, null until the first one starts.
    /// </summary>
    private static SoundManager _instance;

    /// <summary>
    /// Only the first SoundManager persists and registers handlers; a copy in a reloaded scene stays
    /// idle and is unloaded with that scene.
    /// </summary>
    private void Start()
    {
        if (_instance != null)
        {
            return;
        }
        _instance = this;

        // Persists throughout scenes so all scenes can use its audiosource component.
        DontDestroyOnLoad(this.gameObject);
        // Guaranteed present by RequireComponent, unlike clickSource which must be assigned in the
        // inspector.
        _audioSource = gameObject.GetComponent<AudioSource>();

        // Setup Audiosource component before calling game methodes which all handle different audiosource.
        _audioSource.clip = menuMusic;
        // Menu volume 0.15 is three times the game volume of 0.05 set in OnGameStart.
        _audioSource.volume = 0.15f;
        // Only this music source is played here; clickSource plays only when a click event is
        // raised.
        _audioSource.Play();

        // Setup data.
        clickSource.clip = gameClick;

        // Register OnGameMethodes
        EventSystem.OnGameStart += OnGameStart;
        // These subscriptions are never removed, which fits an object that lives across all
        // scenes.
        EventSystem.OnGameClick += OnGameClick;
        // Stops the music in the same event that makes GameManager load the ending.
        EventSystem.OnGameEnd += OnGameEnd;
    }

    /// <summary>
    /// Callback of event, change audiosource and play new sound.
    /// </summary>
    private void OnGameStart()
    {
        // Stopping first lets the clip be swapped cleanly before playing game music.
        _audioSource.Stop();
        _audioSource.volume = 0.05f;
        _audioSource.clip = gameMusic;
        _audioSource.Play();
    }

    /// <summary>
    /// Callback of event, stops the music.
    /// </summary>
    private void OnGameEnd()
    {
        // Nothing restarts the menu music when the ending returns to the main menu.
        _audioSource.Stop();
    }

    /// <summary>
    /// Callback of event, change a specific audiosource component to play click sound through it.
    /// </summary>
    private void OnGameClick()
    {
        clickSource.Play();
    }
}
