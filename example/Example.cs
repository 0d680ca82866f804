/*
 * Reads commands line by line and uses them to drive the host engine. Main sets the culture,
 * registers both scenes and starts the engine before the loop, so every command acts on a loaded
 * scene. Do echoes each non-blank line, dispatches on its first word and turns any exception into
 * one error line instead of stopping. Commands that name an object reach it through Active, which
 * sees only active objects. show prints the tree through Show, one line per active object with a
 * bracketed summary of its components.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part. It loads scene 0, then turns each line of standard input
/// into what a player does, and stops at the end of input.
/// </summary>
public static class Example
{
    public static void Main()
    {
        // Parsing and printing use the invariant culture, so "wait 0.5" reads a dot as the decimal
        // point and printed numbers use one, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Do(line);
    }

    public static void Do(string line)
    {
        // Runs of spaces count as one separator, and a blank or all-space line is skipped without
        // an echo.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        Console.WriteLine("> " + line);
        try
        {
            switch (words[0])
            {
                case "wait":
                    // wait S runs Math.Round(S * 60) frames, so "wait 0.5" runs 30 frames.
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    var button = Active<Button>(words[1]);
                    if (button.interactable)
                        button.onClick.Invoke();
                    else
                        Console.WriteLine(words[1] + " is not interactable");
                    break;
                case "scroll":
                    var scrollbar = Active<Scrollbar>(words[1]);
                    scrollbar.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                    // Setting value alone fires no listener, so the event is raised by hand with
                    // the new value.
                    scrollbar.onValueChanged.Invoke(scrollbar.value);
                    break;
                case "key":
                    // The word must match a KeyCode member name exactly, and the key is held for
                    // one frame.
                    Engine.HoldKey(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "goto":
                    // Both the player and the target must be active. The player takes the target's
                    // world position and keeps its own rotation.
                    Active<Transform>("Player").position = Active<Transform>(words[1]).position;
                    break;
                case "show":
                    Console.WriteLine("time scale " + Time.timeScale);
                    Console.WriteLine("prefs " + string.Join(" ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
                    // With a name, only that object's subtree is printed. Otherwise every root is
                    // passed in, active or not, and Show skips the inactive ones.
                    foreach (var root in words.Length > 1 ? new[] { Active<Transform>(words[1]) } : Engine.Roots)
                        Show(root, "");
                    break;
                default:
                    Console.WriteLine("commands: wait S, click NAME, scroll NAME V, key Escape, goto NAME, show [NAME]");
                    break;
            }
        }
        catch (Exception e)
        {
            // A missing word, a bad number or an unknown name ends only this command: "click" with
            // no name makes words[1] throw IndexOutOfRangeException, and its message is printed.
            Console.WriteLine("error: " + e.Message);
        }
    }

    static T Active<T>(string name) where T : Component
    {
        // Throws ArgumentException both when no active object has the name and when that object
        // lacks a T. Find returns the first match in creation order.
        return GameObject.Find(name)?.GetComponent<T>() ?? throw new ArgumentException("no active " + typeof(T).Name + " " + name);
    }

    static void Show(Transform t, string indent)
    {
        // An inactive object is left out together with its whole subtree, even children that are
        // themselves active.
        if (!t.gameObject.activeSelf)
            return;
        var line = indent + t.name;
        if (t.GetComponent<Image>() is Image image)
            line += $" [image{(image.sprite ? " " + image.sprite.name : "")} fill {image.fillAmount:0.00}]";
        if (t.GetComponent<Text>() is Text text)
            line += $" [text \"{text.text}\"]";
        if (t.GetComponent<Button>() is Button button)
            line += button.interactable ? " [button]" : " [button, not interactable]";
        if (t.GetComponent<Scrollbar>() is Scrollbar scrollbar)
            line += $" [scrollbar {scrollbar.value}]";
        if (t.GetComponent<Animation>() is Animation animation)
            line += animation.playing == null ? " [animation stopped]" : $" [animation {animation.playing} {animation.time:0.0} s]";
        if (t.GetComponent<AudioSource>() is AudioSource audio)
            line += $" [audio{(audio.clip ? " " + audio.clip.name : "")} {(audio.enabled ? "on" : "off")} volume {audio.volume}{(audio.isPlaying ? " playing" : "")}]";
        // Positions are printed only for agents and for the Player-tagged object.
        if (t.GetComponent<NavMeshAgent>() != null || t.tag == "Player")
            line += $" [at {t.position}]";
        if (t.GetComponent<LookAtTargetController>()?.Target is Transform target)
            line += $" [facing {t.forward}, target {target.name} at {target.position}]";
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), indent + "  ");
    }
}
