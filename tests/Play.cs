/*
 * Base fixture for UI tests that drive a game running under Host. Each instance gets its own
 * temporary prefs file, first-launch and language defaults, a time scale of one, and a captured
 * console; Dispose restores the console and deletes the file. Tests send text commands through Do,
 * then read state back by searching Host.All() for game objects by name and checking their Text,
 * Image or active flag. Printed output is searched to count logged events. Parallel runs are
 * disabled for the assembly because Console.SetOut replaces a process-wide writer.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    readonly StringWriter console = new StringWriter();
    readonly TextWriter stdout = Console.Out;
    /// <summary>
    /// A fresh Guid per instance keeps each test's saved values apart.
    /// </summary>
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");

    protected Play()
    {
        PlayerPrefs.Load(prefs);
        // These defaults are written before the test body runs, so a test may override them, as
        // Rules does with Language, before calling Host.Launch.
        PlayerPrefs.SetInt("FIRSTLAUNCH", 1);
        PlayerPrefs.SetInt("Language", 1);
        Time.timeScale = 1;
        Console.SetOut(console);
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        File.Delete(prefs);
    }

    protected string Printed
    {
        get { return console.ToString(); }
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Do(command);
        }
    }

    protected static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // The last path segment must equal the object's name, and the first must name some
        // ancestor at any depth; middle segments are ignored. For example, "GMOptions/Noads"
        // matches a Noads anywhere under GMOptions. The last match wins, and Last throws if
        // nothing matches.
        return Host.All().Last(go => go.name == names.Last() && (names.Length == 1 || Within(go.transform, names[0])));
    }

    static bool Within(Transform t, string name)
    {
        // Walks up the parents recursively and returns false once the root is passed.
        return t.parent != null && (t.parent.name == name || Within(t.parent, name));
    }

    protected static string Label(string button)
    {
        // Expects the button's caption Text on its first child.
        return Find(button).transform.GetChild(0).GetComponent<Text>().text;
    }

    protected static string Skulls()
    {
        // Distinct folds several Skulls counters showing the same value into one, so Assert.Single
        // fails if the counters disagree or none exist.
        string[] shown = Host.All().Where(go => go.name == "Skulls").Select(go => go.GetComponent<Text>().text).Distinct().ToArray();
        Assert.Single(shown);
        return shown[0];
    }

    protected int Count(string printed)
    {
        // Splitting on the text yields one more piece than there are non-overlapping matches:
        // "aXbX" split on "X" gives 3 pieces, so the count is 2.
        return Printed.Split(printed).Length - 1;
    }

    protected static bool Shows(string name)
    {
        return Find(name).activeInHierarchy;
    }

    protected static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static string Sprite(string name)
    {
        return Find(name).GetComponent<Image>().sprite.name;
    }

    protected static T Get<T>() where T : Component
    {
        // The lambda uses Unity's implicit bool on Object to skip objects without a T; First
        // throws if none has one.
        return Host.All().Select(go => go.GetComponent<T>()).First(c => c);
    }

    protected static string[] Lines(string resource)
    {
        return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", resource + ".txt"));
    }

    protected static string Ritual(string category, int id, int language)
    {
        // The id-th line of the category's NameR list names a folder, and the language-th line of
        // that folder's Name file is returned.
        return Lines("Ритуалы/" + category + "/" + Lines("Ритуалы/" + category + "/NameR")[id] + "/Name")[language];
    }

    protected static string[] Grid(string grid)
    {
        // Lists the grid's direct children as "name: caption". Find(grid) runs again for every
        // object tested.
        return Host.All().Where(go => go.transform.parent == Find(grid).transform).Select(go => go.name + ": " + go.transform.GetChild(0).GetComponent<Text>().text).ToArray();
    }
}
