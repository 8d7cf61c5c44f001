using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Object;

/// <summary>
/// One test for each job, played from launch with the start's own scenes and commands.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Objets' scale before a click.
    /// </summary>
    static readonly Vector3 One = new Vector3(1, 1, 1);

    /// <summary>
    /// The persistent sound manager.
    /// </summary>
    static SoundManager Sound => FindObjectOfType<SoundManager>();
    /// <summary>
    /// Its music source.
    /// </summary>
    static AudioSource Music => Sound.gameObject.GetComponent<AudioSource>();
    /// <summary>
    /// The game scene's dialogue manager.
    /// </summary>
    static DialogueManager Dialogue => FindObjectOfType<DialogueManager>();
    /// <summary>
    /// The game scene's objets, in order.
    /// </summary>
    static SelectableObjet[] Objets => FindObjectOfType<ObjetManager>().selectableObjets;

    /// <summary>
    /// Launches, then plays the commands.
    /// </summary>
    static void Launch(params string[] commands)
    {
        Host.Launch();
        Play(commands);
    }

    /// <summary>
    /// Forgets the sounds played so far, then plays the commands.
    /// </summary>
    static void Play(params string[] commands)
    {
        AudioSource.played.Clear();
        foreach (string command in commands)
        {
            Host.Play(command);
        }
    }

    /// <summary>
    /// Whether the click played since the last Play.
    /// </summary>
    static bool Clicked()
    {
        return AudioSource.played.Contains(Sound.gameClick);
    }

    /// <summary>
    /// The line and the avatar the dialogue box shows, or nulls when it is hidden.
    /// </summary>
    static (string, Sprite) Shown()
    {
        return Dialogue.background.activeSelf
            ? (Dialogue.lineUi.GetComponent<TextMeshProUGUI>().text, Dialogue.speakerAvatarUi.GetComponent<Image>().sprite)
            : (null, null);
    }

    /// <summary>
    /// The line's text and its speaker's avatar.
    /// </summary>
    static (string, Sprite) Of(DialogueLine line)
    {
        return (line.line, line.person.Avatar);
    }

    /// <summary>
    /// The menu music plays from launch; Start clicks, switches the music and loads the game.
    /// </summary>
    [Fact]
    public void StartSwitchesToTheGameMusicAndLoadsTheGame()
    {
        Launch();
        Assert.Equal((Sound.menuMusic, 0.15f, true), (Music.clip, Music.volume, Music.isPlaying));
        Play("click Start");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal((Sound.gameMusic, 0.05f, true), (Music.clip, Music.volume, Music.isPlaying));
        Assert.True(Clicked());
    }

    /// <summary>
    /// The main menu's Exit clicks and quits.
    /// </summary>
    [Fact]
    public void MainMenuExitClicksAndQuits()
    {
        Launch("click Exit");
        Assert.True(Clicked());
        Assert.True(Application.hasQuit);
    }

    /// <summary>
    /// Next shows each line of the start dialogue, then hides the box and moves no objet on.
    /// </summary>
    [Fact]
    public void StartDialogueShowsEachLineThenClosesWithoutMovingOn()
    {
        Launch("click Start");
        DialogueLine[] lines = Dialogue.startDialogue.lines;
        Assert.Equal(Of(lines[0]), Shown());
        Play("click Next");
        Assert.Equal(Of(lines[1]), Shown());
        Play("click Next");
        Assert.Equal((null, null), Shown());
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(Objets, o => o.enabled));
    }

    /// <summary>
    /// A locked objet, or a second click, does nothing; the current one clicks, grows and talks.
    /// </summary>
    [Fact]
    public void OnlyTheCurrentObjetAnswersItsFirstClick()
    {
        Launch("click Start", "click Next", "click Next");
        SelectableObjet current = Objets[0];
        Play("mouse " + Objets[1].gameObject.name);
        Assert.False(Clicked());
        Assert.Equal((null, null), Shown());
        Assert.Equal(One, Objets[1].gameObject.transform.localScale);

        Play("mouse " + current.gameObject.name);
        Assert.True(Clicked());
        Assert.Equal(new Vector3(1.2f, 1.2f, 1), current.gameObject.transform.localScale);
        Assert.Equal(Of(current.dialogue.lines[0]), Shown());

        Play("mouse " + current.gameObject.name);
        Assert.False(Clicked());
        Assert.Equal(new Vector3(1.2f, 1.2f, 1), current.gameObject.transform.localScale);
    }

    /// <summary>
    /// Closing an objet's dialogue shrinks and locks it and unlocks the next one, also when
    /// the objet was clicked while the start dialogue showed.
    /// </summary>
    [Theory]
    [InlineData("click Next", "click Next", "mouse Clock", "click Next")]
    [InlineData("mouse Clock", "click Next")]
    public void ClosingAnObjetsDialogueShrinksAndLocksItAndUnlocksTheNext(params string[] commands)
    {
        Launch("click Start");
        Play(commands);
        Assert.Equal(One, Objets[0].gameObject.transform.localScale);
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(Objets, o => o.enabled));
    }

    /// <summary>
    /// The last dialogue stops the music and loads "Ending"; "MainMenu" is back 20 s later.
    /// </summary>
    [Fact]
    public void ClosingTheLastDialogueEndsTheGameAndTheMenuIsBackAfter20Seconds()
    {
        Launch("click Start", "click Next", "click Next");
        foreach (SelectableObjet objet in Objets)
        {
            // The press after the last line closes the box.
            Play("mouse " + objet.gameObject.name);
            foreach (DialogueLine line in objet.dialogue.lines)
            {
                Play("click Next");
            }
        }
        Assert.Equal("Ending", SceneManager.GetActiveScene().name);
        Assert.False(Music.isPlaying);
        Play("wait 19.9");
        Assert.Equal("Ending", SceneManager.GetActiveScene().name);
        Play("wait 0.1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Escape shows the pause menu, and Escape again hides it.
    /// </summary>
    [Fact]
    public void EscapeShowsAndHidesThePauseMenu()
    {
        Launch("click Start");
        GameObject menu = FindObjectOfType<InputManager>().menu;
        Play("key Escape");
        Assert.True(menu.activeSelf);
        Play("key Escape");
        Assert.False(menu.activeSelf);
    }

    /// <summary>
    /// The pause menu's exit button clicks and quits.
    /// </summary>
    [Fact]
    public void PauseMenuExitClicksAndQuits()
    {
        Launch("click Start", "key Escape");
        Play("click " + FindObjectOfType<GameMenuManager>().gameObject.name);
        Assert.True(Clicked());
        Assert.True(Application.hasQuit);
    }
}
