// The start: plays Unity's part. It lays out the scenes in code, as Unity's scene files would hold
// them, runs the frames, passes on the player's typed commands and shows the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Scenes, frames, the player's input and the screen, for the game in src/.
/// </summary>
public static class Host
{
    /// <summary>
    /// Frames in one second of game time.
    /// </summary>
    const int FramesPerSecond = 50;

    /// <summary>
    /// Launches the game, then plays one command a line until the input ends or the game quits.
    /// </summary>
    public static void Main()
    {
        Launch();
        Show();
        string command;
        while (!Application.hasQuit && (command = Console.ReadLine()) != null)
        {
            Play(command);
            Show();
        }
    }

    /// <summary>
    /// Builds the objects that live from launch on, puts the scenes in the build and loads "MainMenu".
    /// </summary>
    public static void Launch()
    {
        // A new run of the program: no object, scene, event handler or manager of an earlier one.
        Engine.Reset();
        foreach (FieldInfo field in typeof(EventSystem).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
        {
            field.SetValue(null, null);
        }
        SceneManager.AddScene("MainMenu", MainMenu);
        SceneManager.AddScene("Game", GameScene);
        SceneManager.AddScene("Ending", () => new GameObject("The game is over"));

        // Music source from RequireComponent, then the click source.
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.clickSource = sound.gameObject.AddComponent<AudioSource>();
        sound.menuMusic = new AudioClip { name = "menu music" };
        sound.gameMusic = new AudioClip { name = "game music" };
        sound.gameClick = new AudioClip { name = "click" };
        new GameObject("GameManager").AddComponent<GameManager>();
        SceneManager.LoadScene("MainMenu");
        Frames(1);
    }

    /// <summary>
    /// The main menu: Start and Exit.
    /// </summary>
    static void MainMenu()
    {
        MainMenuManager menu = new GameObject("MainMenu").AddComponent<MainMenuManager>();
        menu.startButton = new GameObject("Start").AddComponent<Button>();
        menu.exitButton = new GameObject("Exit").AddComponent<Button>();
        menu.startSceneName = "Game";
    }

    /// <summary>
    /// The game: the dialogue box, three objets and the pause menu.
    /// </summary>
    static void GameScene()
    {
        Person guide = new Person { name = "guide", avatar = new Sprite { name = "guide" } };
        Person you = new Person { name = "you", avatar = new Sprite { name = "you" } };

        DialogueManager dialogue = new GameObject("Dialogue").AddComponent<DialogueManager>();
        dialogue.speakerAvatarUi = new GameObject("Avatar").AddComponent<Image>().gameObject;
        dialogue.lineUi = new GameObject("Line").AddComponent<TextMeshProUGUI>().gameObject;
        // The box holds the Next button, so it can be pressed only while the box shows.
        dialogue.background = new GameObject("Next");
        dialogue.nextLine = dialogue.background.AddComponent<Button>();
        dialogue.startDialogue = Talk((guide, "Welcome. Look around the room."), (you, "Where do I begin?"));

        ObjetManager objets = new GameObject("Objets").AddComponent<ObjetManager>();
        objets.dialogueManager = dialogue;
        objets.selectableObjets = new[]
        {
            Objet("Clock", Talk((you, "It stopped at midnight."))),
            Objet("Letter", Talk((you, "A letter, never opened."), (guide, "Read it later."), (you, "I will."))),
            Objet("Lamp", Talk((you, "The lamp is still warm."))),
        };

        // The pause menu, hidden at first, holds its own exit button.
        InputManager input = new GameObject("Input").AddComponent<InputManager>();
        input.menu = new GameObject("Quit");
        input.menu.AddComponent<GameMenuManager>().exitButton = input.menu.AddComponent<Button>();
        input.menu.SetActive(false);
    }

    /// <summary>
    /// A dialogue asset of the given speakers and lines.
    /// </summary>
    static Dialogue Talk(params (Person person, string line)[] lines)
    {
        return new Dialogue { lines = lines.Select(l => new DialogueLine { person = l.person, line = l.line }).ToArray() };
    }

    /// <summary>
    /// A selectable objet with its dialogue.
    /// </summary>
    static SelectableObjet Objet(string name, Dialogue dialogue)
    {
        SelectableObjet objet = new GameObject(name).AddComponent<SelectableObjet>();
        objet.dialogue = dialogue;
        return objet;
    }

    /// <summary>
    /// Plays one command: click NAME, mouse NAME, key KEY or wait SECONDS.
    /// </summary>
    public static void Play(string command)
    {
        string[] words = command.Split(' ', 2);
        string name = words.Length > 1 ? words[1] : "";
        GameObject target = GameObject.Find(name);
        switch (words[0])
        {
            case "click" when target?.GetComponent<Button>() != null:
                target.GetComponent<Button>().onClick.Invoke();
                Frames(1);
                break;
            case "mouse" when target != null:
                target.SendMessage("OnMouseDown");
                Frames(1);
                break;
            case "key" when Enum.TryParse(name, out KeyCode key) && Enum.IsDefined(key):
                Input.Press(key);
                Frames(1);
                break;
            case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds > 0:
                Frames((int)Math.Ceiling(seconds * FramesPerSecond));
                break;
            default:
                Console.WriteLine("unknown command or name: " + command);
                break;
        }
    }

    /// <summary>
    /// Runs frames, and one more where the last left a Start due, so that a new scene or a menu
    /// just shown has started.
    /// </summary>
    static void Frames(int count)
    {
        bool due = false;
        for (int i = 0; i < count; i++)
        {
            due = Engine.Frame(1f / FramesPerSecond);
        }
        if (due)
        {
            Engine.Frame(1f / FramesPerSecond);
        }
    }

    /// <summary>
    /// Prints the screen: scene, dialogue box, objets, pause menu, music, sounds played and quit.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("== scene " + SceneManager.GetActiveScene().name);
        DialogueManager dialogue = Object.FindObjectOfType<DialogueManager>();
        if (dialogue != null && dialogue.background.activeSelf)
        {
            Console.WriteLine("[" + dialogue.speakerAvatarUi.GetComponent<Image>().sprite.name + "] " + dialogue.lineUi.GetComponent<TextMeshProUGUI>().text);
        }
        foreach (SelectableObjet objet in Object.FindObjectOfType<ObjetManager>()?.selectableObjets ?? new SelectableObjet[0])
        {
            Console.WriteLine(objet.gameObject.name + (objet.enabled ? " enabled " : " locked ") + objet.gameObject.transform.localScale);
        }
        if (Object.FindObjectOfType<InputManager>()?.menu.activeSelf == true)
        {
            Console.WriteLine("pause menu: Quit");
        }
        AudioSource music = Object.FindObjectOfType<SoundManager>().gameObject.GetComponent<AudioSource>();
        Console.WriteLine(music.isPlaying ? FormattableString.Invariant($"music: {music.clip.name} at {music.volume}") : "music: stopped");
        foreach (AudioClip clip in AudioSource.played)
        {
            Console.WriteLine("sound: " + clip.name);
        }
        AudioSource.played.Clear();
        if (Application.hasQuit)
        {
            Console.WriteLine("quit");
        }
    }
}
