/*
 * The engine's part at run time: loads scene 0, turns mouse commands in world coordinates into frames
 * of the engine, and prints the screen as text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play {
    const int FramesAStep = 4;

    public static void Start() {
        Engine.Register(0, Temple.Build);
        Engine.SetMouse(Vector3.zero, false);
        Screen.SetResolution(1280, 720, false);
        SceneManager.LoadScene(0);
        Engine.Frame();
        Engine.Frame();
    }

    // A line of standard input; false, with a line that says so, when it is no command.
    public static bool Run(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = new float[Math.Max(words.Length - 1, 0)];
        bool parsed = words.Skip(1).Select((w, i) => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])).All(ok => ok);
        string command = words.FirstOrDefault();
        if(parsed && command == "click" && numbers.Length == 2) {
            Click(numbers[0], numbers[1]);
        }else if(parsed && command == "drag" && numbers.Length >= 4 && numbers.Length % 2 == 0) {
            Drag(numbers);
        }else if(parsed && command == "wait" && numbers.Length == 1) {
            Wait(numbers[0]);
        }else {
            Console.WriteLine("not a command: " + line + " (click X Y, drag X1 Y1 X2 Y2 ..., wait S)");
            return false;
        }
        return true;
    }

    // Button 0 held for one frame, then released for one.
    public static void Click(float x, float y) {
        Hold(x, y, true);
        Hold(x, y, false);
    }

    // Held at the first point, moved in straight steps through the others, released at the last.
    public static void Drag(params float[] points) {
        Hold(points[0], points[1], true);
        for(int i = 2; i < points.Length; i += 2) {
            for(int step = 1; step <= FramesAStep; step++) {
                float t = (float)step / FramesAStep;
                Hold(points[i - 2] + (points[i] - points[i - 2]) * t, points[i - 1] + (points[i + 1] - points[i - 1]) * t, true);
            }
        }
        Hold(points[points.Length - 2], points[points.Length - 1], false);
    }

    public static void Wait(float seconds) {
        for(int frames = Mathf.RoundToInt(seconds / Time.deltaTime); frames > 0; frames--) {
            Engine.Frame();
        }
    }

    // One frame with the mouse at a world point.
    public static void Hold(float x, float y, bool held) {
        Engine.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x, y)), held);
        Engine.Frame();
    }

    public static string View() {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine(string.Format("ui {0} | game {1} | cursor {2} | room {3}", UIManager.Instance.CurrentMode, Game.Instance.CurrentMode,
            CursorDrawer.Instance.CurrentMode, WorldManager.Instance.CurrentLevel.name));
        foreach(GameObject g in Engine.Objects.Where(o => o.activeInHierarchy)) {
            Text text = g.GetComponent<Text>();
            if(text != null) {
                screen.AppendLine("  \"" + text.text + "\"");
            }
            InteractiveEntity entity = g.GetComponent<InteractiveEntity>();
            if(entity != null) {
                Animator animator = g.GetComponent<Animator>();
                screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} ({1}, {2}) {3}{4}{5}{6}", g.name, g.transform.position.x, g.transform.position.y,
                    entity.InteractionMode, entity.Usable ? " usable" : "",
                    string.Concat(animator.Bools.Where(b => b.Value).Select(b => " " + b.Key)), string.Concat(animator.Triggers.Select(t => " !" + t))));
            }
        }
        screen.AppendLine("milestones: " + string.Join(", ", WorldManager.Instance.MilestonesCompleted.Distinct()));
        return screen.ToString();
    }
}
