// The host's part, as the Unity player does it: starts the game on its first scene, runs frames of 0.02 s and takes
// the player's input as typed commands, one a line, each followed by one frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game from commands read from standard input.
/// </summary>
public static class Host
{
    /// <summary>The length of a frame in seconds.</summary>
    public const float FrameLength = 0.02f;

    /// <summary>Plays until the input ends or the game quits.</summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Application.quitCalled && (line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>Loads the first scene, MainMenu.</summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        PlayerLoop.Step(0f);
    }

    /// <summary>Carries out one command, then runs one frame; show writes the scene as that frame leaves it.</summary>
    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string[] arguments = words.Length > 1 ? words[1].Split(' ', 2) : new string[0];
        try
        {
            switch (words[0])
            {
                case "wait":
                    for (int frames = (int)Math.Round(Number(arguments[0]) / FrameLength); frames > 1; frames--)
                    {
                        PlayerLoop.Step(FrameLength);
                    }
                    break;
                case "key":
                    Input.ReleaseKey(Enum.Parse<KeyCode>(arguments[0]));
                    break;
                case "axis":
                    Input.SetAxis(arguments[0], Number(arguments[1]));
                    break;
                case "click":
                    Active(words[1])?.SendMessage("OnMouseDown");
                    break;
                case "button":
                    GameObject target = Active(words[1]);
                    Button button = target?.GetComponent<Button>();
                    if (button?.enabled == true)
                    {
                        button.onClick.Invoke();
                    }
                    else if (target != null)
                    {
                        Console.WriteLine(words[1] + " is not an enabled button");
                    }
                    break;
                case "select":
                    target = Active(arguments[0]);
                    Dropdown dropdown = target?.GetComponent<Dropdown>();
                    int index = dropdown?.options.FindIndex(option => option.text == arguments[1]) ?? -1;
                    if (dropdown?.enabled == true && index >= 0)
                    {
                        dropdown.value = index;
                    }
                    else if (target != null)
                    {
                        Console.WriteLine(arguments[0] + " has no enabled option " + arguments[1]);
                    }
                    break;
                case "screen":
                    Screen.SetResolution((int)Number(arguments[0]), (int)Number(arguments[1]));
                    break;
                case "show":
                    break;
                default:
                    Console.WriteLine("Unknown command: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("Can't read: " + line);
        }
        PlayerLoop.Step(FrameLength);
        if (words[0] == "show")
        {
            Console.WriteLine("Scene " + SceneManager.activeSceneName + ", timeScale " + Time.timeScale);
            foreach (GameObject root in SceneManager.objects.Where(o => o.transform.parent == null))
            {
                Show(root, "");
            }
        }
    }

    /// <summary>The current scene's first object of that name, active or not, or null.</summary>
    public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(o => o.name == name);

    private static GameObject Active(string name)
    {
        GameObject found = SceneManager.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        if (found == null)
        {
            Console.WriteLine("No active object " + name);
        }
        return found;
    }

    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    // Writes the object, if active, and its children, one a line, indented, with what the player sees of them.
    private static void Show(GameObject gameObject, string indent)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        string line = indent + gameObject.name;
        if (gameObject.GetComponent<Text>() is Text text)
        {
            line += ": " + text.text.Replace("\r\n", " / ");
        }
        if (gameObject.GetComponent<Dropdown>() is Dropdown dropdown)
        {
            line += " [" + string.Join(", ", dropdown.options.Select(option => option.text)) + "] value " + dropdown.value;
        }
        if (gameObject.GetComponent<Button>() is Button button)
        {
            line += button.enabled ? " (button)" : " (button disabled)";
        }
        if (gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D body)
        {
            line += " at " + body.position;
        }
        if (gameObject.GetComponent<Camera>() is Camera camera)
        {
            line += " rect " + camera.rect;
        }
        Console.WriteLine(line);
        foreach (Transform child in gameObject.transform)
        {
            Show(child.gameObject, indent + "  ");
        }
    }
}
