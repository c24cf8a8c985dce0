// The start: plays Unity's part for Spirit Radar. It loads the splash scene, which loads the main scene, and then
// reads commands, one a line, running a frame after each: tap X, slide X V, wait S, sweep, look, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const float FrameTime = 0.05f;

    static void Main()
    {
        // The SPIRIT_RADAR_PREFS variable, when set, names the prefs file; otherwise it is
        // SpiritRadar/PlayerPrefs.txt under the user's local application data folder.
        string prefs = Environment.GetEnvironmentVariable("SPIRIT_RADAR_PREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SpiritRadar", "PlayerPrefs.txt");
        // Prefs load before any scene is built and are saved only when the loop ends normally, at
        // end of input or on quit.
        PlayerPrefs.Load(prefs);
        Launch();
        Console.WriteLine("Spirit Radar. Commands: tap X, slide X V, wait S, sweep, look, quit");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Do(line);
            }
            catch (FormatException)
            {
                Console.WriteLine("A number is missing: slide X V, wait S");
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// SceneManager.LoadScene only records the index, so the four frames give Engine time to build
    /// scene 0 and then the scene that one loads in turn.
    /// </summary>
    public static void Launch()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        for (int i = 0; i < 4; i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    public static void Do(string line)
    {
        string[] words = line.Trim().Split(' ');
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "tap":
                Tap(rest);
                break;
            case "slide":
                // The words between the command and the last one form the slider's name, and the
                // last word is its value: "slide BoxVolume 0.3" sets BoxVolume to 0.3.
                Slider slider = Find(string.Join(" ", words.Skip(1).SkipLast(1)))?.GetComponent<Slider>();
                if (slider)
                {
                    slider.value = float.Parse(words.Last(), CultureInfo.InvariantCulture);
                }
                else
                {
                    Console.WriteLine("No slider " + rest + " on the screen");
                }
                break;
            case "wait":
                // One frame runs for each started 0.05 s: wait 0.12 runs frames at t = 0.12, 0.07
                // and 0.02, and the return then skips the usual closing frame.
                for (float t = float.Parse(rest, CultureInfo.InvariantCulture); t > 0; t -= FrameTime)
                {
                    Engine.Frame(FrameTime);
                }
                return;
            case "sweep":
                // Stands in for physics: each active FlashTriger object receives OnTriggerEnter2D
                // once for every other active object with a Collider2D, in screen order.
                foreach (FlashTriger flash in Screen().Select(go => go.GetComponent<FlashTriger>()).Where(f => f))
                {
                    foreach (Collider2D point in Screen().Select(go => go.GetComponent<Collider2D>()).Where(c => c && c.gameObject != flash.gameObject))
                    {
                        flash.gameObject.SendMessage("OnTriggerEnter2D", point);
                    }
                }
                break;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("Commands: tap X, slide X V, wait S, sweep, look, quit");
                break;
        }
        Engine.Frame(FrameTime);
    }

    public static List<GameObject> All()
    {
        return Engine.Objects.Where(go => go.transform.parent == null).SelectMany(go => Engine.Tree(go.transform)).Select(t => t.gameObject).ToList();
    }

    static List<GameObject> Screen()
    {
        return All().Where(go => go.activeInHierarchy).ToList();
    }

    public static GameObject Find(string name)
    {
        // When names repeat, as with the several Title labels, the last active match in All's
        // order wins.
        return Screen().LastOrDefault(go => go.name == name);
    }

    static string Shown(Text t)
    {
        return t.text.Replace("\n", " ");
    }

    static void Tap(string x)
    {
        // A button matches by its own name, or by an active Text in its tree whose text, with
        // newlines read as spaces, equals x ignoring case. "tap X" therefore matches every visible
        // close button, and the last one is pressed.
        Button button = Screen().Select(go => go.GetComponent<Button>()).LastOrDefault(b => b
            && (b.name == x || Engine.Tree(b.transform).Any(t => t.gameObject.activeInHierarchy && t.GetComponent<Text>() && string.Equals(Shown(t.GetComponent<Text>()), x, StringComparison.OrdinalIgnoreCase))));
        if (!button)
        {
            Console.WriteLine("No button " + x + " on the screen");
        }
        else if (!button.interactable)
        {
            Console.WriteLine(x + " can't be pressed");
        }
        else
        {
            try
            {
                // The stub's events call listeners through DynamicInvoke, which wraps a listener's
                // exception in TargetInvocationException; only the inner exception is printed, and
                // the loop goes on.
                button.onClick.Invoke();
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }

    static void Look()
    {
        foreach (GameObject go in Screen())
        {
            string line = new string(' ', 2 * Depth(go.transform)) + go.name;
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            Button button = go.GetComponent<Button>();
            Slider slider = go.GetComponent<Slider>();
            AudioSource source = go.GetComponent<AudioSource>();
            if (text && text.text != string.Empty) line += ": " + Shown(text);
            if (image && image.sprite) line += " [" + image.sprite.name + "]";
            if (button && !button.interactable) line += " (can't be pressed)";
            if (slider) line += " = " + slider.value.ToString("0.00", CultureInfo.InvariantCulture);
            if (source && source.isPlaying) line += " (plays)";
            Console.WriteLine(line);
        }
    }

    static int Depth(Transform t)
    {
        return t.parent == null ? 0 : Depth(t.parent) + 1;
    }
}
