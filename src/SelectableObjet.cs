using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

/// <summary>
/// Data structure for any selectable objets.
/// </summary>
public class SelectableObjet : MonoBehaviour
{
    /// <summary>
    /// Dialogue thats played on selection.
    /// </summary>
    public Dialogue dialogue;

    /// <summary>
    /// The objet animation is shown if chosen.
    /// </summary>
    private bool isClicked;

    /// <summary>
    /// Reference to the manager.
    /// </summary>
    private ObjetManager objetManager;

    /// <summary>
    /// Scale added on click.
    /// </summary>
    public float scaleSize = 0.2f;

    /// <summary>
    /// Get reference to the objetManager.
    /// </summary>
    private void Start()
    {
        // Picks an arbitrary ObjetManager if the scene holds more than one.
        objetManager = FindObjectOfType<ObjetManager>();
    }

    private void Update()
    {
    }

    /// <summary>
    /// Unity event on mouse click.
    /// </summary>
    private void OnMouseDown()
    {
        // Unity still sends mouse events to disabled scripts, so the guard keeps locked objets
        // inert.
        if (!this.enabled)
        {
            return;
        }

        // isClicked is never cleared, so each objet shows its dialogue only once.
        if (!isClicked)
        {
            // Call event
            EventSystem.OnGameClick();

            // Small animation on click
            Debug.Log("Clicked " + gameObject.name);
            gameObject.transform.localScale += new Vector3(scaleSize, scaleSize, 0);
            isClicked = true;

            // Process Dialog
            objetManager.ShowDialogue();
        }
    }

    /// <summary>
    /// Reset scale if it's not the actually selected objet.
    /// </summary>
    public void ResetScale()
    {
        // Shrinks by scaleSize in x and y, e.g. 1.2 back to 1, so it must follow exactly one click
        // growth.
        gameObject.transform.localScale += new Vector3(-scaleSize, -scaleSize, 0);
    }
}
