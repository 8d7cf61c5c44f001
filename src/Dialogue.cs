using UnityEngine;

/// <summary>
/// Main container for dialogue lines.
/// </summary>
[CreateAssetMenu(fileName = "Dialogue", menuName = "Data/Dialogue", order = 1)]
public class Dialogue : ScriptableObject
{
    /// <summary>
    /// All lines of conversation.
    /// </summary>
    public DialogueLine[] lines;
}
