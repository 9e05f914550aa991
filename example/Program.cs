using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// Does the engine's part for the lap scene: builds it from the game's classes, drives the player
/// car round a closed path frame by frame, and sends the lap line its trigger at each pass. Then it
/// loads the scene again, where the best lap's ghost comes back from its file.
/// </summary>
public class Program
{
    const float radius = 50f;
    static GameObject car, lapLine;
    static ghostMonitor monitor;
    static bool fileSaved, replayLoaded;

    static void Main()
    {
        Console.WriteLine("Ghosts and PlayerPrefs in " + Application.persistentDataPath);
        LoadScene();
        Pass();
        foreach (float lapTime in new[] { 8f, 9f, 6f })
        {
            Drive(lapTime);
            float bestLap = PlayerPrefs.GetFloat("BestLap");
            fileSaved = false;
            Pass();
            while (PlayerPrefs.GetFloat("BestLap") != bestLap && !fileSaved)
                Frame();
        }
        Console.WriteLine("-- the scene ends");
        EngineHost.UnloadScene();

        LoadScene();
        Pass();
        Drive(4f);
        EngineHost.UnloadScene();
    }

    static void LoadScene()
    {
        Console.WriteLine("-- the lap scene loads");
        GameObject monitorObject = new GameObject("GhostMonitor");
        monitorObject.tag = "GhostMonitor";
        monitor = monitorObject.AddComponent<ghostMonitor>();
        monitor.onFileSaved += file => fileSaved = true;
        monitor.onReplayLoaded += name => replayLoaded = true;

        car = new GameObject("Player Car");
        car.tag = "PlayerCar";
        car.AddComponent<carController>();
        car.AddComponent<Collider>();
        car.AddComponent<Renderer>().material = new Material { name = "Car Paint" };
        Place(0f);

        lapLine = new GameObject("Lap Line");
        lapLine.SetActive(false);
        ghostGoal goal = lapLine.AddComponent<ghostGoal>();
        goal.trackedObjects = new[] { car };
        goal.bestGhost = new Material { name = "Best Ghost" };
        goal.lastGhost = new Material { name = "Last Ghost" };
        lapLine.AddComponent<Collider>();
        replayLoaded = false;
        lapLine.SetActive(true);
        if (PlayerPrefs.GetString("bestLapFile", " ") != " ")
        {
            while (!replayLoaded)
                Frame();
        }
    }

    /// <summary>
    /// One lap of the circle in lapTime seconds; the ghosts are shown half way round.
    /// </summary>
    static void Drive(float lapTime)
    {
        int frames = Mathf.RoundToInt(lapTime / Time.deltaTime);
        for (int i = 1; i <= frames; i++)
        {
            Place(360f * i / frames);
            Frame();
            if (i == frames / 2)
                ShowCars();
        }
    }

    static void Place(float degrees)
    {
        car.transform.position = Quaternion.Euler(0, degrees, 0) * new Vector3(0, 0, radius);
        car.transform.rotation = Quaternion.Euler(0, degrees + 90f, 0);
    }

    static void Pass()
    {
        Console.WriteLine("-- the car passes the lap line at " + Time.time.ToString("0.00") + " s");
        lapLine.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Frame();
    }

    static void ShowCars()
    {
        Console.WriteLine("   lap time " + car.GetComponent<carController>().time.ToString("0.00") + " s");
        foreach (Renderer r in UnityEngine.Object.FindObjectsOfType<Renderer>())
            Console.WriteLine("   " + r.material.name + " at " + r.transform.position);
    }

    /// <summary>
    /// A frame takes a little real time, as in the game, so the ghost files' writers can finish.
    /// </summary>
    static void Frame()
    {
        EngineHost.Frame();
        Thread.Sleep(1);
    }
}
