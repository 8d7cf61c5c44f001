using UnityEngine;

/// <summary>
/// Entity managers all objets, by setting their state and managing clicks.
/// </summary>
public class ObjetManager : MonoBehaviour
{
    /// <summary>
    /// Container for all the selectable objets.
    /// </summary>
    public SelectableObjet[] selectableObjets;
    /// <summary>
    /// Reference to the actual dialog.
    /// </summary>
    public DialogueManager dialogueManager;
    /// <summary>
    /// The current objet.
    /// </summary>
    private int currentObjet;

    /// <summary>
    /// Disable everything after the first one, and subscribe to an event.
    /// </summary>
    private void Start()
    {
        // Starts at 1 so only the first objet stays clickable; an empty array leaves nothing
        // enabled.
        for (int i = 1; i < selectableObjets.Length; i++)
        {
            // A disabled component still receives OnMouseDown, which is why SelectableObjet checks
            // enabled itself.
            selectableObjets[i].enabled = false;
        }

        // Crucial, we actually subscribe to an static Event declared in our data structure
        EventSystem.OnDialogueEnd += EnableNext;
    }

    /// <summary>
    /// Unsubscribe to the event (Protects memory leaks)
    /// </summary>
    private void OnDestroy()
    {
        // Unsubscribe, (Very critical)
        EventSystem.OnDialogueEnd -= EnableNext;
    }

    /// <summary>
    /// Callback of the dialogue end, will disable current objet, and increment.
    /// </summary>
    public void EnableNext()
    {
        // Disable selectable
        selectableObjets[currentObjet].ResetScale();
        // Runs before the index moves, so the finished objet is shrunk back and disabled while the
        // next one is enabled.
        selectableObjets[currentObjet].enabled = false;

        // If not last objet
        if (currentObjet < selectableObjets.Length - 1)
        {
            // Go to next objet
            currentObjet++;

            // Enable it
            selectableObjets[currentObjet].enabled = true;
        }
        else
        {
            // Crucial, we actually launch an event, so we know we can switch to the next scene.
            EventSystem.OnGameEnd();
        }

    }

    /// <summary>
    /// Show the dialogue of a selectable objet.
    /// </summary>
    public void ShowDialogue()
    {
        // Always uses the current index, not the clicked object, which is correct because only the
        // current objet is enabled.
        dialogueManager.ShowDialogue(selectableObjets[currentObjet].dialogue);
    }
}
