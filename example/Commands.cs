// The console example's commands: what the player types, played as Unity's input would play it,
// and what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    static Dictionary<string, string> shown = new Dictionary<string, string>();

    /// <summary>
    /// Runs one command and at least one frame; returns what the screen shows that changed.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', 3);
        if (words[0] == "quit")
        {
            Application.Quit();
            return "";
        }
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Host.Run(seconds);
            return Changes();
        }
        string answer = null;
        if (words[0] == "type" && words.Length > 1)
        {
            List<GameObject> fields = Matching(words[1]).Where(o => o.GetComponent<InputField>() != null).ToList();
            answer = Single(fields, words[1], "input field");
            if (answer == null)
            {
                fields[0].GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
            }
        }
        else
        {
            List<GameObject> buttons = Matching(line.Trim()).Where(o => o.GetComponent<Button>() != null || o.GetComponent<Toggle>() != null).ToList();
            answer = Single(buttons, line.Trim(), "button");
            if (answer == null)
            {
                Host.Press(buttons[0]);
            }
        }
        if (Host.Running)
        {
            Host.Frame();
        }
        return answer + Changes();
    }

    /// <summary>
    /// The active objects whose name, or path ending, is the one given.
    /// </summary>
    public static List<GameObject> Matching(string nameOrPath)
    {
        return Host.Objects.Where(o => o.activeInHierarchy && (Path(o) == nameOrPath || Path(o).EndsWith("/" + nameOrPath))).ToList();
    }

    static string Single(List<GameObject> found, string nameOrPath, string kind)
    {
        if (found.Count == 0)
        {
            return "No active " + kind + " is named " + nameOrPath + "\n";
        }
        if (found.Count > 1)
        {
            return nameOrPath + " names more than one " + kind + ": " + string.Join(", ", found.Select(Path)) + "\n";
        }
        return null;
    }

    /// <summary>
    /// Each active Text's text, Image's sprite (with its fill when not full) and Toggle's state,
    /// a line each with the object's path, where it changed since the last call; "-" where it went.
    /// </summary>
    public static string Changes()
    {
        Dictionary<string, string> now = new Dictionary<string, string>();
        foreach (GameObject gameObject in Host.Objects.Where(o => o.activeInHierarchy))
        {
            Text text = gameObject.GetComponent<Text>();
            Image image = gameObject.GetComponent<Image>();
            Toggle toggle = gameObject.GetComponent<Toggle>();
            if (text != null && text.text != "")
            {
                now[Path(gameObject)] = text.text.Replace("\n", " | ");
            }
            else if (image != null && image.sprite != null)
            {
                now[Path(gameObject)] = image.sprite.name + (image.fillAmount < 1f ? " " + (image.fillAmount * 100f).ToString("0", CultureInfo.InvariantCulture) + "%" : "");
            }
            else if (toggle != null)
            {
                now[Path(gameObject)] = toggle.isOn ? "on" : "off";
            }
        }
        StringBuilder changes = new StringBuilder();
        foreach (KeyValuePair<string, string> pair in now)
        {
            if (!shown.TryGetValue(pair.Key, out string before) || before != pair.Value)
            {
                changes.Append(pair.Key + ": " + pair.Value + "\n");
            }
        }
        // A screen that closed whole is one line; otherwise each thing that went.
        List<string> gone = shown.Keys.Where(path => !now.ContainsKey(path)).ToList();
        foreach (IGrouping<string, string> screen in gone.GroupBy(path => path.Split('/')[0]))
        {
            bool closed = !now.Keys.Any(path => path.Split('/')[0] == screen.Key);
            changes.Append(closed ? screen.Key + ": -\n" : string.Concat(screen.Select(path => path + ": -\n")));
        }
        shown = now;
        return changes.ToString();
    }

    static string Path(GameObject gameObject)
    {
        Transform parent = gameObject.transform.parent;
        return parent == null ? gameObject.name : Path(parent.gameObject) + "/" + gameObject.name;
    }
}
