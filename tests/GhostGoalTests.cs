/*
 * Runs a lap-timing scene. A ghostGoal on the lap line times the player car, keeps the best lap in
 * PlayerPrefs, spawns replay ghosts and saves the best lap to a file. Lap moves the car and
 * triggers the line. WaitFor runs frames until the file writer's message appears in printed, which
 * collects the text Printed returns from every step. The second test unloads and reloads the scene
 * to check that the saved lap is read back and replayed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class GhostGoalTests : SceneTest
{
    GameObject car, lapLine;
    /// <summary>
    /// All output so far. WaitFor searches this, so each step appends to it instead of replacing
    /// it.
    /// </summary>
    string printed = "";

    void LoadScene()
    {
        GameObject monitor = new GameObject("GhostMonitor");
        monitor.tag = "GhostMonitor";
        monitor.AddComponent<ghostMonitor>();
        car = new GameObject("Player Car");
        car.tag = "PlayerCar";
        car.AddComponent<carController>();
        car.AddComponent<Collider>();
        car.AddComponent<Renderer>();
        lapLine = new GameObject("Lap Line");
        // The lap line is set up while inactive and activated only inside Printed. Its activation
        // therefore sees the configured fields, and anything it prints is captured.
        lapLine.SetActive(false);
        ghostGoal goal = lapLine.AddComponent<ghostGoal>();
        goal.trackedObjects = new[] { car };
        goal.bestGhost = new Material { name = "best" };
        goal.lastGhost = new Material { name = "last" };
        printed += Printed(() => lapLine.SetActive(true));
    }

    /// <summary>
    /// Drives the car one unit along x a frame, then passes the lap line.
    /// </summary>
    void Lap(int frames)
    {
        printed += Printed(() =>
        {
            for (int i = 0; i < frames; i++)
            {
                car.transform.position = car.transform.position + new Vector3(1, 0, 0);
                EngineHost.Frame();
            }
            lapLine.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        });
    }

    /// <summary>
    /// Frames that take a little real time, as the game's do, until the ghost files' writers report.
    /// </summary>
    void WaitFor(string message)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!printed.Contains(message) && watch.ElapsedMilliseconds < 10000)
        {
            printed += Printed(EngineHost.Frame);
            Thread.Sleep(1);
        }
        Assert.Contains(message, printed);
    }

    Renderer[] Ghosts()
    {
        // Leaves out the player car's own Renderer and sorts the ghosts by material name, so tests
        // can compare them as best, then last.
        return UnityEngine.Object.FindObjectsOfType<Renderer>().Where(r => r.gameObject != car).OrderBy(r => r.material.name).ToArray();
    }

    [Fact]
    public void ANewBestLapIsSavedAndReplayedAndASlowerLapReplaysBoth()
    {
        LoadScene();
        // Lap(0) only crosses the line to start timing. The 50-frame lap after it is timed at 1
        // second.
        Lap(0);
        Lap(50);
        Assert.Equal(1f, PlayerPrefs.GetFloat("BestLap"), 3);
        Renderer best = Assert.Single(Ghosts());
        Assert.Equal("best", best.material.name);
        // The ghost has the car's Renderer but neither its Collider nor its carController.
        Assert.Null(best.GetComponent<Collider>());
        Assert.Null(best.GetComponent<carController>());

        WaitFor("ghost file is saved");
        string file = Application.persistentDataPath + "/Ghosts/bestLap.ghst";
        Assert.Contains(file + " ghost file is saved", printed);
        // bestLap.ghst holds a single line, the path of another file that must exist.
        Assert.True(File.Exists(Assert.Single(File.ReadAllLines(file))));

        // An 80-frame lap is slower, so BestLap stays at 1 and a last-lap ghost joins the best
        // one.
        Lap(80);
        Assert.Equal(1f, PlayerPrefs.GetFloat("BestLap"), 3);
        Assert.Equal(new[] { "best", "last" }, Ghosts().Select(r => r.material.name));
    }

    [Fact]
    public void TheNextSceneLoadsTheBestLapFromItsFileAndReplaysIt()
    {
        LoadScene();
        Lap(0);
        Lap(50);
        WaitFor("ghost file is saved");
        EngineHost.UnloadScene();

        // Drops the first scene's output, so the load message is looked for only in the reloaded
        // scene.
        printed = "";
        LoadScene();
        WaitFor("bestLap ghost file is loaded");
        Lap(0);
        Frames(31);
        // Samples were taken every third fixed frame, the first after one unit of driving.
        Assert.Equal(31f, Assert.Single(Ghosts()).transform.position.x);
        Assert.Equal("best", Ghosts()[0].material.name);
    }
}
