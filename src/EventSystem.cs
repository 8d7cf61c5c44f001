using UnityEngine;

/// <summary>
/// Data structure to holds events which belongs into sub managers.
/// </summary>
public class EventSystem
{
    /// Delegates
    //

    /// <summary>
    /// Event when dialogue ends. (Custom 'not relevant parameter')
    /// </summary>
    public delegate void DialogueEndEvent();

    /// <summary>
    /// Event when game starts.
    /// </summary>
    public delegate void GameStartEvent();
    
    /// <summary>
    /// Event when game ends.
    /// </summary>
    public delegate void GameEndEvent();

    /// <summary>
    /// Event when user input happens.
    /// </summary>
    public delegate void GameClickEvent();

    /// References
    //

    /// <summary>
    /// Global static variable holding the event. Can call subscribe/unsuscribe or callback this event.
    /// </summary>
    public static DialogueEndEvent OnDialogueEnd;

    /// <summary>
    /// Global static variable holding the event. Can call subscribe/unsuscribe or callback this event.
    /// </summary>
    public static GameStartEvent OnGameStart;
    
    /// <summary>
    /// Global static variable holding the event. Can call subscribe/unsuscribe or callback this event.
    /// </summary>
    public static GameEndEvent OnGameEnd;
    
    /// <summary>
    /// Global static variable holding the event. Can call subscribe/unsuscribe or callback this event.
    /// </summary>
    public static GameClickEvent OnGameClick;

}
