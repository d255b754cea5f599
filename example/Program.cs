/*
 * The start: does the engine's part for the game. It loads the splash scene, then reads a
 * player's commands, one a line, from standard input until its end:
 *   wait S             the game runs S seconds (60 frames a second)
 *   tap OBJECT METHOD  a button press: METHOD is called on the scripts of the named object
 *   open OBJECT        a button that opens a panel (the named object)
 *   drag X Y           the finger down, or moving, to screen point X, Y
 *   release            the finger lifted
 *   key NAME           a key pressed for one frame (Escape is the phone's back key)
 *   show               the loaded level, the time scale and each active object
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    static PointerEventData pointer;
    static IDragHandler dragged;

    public static void Main()
    {
        Scenes.Load(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Run(line);
            if (output != "")
            {
                Console.WriteLine(output);
            }
        }
    }

    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length == 0 ? "" : words[0] + " " + words.Length)
            {
                case "wait 2": Wait(Number(words[1])); return "";
                case "tap 3": Tap(words[1], words[2]); return "";
                case "open 2": Open(words[1]); return "";
                case "drag 3": Drag(Number(words[1]), Number(words[2])); return "";
                case "release 1": Release(); return "";
                case "key 2": Key(Enum.Parse<KeyCode>(words[1])); return "";
                case "show 1": return Show();
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is KeyNotFoundException)
        {
        }
        return "can't read: " + line;
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.frameTime); i++)
        {
            Engine.Frame();
        }
    }

    // A button's press and the frame it falls in.
    public static void Tap(string objectName, string method)
    {
        Scenes.Named(objectName).SendMessage(method);
        Engine.Frame();
    }

    public static void Open(string objectName)
    {
        Scenes.Named(objectName).SetActive(true);
        Engine.Frame();
    }

    // The finger goes down where it is first dragged: the drag handler there (on the UI object
    // under it, or its nearest parent with one) gets OnDrag for each move, 20 pixels a frame at
    // most, and OnPointerUp on release, as the engine's event system sends them.
    public static void Drag(float x, float y)
    {
        Vector2 to = new Vector2(x, y);
        if (!Input.mouseHeld)
        {
            pointer = new PointerEventData(EventSystem.current) { position = to };
            List<RaycastResult> hits = new List<RaycastResult>();
            EventSystem.current?.RaycastAll(pointer, hits);
            dragged = null;
            for (Transform t = hits.FirstOrDefault().gameObject?.transform; t != null && dragged == null; t = t.parent)
            {
                dragged = t.GetComponent<IDragHandler>();
            }
            (dragged as IPointerDownHandler)?.OnPointerDown(pointer);
            Input.mouseHeld = true;
        }
        Vector2 from = pointer.position;
        int steps = Math.Max(1, (int)Math.Ceiling((to - from).magnitude / 20));
        for (int i = 1; i <= steps; i++)
        {
            pointer.position = from + (to - from) * ((float)i / steps);
            Input.mousePosition = pointer.position;
            dragged?.OnDrag(pointer);
            Engine.Frame();
        }
    }

    public static void Release()
    {
        Input.mouseHeld = false;
        Input.mouseUp = true;
        (dragged as IPointerUpHandler)?.OnPointerUp(pointer);
        dragged = null;
        Engine.Frame();
    }

    public static void Key(KeyCode key)
    {
        Input.keyDown = key;
        Engine.Frame();
    }

    public static string Show()
    {
        List<string> lines = new List<string> { $"level {Application.loadedLevel}, time scale {Time.timeScale}" };
        foreach (GameObject g in Object.FindObjectsOfType<GameObject>())
        {
            Text text = g.GetComponent<Text>();
            lines.Add($"{g.name}{(g.tag == "Untagged" ? "" : " [" + g.tag + "]")} {(Vector2)g.transform.position}"
                      + (text == null ? "" : $" \"{text.text}\""));
        }
        return string.Join("\n", lines);
    }
}
