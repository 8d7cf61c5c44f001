using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Menu Manager that handles pause during game.
/// </summary>
public class GameMenuManager : MonoBehaviour
{
    /// <summary>
    /// Exit button
    /// </summary>
    public Button exitButton;
    /// <summary>
    /// This listener is the only action bound to the pause menu.
    /// </summary>
    private void Start()
    {
        // Exit game
        exitButton.onClick.AddListener(() => OnExit());
    }

    /// <summary>
    /// Quit the application
    /// </summary>
    private void OnExit()
    {
        // Throws if no SoundManager has subscribed, since the delegate would be null; this also
        // keeps the application from quitting.
        EventSystem.OnGameClick();
        Application.Quit();
    }
}
