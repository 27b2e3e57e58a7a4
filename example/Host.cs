using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The commands the example reads: tap, send, key, wait, show, quit.</summary>
public static class Host
{
    const string Usage = "  (tap NAME | send NAME METHOD [ARG] | key KEY | wait SECONDS | show | quit)";

    /// <summary>What only the store calls, once a purchase is paid: send does not reach it.</summary>
    const string StoreCallback = "GrantPurchase";

    /// <summary>Runs one command line; false for quit.</summary>
    public static bool Run(string line, TextWriter output)
    {
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "tap" when words.Length == 2:
                Tap(words[1], output);
                Engine.Step();
                return true;
            case "send" when words.Length >= 3:
                Send(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null, output);
                Engine.Step();
                return true;
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                Engine.PressKey(key);
                Engine.Step();
                return true;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Run(seconds);
                return true;
            case "show":
                Show(output);
                return true;
            case "quit":
                return false;
            default:
                output.WriteLine("? " + line.Trim() + Usage);
                return true;
        }
    }

    /// <summary>What a finger on the active object's button does.</summary>
    public static bool Tap(string name, TextWriter output)
    {
        Button button = Active(name).Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null || !button.enabled || !button.interactable)
        {
            output.WriteLine("no active button " + name);
            return false;
        }
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            Engine.ReportException(e);
        }
        return true;
    }

    /// <summary>Calls a method of the active object's scripts, as the scene's event wiring or an animation event would.</summary>
    public static bool Send(string name, string method, string arg, TextWriter output)
    {
        GameObject go = Active(name).FirstOrDefault();
        foreach (MonoBehaviour script in go == null ? new MonoBehaviour[0] : go.GetComponentsInChildren<MonoBehaviour>(true).Where(s => s.gameObject == go).ToArray())
        {
            MethodInfo m = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && method != StoreCallback && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            try
            {
                object[] args = arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
                m.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Engine.ReportException(e.InnerException);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                output.WriteLine("? send " + name + " " + method + " " + arg + Usage);
                return false;
            }
            return true;
        }
        output.WriteLine("no active object " + name + " with " + method);
        return false;
    }

    /// <summary>The active objects so named, in show's order; NAME#N (also after a path) is the N-th of them alone.</summary>
    static IEnumerable<GameObject> Active(string name)
    {
        string[] parts = name.Split('#');
        IEnumerable<GameObject> found = Engine.SceneObjects().Where(go => Named(go, parts[0]) && go.activeInHierarchy);
        return parts.Length == 2 && int.TryParse(parts[1], out int n) ? found.Skip(n - 1).Take(1) : found;
    }

    /// <summary>NAME, or a path PARENT/NAME (as many levels as given) for objects that share a name.</summary>
    static bool Named(GameObject go, string path)
    {
        Transform t = go.transform;
        foreach (string part in path.Split('/').Reverse())
        {
            if (t == null || t.name != part) return false;
            t = t.parent;
        }
        return true;
    }

    static object Convert(string value, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, value);
        if (type == typeof(string)) return value;
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The scene's name, each active button as [NAME] (marked when it can't be tapped), each active
    /// text as NAME: text and slider as NAME: value; what is fully transparent is not on the screen.
    /// </summary>
    public static void Show(TextWriter output)
    {
        output.WriteLine("scene " + Application.loadedLevelName);
        foreach (GameObject go in Engine.SceneObjects().Where(o => o.activeInHierarchy))
        {
            Button button = go.GetComponent<Button>();
            Image image = go.GetComponent<Image>();
            if (button != null && (image == null || image.color.a > 0))
                output.WriteLine("[" + go.name + "]" + (button.interactable ? "" : " (disabled)"));
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && text.color.a > 0) output.WriteLine(go.name + ": " + text.text);
            Slider slider = go.GetComponent<Slider>();
            if (slider != null) output.WriteLine(go.name + ": " + slider.value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
