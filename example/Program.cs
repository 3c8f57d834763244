using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part (registers the prefabs and scenes, loads the Menu, steps frames at
/// 0.02 s) and reads one command a line from standard input until its end.
/// </summary>
public static class Host
{
    public static void Main()
    {
        // The saved progress, kept between runs as Unity keeps PlayerPrefs.
        PlayerPrefs.FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Game", "PlayerPrefs.txt");
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        Engine.Reset();
        PlayerPrefs.Load();
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Step();
    }

    /// <summary>
    /// wait SECONDS, tap OBJECT, stick CONTROL X Y, key KEYCODE, call OBJECT METHOD [ARG], network off|on,
    /// show OBJECT.
    /// </summary>
    public static void Execute(string line)
    {
        var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }

        Console.WriteLine("> " + line.Trim());
        var rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "wait":
                Engine.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                return;
            case "tap":
                if (Found(rest) && !Engine.Tap(Engine.Find(rest)))
                {
                    Console.WriteLine(rest + " is hidden");
                }
                break;
            case "stick":
                var control = string.Join(" ", words.Skip(1).Take(words.Length - 3));
                if (Found(control))
                {
                    Engine.Find(control).GetComponent<TCKJoystick>().axis = new Vector2(Number(words[words.Length - 2]), Number(words[words.Length - 1]));
                }
                break;
            case "key":
                Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                break;
            case "call":
                Call(words);
                break;
            case "network":
                Application.internetReachability = rest == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "show":
                if (Found(rest))
                {
                    Console.WriteLine(Show(Engine.Find(rest)));
                }
                return;
            default:
                Console.WriteLine("unknown command " + words[0]);
                return;
        }

        Engine.Step();
    }

    private static bool Found(string name)
    {
        if (Engine.Find(name) != null)
        {
            return true;
        }

        Console.WriteLine("no object named " + name);
        return false;
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // What an inspector-wired event or a timeline signal would call: the longest name that finds an
    // object, then a public method of the object or of one of its components.
    private static void Call(string[] words)
    {
        for (int k = words.Length - 1; k > 1; k--)
        {
            var go = Engine.Find(string.Join(" ", words.Skip(1).Take(k - 1)));
            if (go == null)
            {
                continue;
            }

            var arg = k + 1 < words.Length ? string.Join(" ", words.Skip(k + 1)) : null;
            var targets = new List<object> { go };
            targets.AddRange(go.GetComponents<Component>());
            foreach (var target in targets)
            {
                var method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == words[k] && m.GetParameters().Length == (arg == null ? 0 : 1));
                if (method == null)
                {
                    continue;
                }

                try
                {
                    method.Invoke(target, arg == null ? null : new[] { Convert(arg, method.GetParameters()[0].ParameterType) });
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                }
                return;
            }
        }

        Console.WriteLine("nothing to call for " + string.Join(" ", words.Skip(1)));
    }

    private static object Convert(string arg, Type type)
    {
        if (type == typeof(Vector3))
        {
            var p = arg.Split(',').Select(Number).ToArray();
            return new Vector3(p[0], p[1], p[2]);
        }

        return type.IsEnum ? Enum.Parse(type, arg) : System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    private static string Show(GameObject go)
    {
        var parts = new List<string> { go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position + " facing " + go.transform.rotation.eulerAngles };
        var text = go.GetComponent<Text>();
        if (text != null)
        {
            parts.Add("text \"" + text.text + "\"");
        }

        var image = go.GetComponent<Image>();
        if (image != null)
        {
            parts.Add("image " + (image.sprite ? image.sprite.name : "blank") + " filled " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
        }

        var button = go.GetComponent<Button>();
        if (button != null)
        {
            parts.Add(button.interactable ? "button usable" : "button locked");
        }

        var animator = go.GetComponent<Animator>();
        if (animator != null)
        {
            parts.Add("animator " + (animator.enabled ? "on" : "off") + " [" + string.Join(", ", animator.Triggers) + "]");
        }

        return string.Join(", ", parts);
    }
}
