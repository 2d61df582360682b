using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene 0 afresh and plays it with the mouse, as the example does.
public abstract class TempleTest {
    readonly StringWriter console = new StringWriter();

    protected TempleTest() {
        Console.SetOut(console);
        Play.Start();
    }

    // What the game printed: sounds and log lines.
    protected string Printed => console.ToString();

    protected static GameObject Find(string name) {
        return Engine.Objects.First(g => g.name == name);
    }

    protected static T Get<T>(string name) {
        return Find(name).GetComponent<T>();
    }

    protected static void Click(params string[] names) {
        foreach(string name in names) {
            Vector3 position = Find(name).transform.position;
            Play.Click(position.x, position.y);
        }
    }

    // Starts from the main menu, dismisses the intro and, past the first room, goes in through the
    // door's own call.
    protected static void Enter(int room) {
        Play.Click(0, 0);
        Play.Wait(1.5f);
        Play.Click(-4, 2.5f);
        if(room > 1) {
            WorldManager.Instance.LoadNextRoom(Find("Room" + room));
            Play.Wait(1);
        }
    }

    protected static string Shown => Find("TextPanel").activeInHierarchy ? Get<UnityEngine.UI.Text>("DescriptionText").text : null;

    protected static bool Has(string milestone) {
        return WorldManager.Instance.CheckMilestone(milestone);
    }

    // Room 2: the handle into the lever, then the lever pulled down.
    protected static void PullLever() {
        Play.Drag(-3, -2, -1.5f, 1);
        Play.Drag(-1.5f, 1, -1.5f, -1);
        Play.Wait(0.1f);
    }

    // Room 6: the wheel turned from one of its points (0 top, 1 left, 2 bottom, 3 right) by quarter
    // turns, counter-clockwise, or clockwise when negative.
    protected static void TurnWheel(int from, int quarters) {
        float[] x = { -3, -3.75f, -3, -2.25f }, y = { 0.75f, 0, -0.75f, 0 };
        int[] at = Enumerable.Range(0, Math.Abs(quarters) + 1).Select(i => ((from + Math.Sign(quarters) * i) % 4 + 4) % 4).ToArray();
        Play.Drag(at.SelectMany(i => new[] { x[i], y[i] }).ToArray());
    }
}
