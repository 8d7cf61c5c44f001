using UnityEngine;

/// <summary>
/// Connecting data structure which holds a speaker and name.
/// (Useless so far, only one speaker).
/// </summary>
[CreateAssetMenu(fileName = "DialogueLine", menuName = "Data/DialogueLine", order = 1)]
public class DialogueLine : ScriptableObject
{
    /// <summary>
    /// The speaker.
    /// </summary>
    public Person person;

    /// <summary>
    /// Text of the line.
    /// </summary>
    public string line;
}
