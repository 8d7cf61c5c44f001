using UnityEngine;

/// <summary>
/// In charge of showing the menu, other stuff can be added.
/// </summary>
public class InputManager : MonoBehaviour
{
    /// <summary>
    /// Reference to the menu.
    /// </summary>
    public GameObject menu;

    /// <summary>
    /// If the menu is shown or not.
    /// </summary>
    bool isMenuActive;

    /// <summary>
    /// Per frame we check the box state.
    /// </summary>
    void Update()
    {
        // ESC for menu
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The flag and the menu object are toggled together; showing the menu from elsewhere
            // lets them disagree until the next Escape press.
            isMenuActive = !isMenuActive;
            menu.SetActive(isMenuActive);
        }
    }
}
