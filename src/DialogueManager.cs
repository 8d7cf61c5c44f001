using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Main engine doing the dialogue2d work. (Theory that controls message box and dialogue).
/// </summary>
public class DialogueManager : MonoBehaviour
{
    /// <summary>
    /// Reference to speaker UI sprite.
    /// </summary>
    public GameObject speakerAvatarUi;
    /// <summary>
    /// Reference to line UI text.
    /// </summary>
    public GameObject lineUi;
    /// <summary>
    /// Reference to background box.
    /// </summary>
    public GameObject background;
    /// <summary>
    /// Reference to button asking for the next message.
    /// </summary>
    public Button nextLine;
    /// <summary>
    /// The first dialogue to ever show.
    /// </summary>
    public Dialogue startDialogue;

    /// <summary>
    /// Reference to speaker line.
    /// </summary>
    private Image speakerAvatar;
    /// <summary>
    /// Reference to line component.
    /// </summary>
    private TextMeshProUGUI lineText;
    /// <summary>
    /// The integer reference of current played line.
    /// </summary>
    private int currentLine;
    /// <summary>
    /// Current dialogue being played.
    /// </summary>
    private Dialogue currentDialogue;
    /// <summary>
    /// To trigger event or not.
    /// </summary>
    private bool throwEvent = true;

    /// <summary>
    /// Initialize components and start.
    /// </summary>
    private void Start()
    {
        // Both UI references must carry these components; a missing one leaves the field null and
        // the first ShowDialogue below fails.
        speakerAvatar = speakerAvatarUi.GetComponent<Image>();
        lineText = lineUi.GetComponent<TextMeshProUGUI>();

        nextLine.onClick.AddListener(() => ShowDialogueNextLine());

        // We don't want an event for the first dialogue call.
        throwEvent = false;
        // The flag is cleared only for this dialogue; ShowDialogue sets it for any other, so later
        // dialogues raise the event.
        ShowDialogue(startDialogue);
    }
    
    /// <summary>
    /// Show first line of a dialogue.
    /// </summary>
    /// <param name="dialogue">Dialogue containing lines.</param>
    public void ShowDialogue(Dialogue dialogue)
    {
        // Set Data
        currentLine = 0;
        // Only the start dialogue closes without an event, also when an objet's dialogue replaces it.
        throwEvent = dialogue != startDialogue;
        // A dialogue needs at least one line, since line 0 is read without a length check.
        currentDialogue = dialogue;

        // Show UI
        background.SetActive(true);

        // Change speaking sprite
        speakerAvatar.sprite = currentDialogue.lines[currentLine].person.Avatar;

        // Change Text
        lineText.text = currentDialogue.lines[currentLine].line;

        // Increment
        currentLine++;
    }

    /// <summary>
    /// Show next line, close UI if not to many lines.
    /// </summary>
    private void ShowDialogueNextLine()
    {
        // currentLine already points past the shown line, so with 3 lines the button shows indexes
        // 1 and 2, and the third press closes the box.
        if (currentLine < currentDialogue.lines.Length)
        {
            // Change speaking sprite
            speakerAvatar.sprite = currentDialogue.lines[currentLine].person.Avatar;

            // Change text
            lineText.text = currentDialogue.lines[currentLine].line;

            // Increment
            currentLine++;

        }
        else
        {
            // Hide UI
            background.SetActive(false);

            // Critical otherwise repetitive dialogues cannot be handled.
            if (throwEvent)
            {
                // Invoking a static delegate with no subscribers throws, so some listener such as
                // ObjetManager must be registered in this scene.
                EventSystem.OnDialogueEnd();
            }

            // Every close after the start dialogue raises the event, and each raised event
            // advances ObjetManager by one objet.
            throwEvent = true;
        }
        
    }
}
