// The start: fills the asset table and runs the player loop from "FirstScene" until the game quits.
// It plays the user too: each line typed is a tap on a screen's button, given as
// "<Component> <Method> [argument]" (e.g. "UILoginThirdSdk OnClickThirdSdkLogin"; "UIRoomItem#2" is the
// second of several shown), or "key Escape".
// "type <Component> <field> <text>" types into an input (or picks in a popup list), "state <UI_STATE>"
// opens a window that no button of this build leads to (the account windows), "touch <x> <y>" touches
// the screen for a frame, and "screens" lists the screens shown.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Player
{
    public static void Main(string[] args)
    {
        AssetTable.Fill();
        new Thread(ReadUser) { IsBackground = true }.Start();
        PlayerLoop.Post(() => UnityEngine.Object.DontDestroyOnLoad(new GameObject("ScreenWatcher").AddComponent<ScreenWatcher>()));
        PlayerLoop.Run("FirstScene");
    }

    static void ReadUser()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            PlayerLoop.Post(() => Do(words));
        }
    }

    static void Do(string[] words)
    {
        if (words[0] == "key" && words.Length > 1) { Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); return; }
        if (words[0] == "touch" && words.Length > 2)
        {
            Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(float.Parse(words[1]), float.Parse(words[2])) });
            return;
        }
        if (words[0] == "screens") { PlayerLoop.Print("Screens: " + ScreenWatcher.Shown()); return; }
        if (words[0] == "state" && words.Length > 1) { UIStateManage.SetState((UI_STATE)Enum.Parse(typeof(UI_STATE), words[1])); return; }
        if (words[0] == "type" && words.Length > 2)
        {
            string[] rest = words[2].Split(new[] { ' ' }, 2);
            Type(words[1], rest[0], rest.Length > 1 ? rest[1] : string.Empty);
            return;
        }
        if (words.Length < 2) return;
        MonoBehaviour target = Shown(words[0]);
        if (target == null) { PlayerLoop.Print("No " + words[0] + " is shown"); return; }
        PlayerLoop.Call(target, words[1], words.Length > 2 ? words[2] : null);
    }

    /// <summary>The shown component of that name; "Name#n" is the n-th of them in the order the screen lists them.</summary>
    static MonoBehaviour Shown(string name)
    {
        string[] parts = name.Split('#');
        int n = parts.Length > 1 && int.TryParse(parts[1], out int i) ? i : 1;
        return UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(m => m.GetType().Name == parts[0]).ElementAtOrDefault(n - 1);
    }

    /// <summary>Types text into a screen's input field, picks it in a popup list, or drags a slider to it.</summary>
    public static void Type(string component, string field, string text)
    {
        MonoBehaviour target = Shown(component);
        object box = target?.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.GetValue(target);
        if (box is UIInput input) input.value = text;
        else if (box is UIPopupList list) list.value = text;
        else if (box is UIProgressBar bar) bar.value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        else PlayerLoop.Print("No input " + component + "." + field);
    }
}

/// <summary>Prints the screens that are shown each time that set changes.</summary>
public class ScreenWatcher : MonoBehaviour
{
    string last = string.Empty;

    public static string Shown()
    {
        return string.Join(", ", FindObjectsOfType<UIState>().Where(s => s.m_child != null && s.m_child.gameObject.activeInHierarchy)
            .Select(s => s.GetType().Name).OrderBy(n => n));
    }

    void LateUpdate()
    {
        string now = Shown();
        if (now != last) { last = now; PlayerLoop.Print("Screens shown: " + (now.Length == 0 ? "none" : now)); }
    }
}
