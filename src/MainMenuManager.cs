using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Menu Manager that handles start and exit of the application.
/// </summary>
public class MainMenuManager : MonoBehaviour
{
    /// <summary>
    /// Start Button
    /// </summary>
    public Button startButton;
    /// <summary>
    /// Exit button
    /// </summary>
    public Button exitButton;

    /// <summary>
    /// Name of the scene to play.
    /// </summary>
    public string startSceneName;
    /// <summary>
    /// Both handlers invoke static delegates without null checks, so SoundManager must have
    /// subscribed before any press.
    /// </summary>
    void Start()
    {
        // Start game
        startButton.onClick.AddListener(() => OnStart());
        // Exit game
        exitButton.onClick.AddListener(() => OnExit());
    }

    /// <summary>
    /// Start the game, loading the scene.
    /// </summary>
    private void OnStart()
    {
        // Raised before the scene load, while the persistent SoundManager is subscribed, so the
        // click and music switch happen first.
        EventSystem.OnGameClick();
        EventSystem.OnGameStart();
        // The scene name comes from the inspector and must be in the build settings.
        SceneManager.LoadScene(startSceneName);

    }

    /// <summary>
    /// Quit the application
    /// </summary>
    private void OnExit()
    {
        // Application.Quit has no effect in the editor.
        EventSystem.OnGameClick();
        Application.Quit();
    }
}
