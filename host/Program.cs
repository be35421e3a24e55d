/*
 * Runs the game's scripts without Unity from a text console. It registers the two scenes once,
 * loads scene 0, and advances the engine one fixed 0.02-second frame at a time. Each input line
 * becomes a command that clicks a button, moves a slider, waits, presses a key, sends collision or
 * trigger messages, or sets the ad reward flag. Every command except show and unknown ones is
 * followed by one frame. The printed result is the difference between a listing taken before the
 * command and one taken after it, where Show builds each listing as one text line per active
 * object plus a scene line and a preferences line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part for the scripts. It loads "MainMenu", runs frames and takes typed
/// commands from standard input, one a line, printing what each changed.
/// </summary>
public static class Host
{
    /// <summary>The length of one frame in seconds.</summary>
    public const float Step = 0.02f;
    /// <summary>
    /// Guards Scenes.Register so that a second call to Start does not append another MainMenu and
    /// GamePlay to the engine's scene lists, which would shift nothing but duplicate entries.
    /// </summary>
    static bool registered;

    public static void Main()
    {
        Console.WriteLine(string.Join(Environment.NewLine, Start()));
        string line;
        // Ends at end of input, or once a script has called Application.Quit, which sets
        // Engine.quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Run(line);
        }
    }

    /// <summary>Loads the main menu, runs its first frame and returns what shows.</summary>
    public static List<string> Start()
    {
        if (!registered) Scenes.Register();
        registered = true;
        // Build index 0 is MainMenu because Register adds it first.
        Engine.Load(0);
        // Load has already sent Awake and Start, so this frame gives every script one Update
        // before the first listing is taken.
        Engine.Frame(Step);
        return Show();
    }

    public static void Run(string line)
    {
        string[] word = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return;
        List<string> before = Show();
        // The key joins the command with its word count, so "drag Door 0.3" gives "drag/3". A
        // known command with the wrong number of words falls through to the help text.
        switch (word[0] + "/" + word.Length)
        {
            case "click/2":
                Button button = Find<Button>(word[1]);
                // A button that a script has switched off counts as absent, like one on an
                // inactive object, which Find never returns.
                if (button == null || !button.enabled)
                {
                    Console.WriteLine("no active button " + word[1]);
                    return;
                }
                button.onClick.Invoke();
                break;
            case "drag/3":
            case "release/2":
                Slider slider = Find<Slider>(word[1]);
                if (slider == null)
                {
                    Console.WriteLine("no active slider " + word[1]);
                    return;
                }
                // Only drag sets the value; release keeps it. Drag then calls the mapped action
                // with true and release with false. A slider with no entry in Presses only has its
                // value changed.
                if (word.Length == 3) slider.value = float.Parse(word[2], CultureInfo.InvariantCulture);
                Action<bool> press;
                if (Scenes.Presses.TryGetValue(slider, out press)) press(word.Length == 3);
                break;
            case "wait/2":
                // Runs one frame fewer than seconds divided by Step, because the frame after the
                // switch completes the count. For example, wait 1 gives 50 frames: 49 here and 1
                // below. Math.Round rounds halves to even, so wait 0.01 gives 0 here and still one
                // frame below.
                for (int i = (int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) / Step); i > 1; i--) Engine.Frame(Step);
                break;
            case "key/2":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), word[1]);
                // The key is held for exactly one frame and released before the common frame
                // below, so Input.GetKey reports it in that frame only.
                Engine.Key(key, true);
                Engine.Frame(Step);
                Engine.Key(key, false);
                break;
            case "touch/3":
            case "leave/3":
            case "hit/3":
                Collider a = Find<Collider>(word[1]), b = Find<Collider>(word[2]);
                if (a == null || b == null)
                {
                    Console.WriteLine("no colliders " + word[1] + " and " + word[2]);
                    return;
                }
                string message = word[0] == "hit" ? "OnCollisionEnter" : word[0] == "touch" ? "OnTriggerEnter" : "OnTriggerExit";
                // Both objects get the message, each naming the other. hit passes a new Collision
                // whose gameObject is the other object, while touch and leave pass the other's
                // collider.
                a.gameObject.SendMessage(message, word[0] == "hit" ? new Collision { gameObject = b.gameObject } : b);
                b.gameObject.SendMessage(message, word[0] == "hit" ? new Collision { gameObject = a.gameObject } : a);
                break;
            case "reward/1":
                // The ad SDK's rewarded-video callback: the player watched the ad to the end.
                Preferences.Instance.Reward = true;
                break;
            case "show/1":
                Console.WriteLine(string.Join(Environment.NewLine, before));
                return;
            default:
                Console.WriteLine("commands: click NAME, drag SLIDER VALUE, release SLIDER, wait SECONDS, key Escape, touch A B, leave A B, hit A B, reward, show");
                return;
        }
        // This single frame after each command lets scripts react, including a scene load queued
        // by the command, before the second listing.
        Engine.Frame(Step);
        List<string> after = Show();
        // Except compares as sets, so a line shared by several objects, or a change only in the
        // order of lines, prints nothing.
        foreach (string gone in before.Except(after)) Console.WriteLine("- " + gone);
        foreach (string added in after.Except(before)) Console.WriteLine("+ " + added);
    }

    /// <summary>The first object of that name, active in the hierarchy, that has a T.</summary>
    static T Find<T>(string name) where T : Component
    {
        // Searches in creation order and skips objects of that name that lack a T. With several
        // objects of the same name, the first active one that holds a T wins.
        return Engine.Objects.Where(go => go.name == name && go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    static string F(float value)
    {
        // Prints at most two decimals and no trailing zeros: 0.5 prints 0.5, 1.234 prints 1.23,
        // and 2 prints 2.
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static string V(Vector3 v)
    {
        return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";
    }

    /// <summary>The active objects with what each shows, the time scale, the fade and the preferences.</summary>
    public static List<string> Show()
    {
        Preferences prefs = Preferences.Instance;
        List<string> lines = new List<string>
        {
            "scene " + Engine.SceneName + ", time scale " + F(Time.timeScale) + (AudioListener.pause ? ", audio paused" : ""),
            "prefs Level " + prefs.Level + ", LevelUnlock " + prefs.LevelUnlock + ", RateUs " + prefs.RateUs
                + ", isRate " + prefs.isRate + (PlayerPrefsX.GetBool("cts_unlock_remove_ads") ? ", ads removed" : "")
        };
        foreach (GameObject go in Engine.Objects)
        {
            if (!go.activeInHierarchy) continue;
            string line = go.name;
            // Prefixes each parent's name up to the root, giving paths such as
            // Vehicle/TrailerJoint/TruckSnow1.
            for (Transform t = go.transform.parent; t != null; t = t.parent) line = t.gameObject.name + "/" + line;
            Vector3 angles = go.transform.localEulerAngles;
            if (angles.x != 0 || angles.y != 0 || angles.z != 0) line += " angles " + V(angles);
            if (go.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
            if (go.GetComponent<Slider>() is Slider slider) line += " = " + F(slider.value);
            if (go.GetComponent<Button>() is Button button && !button.enabled) line += " (disabled)";
            if (go.GetComponent<Image>() is Image image && image.enabled) line += " shows " + image.sprite.name;
            if (go.GetComponent<MeshRenderer>() is MeshRenderer renderer) line += " material " + renderer.material.name;
            if (go.GetComponent<Animator>() is Animator animator) line += " triggers [" + string.Join(", ", animator.triggers) + "]";
            if (go.GetComponent<Fader>() is Fader fader) line += " cover " + F(fader.cover);
            if (go.GetComponent<RCCCarControllerV2>() is RCCCarControllerV2 controller && !controller.enabled) line += " (controller off)";
            if (go.GetComponent<RCCCarCamera>() is RCCCarCamera camera && camera.playerCar != null) line += " follows " + camera.playerCar.gameObject.name;
            if (go.GetComponent<Rigidbody>() is Rigidbody body)
                line += " at " + V(go.transform.position) + ", mass " + F(body.mass) + (body.constraints == RigidbodyConstraints.FreezePosition ? ", frozen" : "");
            lines.Add(line);
        }
        return lines;
    }
}
