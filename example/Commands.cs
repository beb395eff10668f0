using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The typed commands, one a line: show, click TARGET.METHOD [ARG], select OBJECT INDEX,
/// trigger OBJECT TAG, wait SECONDS, quit.
/// </summary>
public static class Commands
{
    /// <summary>Runs one command; false when the session ends.</summary>
    public static bool Run(string line)
    {
        var words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        int last = rest.LastIndexOf(' ');
        try
        {
            switch (words[0])
            {
                case "show": Show(); break;
                case "click": Click(rest); break;
                case "select": Scenes.Named(rest[..last]).GetComponent<Dropdown>().value = int.Parse(rest[(last + 1)..]); break;
                case "trigger":
                    var collider = Host.Prefab(new GameObject("Collider") { tag = rest[(last + 1)..] }).AddComponent<Collider>();
                    foreach (var c in GameObject.Find(rest[..last]).GetComponents<MonoBehaviour>()) Host.Send(c, "OnTriggerEnter", collider);
                    break;
                case "wait": Host.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                case "quit": return false;
                case "": break;
                default: throw new FormatException("unknown command");
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("Not done (" + e.Message + "). Commands: show, click TARGET.METHOD [ARG], select OBJECT INDEX, trigger OBJECT TAG, wait SECONDS, quit");
        }
        return !Host.quit;
    }

    /// <summary>The active scene, then each active object with its text, fill or value.</summary>
    static void Show()
    {
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
        foreach (var g in Host.All().Where(g => g.activeInHierarchy))
        {
            string line = g.name;
            foreach (var c in g.GetComponents<Component>())
                line += c switch
                {
                    Text t => " \"" + t.text.Replace("\n", "\\n") + "\"",
                    Image i => " fill " + i.fillAmount.ToString(CultureInfo.InvariantCulture),
                    Slider s => " value " + s.value.ToString(CultureInfo.InvariantCulture),
                    Dropdown d => " option " + d.value,
                    _ => "",
                };
            for (var p = g.transform.parent; p != null; p = p.parent) line = "  " + line;
            Console.WriteLine(line);
        }
    }

    /// <summary>As a button would: TARGET is a component's type name or an object's name.</summary>
    static void Click(string rest)
    {
        var words = rest.Split(' ', 2);
        int dot = words[0].LastIndexOf('.');
        string target = words[0][..dot], method = words[0][(dot + 1)..];
        var all = Host.All().OrderBy(g => !g.activeInHierarchy).ToArray();
        var receivers = all.SelectMany(g => g.GetComponents<Component>()).Where(c => c.GetType().Name == target)
            .Concat(all.Where(g => g.name == target).SelectMany(g => g.GetComponents<object>().Prepend(g)));
        foreach (var receiver in receivers)
        {
            var m = receiver.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length > 0 == words.Length > 1);
            if (m == null) continue;
            var parameters = m.GetParameters();
            var args = parameters.Length == 0 ? new object[0] : words[1].Split(' ', parameters.Length)
                .Select((a, i) => Convert.ChangeType(a, parameters[i].ParameterType, CultureInfo.InvariantCulture)).ToArray();
            try { m.Invoke(receiver, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
            return;
        }
        Console.WriteLine("Nothing answers " + words[0]);
    }
}
