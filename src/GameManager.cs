using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// In charge of what's genuinely needed like persistent GameObject throughout scenes and switch scene methodes.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The GameManager that persists, null until the first one starts.
    /// </summary>
    private static GameManager instance;

    /// <summary>
    /// Only the first GameManager persists and subscribes; a copy in a reloaded scene stays idle and
    /// is unloaded with that scene.
    /// </summary>
    void Start()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;

        // Persists throughout scenes.
        DontDestroyOnLoad(this.gameObject);
        // Needed in case we want to check for the gameEnd iteration
        EventSystem.OnGameEnd += OnGameEnd;
    }

    /// <summary>
    /// Callback of an event where we load a new scene after someone won of course.
    /// </summary>
    private void OnGameEnd()
    {
        // Below SceneLoad is independent from the coroutine
        SceneManager.LoadScene("Ending");

        // Return to the menu after a 20s delay.
        StartCoroutine("ReturnToMenu");
    }

    /// <summary>
    /// Coroutine to return to menu
    /// </summary>
    IEnumerator ReturnToMenu()
    {
        // The coroutine runs on this persistent object, so it survives the Ending scene load and
        // still fires.
        yield return new WaitForSeconds(20);
        SceneManager.LoadScene("MainMenu");
    }
}
