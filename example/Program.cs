// The host's part: boots GameManager, runs frames and turns typed lines into a user's input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;

/// <summary>
/// Drives the game from text: every line read from standard input is one command, and most commands
/// are followed by exactly one engine frame.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // The flag is read before Boot, so scripts that check Application.isEditor see the same
        // value from the first frame on.
        Application.isEditor = args.Contains("--editor");
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Starts the app afresh: the boot scene with GameManager, then its first frame.</summary>
    public static void Boot()
    {
        // Scenes.Register must run before LoadScene, because loading "Boot" goes through the
        // builder that Register hands to SceneManager under that name.
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Boot");
        Engine.Frame();
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so a hidden panel is reported as missing, and
    /// each caller has to handle the null it gets back.
    /// </summary>
    static GameObject Named(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g == null) Console.WriteLine("> nothing active named " + name);
        return g;
    }

    /// <summary>Runs one typed command, then a frame.</summary>
    public static void Run(string line)
    {
        // The split keeps at most two parts, so everything after the command word stays one
        // argument: "set Name Ann Lee" gives "set" and "Name Ann Lee". A blank line leaves no
        // parts and returns without running a frame.
        string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        string arg = w.Length > 1 ? w[1] : "";
        try
        {
            switch (w[0])
            {
                case "click": Click(arg); break;
                case "set": Set(arg); break;
                case "tap":
                    GameObject target = Named(arg);
                    // The object's world position is turned into screen coordinates by
                    // Camera.main, which is the camera tagged MainCamera in Scenes, so the touch
                    // lands where the object is drawn.
                    if (target != null) Input.AddTouch(Camera.main.WorldToScreenPoint(target.transform.position));
                    break;
                case "touch": Input.AddTouch(new Vector2(1, 1)); break;
                // The key name is parsed ignoring case, so "space" gives KeyCode.Space. An unknown
                // name throws, and the catch below prints the error.
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); break;
                // The ?. stops only when no object is found; an object without the handler makes
                // GetComponent return null, and the call then throws into the catch below.
                case "found": Named(arg)?.GetComponent<Vuforia.DefaultTrackableEventHandler>().OnTrackingFound(); break;
                case "lost": Named(arg)?.GetComponent<Vuforia.DefaultTrackableEventHandler>().OnTrackingLost(); break;
                // The seconds are parsed with the invariant culture, so "0.5" parses the same in
                // every locale. The return skips the trailing frame.
                case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); return;
                case "load": SceneManager.LoadScene(arg, LoadSceneMode.Additive); break;
                // "state" and unknown commands return before Engine.Frame, so looking around never
                // advances the game.
                case "state": Console.WriteLine(State()); return;
                default: Console.WriteLine("> commands: click, set, tap, touch, key, found, lost, wait, state, load"); return;
            }
        }
        catch (Exception e)
        {
            // Buttons built by Scenes.Btn call their methods through reflection, which wraps the
            // thrown exception, so the inner message is the one worth printing.
            Console.WriteLine("> " + (e.InnerException ?? e).Message);
        }
        // This frame also runs after a command that failed, so the failure still costs one frame.
        Engine.Frame();
    }

    static void Click(string name)
    {
        // A name matches a whole button name, or, when it has no space, the first word of one. Btn
        // names buttons "Method arg", so "RecipeButtonClicked" picks whichever of
        // "RecipeButtonClicked 0" and "RecipeButtonClicked 1" is found first, while
        // "RecipeButtonClicked 1" picks exactly one.
        Button button = UnityEngine.Object.FindObjectsOfType<Button>()
            .FirstOrDefault(b => b.name == name || (!name.Contains(' ') && b.name.Split(' ')[0] == name));
        if (button == null) Console.WriteLine("> no active button " + name);
        else if (!button.interactable) Console.WriteLine("> button " + name + " is not interactable");
        else button.onClick.Invoke();
    }

    static void Set(string arg)
    {
        string[] w = arg.Split(' ', 2);
        GameObject g = Named(w[0]);
        if (g == null) return;
        string value = w.Length > 1 ? w[1] : "";
        // Components are tried in this order. An input field takes the rest of the line with its
        // spaces, a toggle is on only for exactly "on", a dropdown takes an option index, and a
        // slider takes an invariant-culture float. An object with none of these is left untouched.
        if (g.GetComponent<InputField>() is InputField field) field.text = value;
        else if (g.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = value == "on";
        else if (g.GetComponent<Dropdown>() is Dropdown dropdown) dropdown.value = int.Parse(value);
        else if (g.GetComponent<Slider>() is Slider slider) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
    }

    /// <summary>The GameManager state, the active panels and what the test scene shows.</summary>
    public static string State()
    {
        string s = "State: " + GameManager.Instance.GetState() + " (last event " + GameManager.Instance.GetLastEvent() + ")";
        // Generic panels report through GetName, location panels through their object name, and
        // InfoPanel counts only while active. With no panels found, the line ends right after the
        // colon.
        string[] panels = UnityEngine.Object.FindObjectsOfType<GenericPanel>().Select(p => p.GetName())
            .Concat(UnityEngine.Object.FindObjectsOfType<LocationSelectPanel>().Select(p => p.name))
            .Concat(new[] { GameObject.Find("InfoPanel") }.Where(g => g != null).Select(g => g.name)).ToArray();
        s += "\nActive panels: " + string.Join(", ", panels);
        GameObject probe = GameObject.Find("GeneralReflectionProbe");
        s += "\nReflection probe: " + (probe != null ? "on" : "off");
        // Only the FB test scene builds this script, so the debug text shows up only after that
        // scene has been loaded.
        FBTestingScript fb = UnityEngine.Object.FindObjectOfType<FBTestingScript>();
        if (fb != null) s += "\nFB debug text:\n" + fb.debugText.text;
        return s;
    }
}
