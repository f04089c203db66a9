// Plays Unity's part for the two screens: stores what earlier play left in PlayerPrefs, builds the
// scene's objects, fills the script's inspector fields, calls Awake and Start, presses a button.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Maps the button names accepted on the command line to the public click methods of
    /// LevelCompleteScript. Main accepts only these keys after LevelComplete, and Press finds each
    /// method by reflection.
    /// </summary>
    static readonly Dictionary<string, string> Buttons = new()
    {
        ["Home"] = "homeButton_OnClickListener",
        ["Refresh"] = "RefreshButton_OnClickListener",
        ["Next"] = "NextButton_OnClickListener",
        ["RateYes"] = "RateDialogYesButton_YesButton_OnClickListener",
        ["RateNo"] = "RateDialogNoButton_NoButton_OnClickListener",
        ["PopUp"] = "PopUpButton",
    };

    // The objects the code only ever switches on start hidden; the rest start shown.
    static readonly string[] Hidden = { "Loading_", "Loading", "TimesUptext" };

    public static int Main(string[] args)
    {
        // Arguments with an '=' are key=value pairs for Open, and the rest are words that choose
        // the screen and the button. For example, "LevelComplete Next Mode=Snow" gives the words
        // [LevelComplete, Next] and the pairs [Mode=Snow].
        var words = args.Where(arg => !arg.Contains('=')).ToArray();
        var pairs = args.Where(arg => arg.Contains('=')).ToArray();
        // ModeSelection needs exactly one more word, which is passed unchecked as the mode.
        // LevelComplete takes no button or one of the keys of Buttons. Anything else gives null,
        // which prints the usage line and returns 1. The screen is only opened once a pattern
        // matches.
        MonoBehaviour screen = words switch
        {
            ["ModeSelection", _] => Open<ModeSelection>(pairs),
            ["LevelComplete"] => Open<LevelCompleteScript>(pairs),
            ["LevelComplete", var button] when Buttons.ContainsKey(button) => Open<LevelCompleteScript>(pairs),
            _ => null,
        };
        if (screen == null)
        {
            Console.WriteLine("usage: dotnet run -- ModeSelection <mode> | LevelComplete [Home|Refresh|Next|RateYes|RateNo|PopUp] [key=value ...]");
            return 1;
        }
        // The state is captured before the press so that afterwards Except prints only the lines
        // the button changed.
        var before = State(screen);
        before.ForEach(Console.WriteLine);
        if (words.Length == 2)
        {
            Console.WriteLine("> pressed " + words[1]);
            Press(screen, words[1]);
            State(screen).Except(before).ToList().ForEach(Console.WriteLine);
        }
        return 0;
    }

    // Stores the key=value pairs, then opens T's screen on the main camera, which holds the AudioSource.
    public static T Open<T>(params string[] pairs) where T : MonoBehaviour, new()
    {
        // Split with a limit of 2 keeps any later '=' inside the value. The key "platform" sets
        // Application.platform instead of a pref, and Enum.Parse throws on a name that is not in
        // RuntimePlatform.
        foreach (var pair in pairs.Select(pair => pair.Split('=', 2)))
        {
            if (pair[0] == "platform")
            {
                Application.platform = Enum.Parse<RuntimePlatform>(pair[1]);
            }
            else
            {
                PlayerPrefs.SetString(pair[0], pair[1]);
            }
        }
        // The AudioSource and Camera.main are set up before T is added, because AddComponent runs
        // T's Awake at once, so both already exist when Awake runs.
        var camera = new GameObject();
        camera.AddComponent<AudioSource>();
        Camera.main = camera.AddComponent<Camera>();
        var screen = camera.AddComponent<T>();
        // Each public field gets its own new GameObject, whose starting state comes from Hidden. A
        // GameObject field gets the object itself, a Text field gets a Text added to it, and any
        // other field gets a new AudioClip.
        foreach (var field in typeof(T).GetFields())
        {
            var gameObject = new GameObject();
            gameObject.SetActive(!Hidden.Contains(field.Name));
            field.SetValue(screen, field.FieldType == typeof(GameObject) ? gameObject
                : field.FieldType == typeof(Text) ? gameObject.AddComponent<Text>() : new AudioClip());
        }
        // Start is non-public, so it needs BindingFlags.NonPublic. It is called only after the
        // fields are filled, unlike Awake, which ran before them.
        typeof(T).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, null);
        return screen;
    }

    public static void Press(MonoBehaviour screen, string button)
    {
        // ModeSelection gets the word itself as its mode. Other screens translate the word through
        // Buttons, whose indexer throws on a name it does not hold.
        if (screen is ModeSelection menu)
        {
            menu.ModeSelection_Btn(button);
        }
        else
        {
            screen.GetType().GetMethod(Buttons[button]).Invoke(screen, null);
        }
    }

    /// <summary>
    /// Lists each GameObject field as shown or hidden and each Text field with its text, skipping
    /// other fields. It then adds four prefs read as strings, which are empty when unset.
    /// </summary>
    static List<string> State(MonoBehaviour screen) => screen.GetType().GetFields()
        .Select(field => field.GetValue(screen) switch
        {
            GameObject shown => $"{field.Name}: {(shown.activeSelf ? "shown" : "hidden")}",
            Text text => $"{field.Name}: {text.text}",
            _ => null,
        })
        .Where(line => line != null)
        .Concat(new[] { "Mode", "rate", "unlocking_no_pref_Green", "unlocking_no_pref_Snow" }.Select(key => $"{key}: {PlayerPrefs.GetString(key)}"))
        .ToList();
}
