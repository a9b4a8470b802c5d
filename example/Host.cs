// The host's commands (wait, click, press, release, key, swipe, touch, tilt, screen, quit): each
// turns into frames of the engine stand-in with the input a player's click, key or finger gives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    /// <summary>Pointer down / up handlers of touch areas, by object name; the scene builders fill it.</summary>
    public static readonly Dictionary<string, (Action down, Action up)> pointerHandlers = new Dictionary<string, (Action, Action)>();

    readonly TextWriter output;

    public Host(TextWriter output) { this.output = output; }

    public void Start() { SceneManager.LoadFirst(0); }

    /// <summary>Destroys the scene, kept objects too, so the scripts' OnDestroy saves run.</summary>
    public void Stop() { Engine.Quit(); }

    /// <summary>Runs one command line; false on quit.</summary>
    public bool Execute(string line)
    {
        // Runs of spaces collapse, and a blank line does nothing and keeps the loop going.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // A missing argument becomes the empty string, which float.Parse rejects with an
        // exception, so wait and tilt need a number.
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "quit": return false;
            case "wait": Engine.RunSeconds(Number(argument)); break;
            case "click": Click(argument); break;
            case "press": Pointer(argument, true); break;
            case "release": Pointer(argument, false); break;
            case "key": Key(argument); break;
            case "swipe": Swipe(argument); break;
            case "touch": Touch(words); break;
            // Only gravity's x is replaced; y and z keep their values.
            case "tilt": Input.gyro.gravity = new Vector3(Number(argument), Input.gyro.gravity.y, Input.gyro.gravity.z); break;
            case "screen": output.Write(ScreenText()); break;
            default: output.WriteLine("unknown command: " + words[0]); break;
        }
        return true;
    }

    /// <summary>
    /// Invariant culture, so 0.5 parses the same whatever the machine's locale.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>Inside the screen and not scaled to nothing.</summary>
    static bool OnScreen(GameObject go)
    {
        // lossyScale includes the parents' scale, so a zero-scaled parent puts all its children
        // off screen.
        Vector3 scale = go.transform.lossyScale;
        if (scale.x == 0f || scale.y == 0f) return false;
        Vector3 p = go.transform.position;
        // Only the pivot is tested, with inclusive bounds. A button at its start point x = -300
        // counts as off screen.
        return p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
    }

    /// <summary>Why NAME's button can't be clicked now, or null when it can.</summary>
    public static string Unclickable(string name)
    {
        // GameObject.Find sees only active objects.
        GameObject go = GameObject.Find(name);
        if (go == null) return "no active object named " + name;
        Button button = go.GetComponent<Button>();
        if (button == null) return name + " has no button";
        if (!OnScreen(go)) return name + " is not on screen";
        if (!button.interactable || !button.enabled) return name + " is not interactable";
        return null;
    }

    /// <summary>Invokes the button on NAME when it is active, on screen and interactable, then runs a frame.</summary>
    public bool Click(string name)
    {
        string why = Unclickable(name);
        if (why != null)
        {
            output.WriteLine("click " + name + ": " + why);
            return false;
        }
        // Found again by name. It is the object just checked as long as no other active object
        // shares the name.
        GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
        // Runs one frame after the click so its effects show before the next command.
        Engine.RunFrame();
        return true;
    }

    void Pointer(string name, bool down)
    {
        GameObject go = GameObject.Find(name);
        if (go == null || !pointerHandlers.TryGetValue(name, out var handlers))
        {
            output.WriteLine((down ? "press " : "release ") + name + ": no active touch area named " + name);
            return;
        }
        (down ? handlers.down : handlers.up)();
        Engine.RunFrame();
    }

    void Key(string name)
    {
        if (!Enum.TryParse(name, out KeyCode key))
        {
            output.WriteLine("key: unknown key " + name);
            return;
        }
        // Press and release fall in separate frames, so each is seen in a frame of its own.
        Input.PressKey(key);
        Engine.RunFrame();
        Input.ReleaseKey(key);
        Engine.RunFrame();
    }

    void Swipe(string direction)
    {
        Vector2 step;
        switch (direction)
        {
            case "left": step = new Vector2(-50f, 0f); break;
            case "right": step = new Vector2(50f, 0f); break;
            case "up": step = new Vector2(0f, 50f); break;
            case "down": step = new Vector2(0f, -50f); break;
            default: output.WriteLine("swipe: left, right, up or down"); return;
        }
        // Starts at the screen centre and takes four steps of 50. A right swipe ends 200 to the
        // right after six frames.
        Vector2 position = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Input.AddTouch(position, TouchPhase.Began);
        Engine.RunFrame();
        for (int i = 0; i < 4; i++)
        {
            position = new Vector2(position.x + step.x, position.y + step.y);
            Input.AddTouch(position, TouchPhase.Moved);
            Engine.RunFrame();
        }
        Input.AddTouch(position, TouchPhase.Ended);
        Engine.RunFrame();
    }

    void Touch(string[] words)
    {
        // words[0] is "touch" itself, so X, Y and phase make four words. The phase is matched
        // case-insensitively.
        if (words.Length < 4 || !Enum.TryParse(words[3], true, out TouchPhase phase))
        {
            output.WriteLine("touch X Y began|moved|ended");
            return;
        }
        Input.AddTouch(new Vector2(Number(words[1]), Number(words[2])), phase);
        Engine.RunFrame();
    }

    /// <summary>What the screen shows, in the format of the screen command; a fully transparent text or image shows nothing.</summary>
    public static string ScreenText()
    {
        // Separate writers group the output as UI lines, then text meshes, then sounds, then the
        // player, whatever the hierarchy order.
        StringWriter ui = new StringWriter(), meshes = new StringWriter(), sounds = new StringWriter(), player = new StringWriter();
        foreach (GameObject root in Engine.RootObjects()) Describe(root, ui, meshes, sounds, player);
        return "scene " + SceneManager.GetActiveScene().buildIndex + "\n" + ui + meshes + sounds + player;
    }

    static void Describe(GameObject go, TextWriter ui, TextWriter meshes, TextWriter sounds, TextWriter player)
    {
        // An inactive object hides its whole subtree, sounds and player included.
        if (!go.activeInHierarchy) return;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        // A button is listed whatever its alpha, and a text by its own alpha. An image counts only
        // when the object has no Text.
        bool seen = button != null || (text != null && text.color.a > 0f) || (text == null && image != null && image.color.a > 0f);
        if (seen && OnScreen(go))
        {
            // A fill under 1 prints with two decimals, so 0.5 shows as "[fill 0.50]".
            if (button != null) ui.WriteLine(go.name + (button.interactable && button.enabled ? " [button]" : " [button, not clickable]"));
            else if (text != null) ui.WriteLine(go.name + ": " + text.text);
            else if (image.fillAmount < 1f) ui.WriteLine(go.name + " [fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "]");
            else ui.WriteLine(go.name);
        }
        TextMesh mesh = go.GetComponent<TextMesh>();
        // Text meshes are listed whether or not they are on screen.
        if (mesh != null) meshes.WriteLine(go.name + ": " + mesh.text);
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio != null && audio.isPlaying) sounds.WriteLine("playing " + go.name + ": " + audio.clip.name);
        if (go.tag == "Player") player.WriteLine("Player at " + go.transform.position);
        // Depth-first, with children in sibling order.
        for (int i = 0; i < go.transform.childCount; i++) Describe(go.transform.GetChild(i).gameObject, ui, meshes, sounds, player);
    }
}
