using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.EchoLogs = false;
        Scenes.Register();
        string scene = args.Length > 0 ? args[0] : "Preloader";
        Host.LoadScene(scene);
        for (int i = 0; i < 500 && scene == "Preloader" && Object.FindObjectOfType<MainScreen>() == null; i++) Host.Frame();
        Console.Write(Commands.Report());
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            Console.Write(Commands.Run(line));
        }
        // Closing the program is quitting the application: OnApplicationQuit saves what it saves.
        if (!Host.QuitRequested) Application.Quit();
    }
}

/// <summary>The typed commands; each returns what it prints: new log lines, then the texts on show.</summary>
public static class Commands
{
    static int logsShown;
    static string lastLog;

    public static string Run(string line)
    {
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string name = words.Length > 1 ? words[1].Trim() : "", said = null;
        switch (words.Length == 0 ? "" : words[0])
        {
            case "click": said = Click(name); break;
            case "key":
                if (!Enum.TryParse(name, true, out KeyCode key)) { said = "no key " + name; break; }
                Input.SetKey(key, true);
                Host.Frame();
                Input.SetKey(key, false);
                break;
            case "axis":
                var parts = name.Split(' ');
                if (parts.Length != 2 || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) { said = "usage: axis NAME VALUE"; break; }
                Input.SetAxis(parts[0], value);
                Host.Frame();
                break;
            case "touch": said = Touch(name); break;
            case "contact": said = Contact(name); break;
            case "wait":
                if (!float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) { said = "usage: wait SECONDS"; break; }
                Host.Run(seconds);
                break;
            case "quit": return "";
            default: said = "commands: click NAME, key KEY, axis NAME VALUE, touch NAME, contact NAME on|off, wait SECONDS, quit"; break;
        }
        return Report(said);
    }

    /// <summary>New log lines (repeats folded), a line of what is open, and every text on show.</summary>
    public static string Report(string said = null)
    {
        var lines = new List<string>();
        if (logsShown > Host.LogLines.Count || (logsShown > 0 && !ReferenceEquals(Host.LogLines[logsShown - 1], lastLog))) logsShown = 0;
        var logs = new List<(string text, int count)>();
        foreach (var log in Host.LogLines.Skip(logsShown).Select(l => string.Join(" | ", l.Split('\n').Take(3).Select(s => s.Trim()))))
            if (logs.Count > 0 && logs[^1].text == log) logs[^1] = (log, logs[^1].count + 1);
            else logs.Add((log, 1));
        lines.AddRange(logs.Select(l => l.count > 1 ? l.text + " (x" + l.count + ")" : l.text));
        logsShown = Host.LogLines.Count;
        lastLog = logsShown > 0 ? Host.LogLines[^1] : null;
        if (said != null) lines.Add(said);
        var manager = Object.FindObjectOfType<ScreenManager>();
        var live = Host.Objects.Where(go => go.activeInHierarchy && !Hidden(go)).ToList();
        lines.Add("== " + SceneManager.GetActiveScene().name + (manager != null && manager.CurrentScreen != null ? " | screen " + manager.CurrentScreen.GetType().Name : "") +
            string.Concat(live.SelectMany(go => go.GetComponents<MonoBehaviour>()).Where(b => b is Panel || b is Popup).Select(b => " | " + b.GetType().Name)));
        foreach (var go in live)
            foreach (var text in go.GetComponents<Component>())
            {
                string shown = text is TMP_Text tmp ? tmp.text : text is Text ui ? ui.text : text is TextMesh mesh ? mesh.text : null;
                if (!string.IsNullOrEmpty(shown) && (!(text is Behaviour b) || b.enabled)) lines.Add(go.name + ": " + shown);
            }
        return string.Join("\n", lines) + "\n";
    }

    /// <summary>Under a CanvasGroup that takes no input: a screen or popup on its way out.</summary>
    static bool Hidden(GameObject go)
    {
        for (var t = go.transform; t != null; t = t.parent)
        {
            var group = t.GetComponent<CanvasGroup>();
            if (group != null && !group.interactable) return true;
        }
        return false;
    }

    /// <summary>The newest usable button of that name, else the newest whose label reads so.</summary>
    static string Click(string name)
    {
        var buttons = Host.Objects.Reverse().Where(go => go.activeInHierarchy && !Hidden(go))
            .Select(go => go.GetComponent<Button>()).Where(b => b != null && b.enabled && b.interactable).ToList();
        var button = buttons.FirstOrDefault(b => b.name == name) ??
            buttons.FirstOrDefault(b => b.GetComponentsInChildren<TMP_Text>().Any(t => t.text == name));
        if (button == null) return "no button " + name;
        try { button.onClick.Invoke(); }
        catch (Exception e) { Host.Log(LogType.Exception, e.GetType().Name + ": " + e.Message + " in " + name + ".onClick\n" + e.StackTrace); }
        Host.Frame();
        return null;
    }

    static GameObject Live(string name) => Host.Objects.LastOrDefault(go => go.name == name && go.activeInHierarchy);

    static string Touch(string name)
    {
        var bike = Object.FindObjectOfType<Motorcycle_Controller>();
        var target = Live(name);
        if (bike == null || target == null) return bike == null ? "no bike" : "no object " + name;
        target.SendMessage("OnTriggerEnter", bike.body.GetComponent<Collider>());
        Host.Frame();
        return null;
    }

    static string Contact(string args)
    {
        var words = args.Split(' ');
        var bike = Object.FindObjectOfType<Motorcycle_Controller>();
        var part = bike == null ? null : bike.transform.Find(words[0]);
        var ground = Host.Objects.LastOrDefault(go => go.CompareTag("Ground"));
        if (part == null || ground == null || words.Length != 2 || (words[1] != "on" && words[1] != "off"))
            return part == null ? "no bike part " + words[0] : ground == null ? "no ground" : "usage: contact NAME on|off";
        string phase = words[1] == "on" ? "Enter" : "Exit";
        if (words[0] == "BodyTrigger") part.SendMessage("OnTrigger" + phase, ground.GetComponent<Collider>());
        else part.SendMessage("OnCollision" + phase, new Collision(ground.transform));
        Host.Frame();
        return null;
    }
}
