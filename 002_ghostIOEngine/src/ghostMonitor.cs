/*
 * startMonitoring starts sampling in FixedUpdate, and stopMonitoring hands the samples to
 * io.cacheReplay under a name. saveMonitoring asks io to write that cached replay; Update then
 * writes a .ghst index of io's file names and raises onFileSaved. loadReplayFromFile fills io's
 * cache from such an index, and Update raises onReplayLoaded. startReplay then spawns one stripped
 * copy per recorded object, which Update advances by Time.deltaTime.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using ghostIOEngine;

/// <summary>
/// Records the transforms of the objects it is given, caches and saves recordings through ghostIO,
/// and replays cached recordings as ghosts. ghostIO reports from its worker threads, so its reports
/// are taken up in Update.
/// </summary>
public class ghostMonitor : MonoBehaviour
{
    public delegate void onSaveToSingleFile(string fileName);
    public delegate void onCacheFromFile(string name);
    public event onSaveToSingleFile onFileSaved;
    public event onCacheFromFile onReplayLoaded;

    /// <summary>
    /// A sample is kept every skipStep fixed frames. Zero makes the modulo in FixedUpdate throw
    /// DivideByZeroException.
    /// </summary>
    public int skipStep = 3;

    ghostIO io;
    GameObject[] monitoredObjects;
    List<ghostStruct>[] tracedMovements;
    bool monitoring;
    int fixedFrame;
    string savingName;
    volatile bool ioSaved;
    /// <summary>
    /// Null means no new load to report; Update clears it after raising onReplayLoaded.
    /// </summary>
    volatile string ioLoaded;
    List<Ghost> ghosts = new List<Ghost>();

    class Ghost
    {
        public GameObject ghostObject;
        public List<ghostStruct> track;
        public float stepTime, time;
        public bool loop;
    }

    void Awake()
    {
        io = new ghostIO();
        io.dataPath = Application.persistentDataPath;
        // Creating Files also creates the Ghosts folder that Update writes .ghst indexes into;
        // existing folders are left as they are.
        Directory.CreateDirectory(io.dataPath + "/Ghosts/Files");
        io.onSaved += name => ioSaved = true;
        io.onLoad += name => ioLoaded = name;
    }

    public void startMonitoring(GameObject[] objects)
    {
        monitoredObjects = objects;
        // Each object's samples go to the list at the same index as in monitoredObjects. Calling
        // again discards an earlier recording that was not cached.
        tracedMovements = objects.Select(o => new List<ghostStruct>()).ToArray();
        fixedFrame = 0;
        monitoring = true;
    }

    public bool isMonitoring()
    {
        return monitoring;
    }

    public void stopMonitoring(string name)
    {
        monitoring = false;
        // Must follow startMonitoring, or monitoredObjects is null. The sample period stored is
        // skipStep times the current Time.fixedDeltaTime.
        io.cacheReplay(name, monitoredObjects.Length, monitoredObjects, tracedMovements, monitoredObjects.Select(o => o.name).ToArray(), skipStep, Time.fixedDeltaTime);
    }

    public void saveMonitoring(string name)
    {
        savingName = name;
        // Cleared before the request, so a flag left from an earlier save cannot start the index
        // write early.
        ioSaved = false;
        io.saveReplayFromCache(name);
    }

    /// <summary>
    /// Reads a file written by saveMonitoring; each track goes back to the object named in its file.
    /// </summary>
    public void loadReplayFromFile(string file)
    {
        string[] files = File.ReadAllLines(file);
        GameObject[] objects = files.Select(f => GameObject.Find(getObjectName(f))).ToArray();
        // Cleared before the request, so Update reports only this load.
        ioLoaded = null;
        io.loadToCacheFromFile(file, files, objects);
    }

    string getObjectName(string file)
    {
        // Adding 7 skips "_[name]": for "a_[name]Car_[step]3", start is 8 and the length is 11 - 8
        // = 3, which gives "Car".
        int start = file.LastIndexOf("_[name]") + 7;
        return file.Substring(start, file.LastIndexOf("_[step]") - start);
    }

    public void startReplay(string name, bool loop, Material material)
    {
        ghostCache replay = io.readFromCache(name);
        for (int i = 0; i < replay._objectsCount; i++)
        {
            GameObject ghostObject = Instantiate(replay.ghostObjects[i]);
            foreach (Component c in ghostObject.GetComponentsInChildren<Component>())
            {
                // Scripts and colliders are removed, so the copy neither runs game logic nor
                // collides with anything.
                if (c is MonoBehaviour || c is Collider)
                    Destroy(c);
            }
            foreach (Renderer r in ghostObject.GetComponentsInChildren<Renderer>())
                r.material = material;
            // stepTime is the recorded sample period: a skipStep of 3 at 0.02 s gives 0.06 s per
            // sample.
            Ghost ghost = new Ghost { ghostObject = ghostObject, track = replay.tracedMovements[i], stepTime = replay.skipStep * replay.fixedTime, loop = loop };
            ghosts.Add(ghost);
            // Placing the ghost on its first sample right away keeps it from showing at the copied
            // object's position for a frame.
            moveGhost(ghost);
        }
    }

    public void stopReplay()
    {
        foreach (Ghost ghost in ghosts)
            Destroy(ghost.ghostObject);
        ghosts.Clear();
    }

    void FixedUpdate()
    {
        if (!monitoring)
            return;
        if (fixedFrame % skipStep == 0)
        {
            for (int i = 0; i < monitoredObjects.Length; i++)
                tracedMovements[i].Add(new ghostStruct(monitoredObjects[i].transform));
        }
        fixedFrame++;
    }

    void Update()
    {
        if (savingName != null && ioSaved)
        {
            // The index lists io.getFileNames() as it is now, one path per line, which is the
            // format loadReplayFromFile reads back.
            string file = io.dataPath + "/Ghosts/" + savingName + ".ghst";
            File.WriteAllLines(file, io.getFileNames());
            savingName = null;
            if (onFileSaved != null)
                onFileSaved(file);
        }
        // Read once into a local, because io's callback can write the field between the check and
        // its use.
        string loaded = ioLoaded;
        if (loaded != null)
        {
            ioLoaded = null;
            if (onReplayLoaded != null)
                onReplayLoaded(loaded);
        }
        foreach (Ghost ghost in ghosts)
        {
            ghost.time += Time.deltaTime;
            moveGhost(ghost);
        }
    }

    void moveGhost(Ghost ghost)
    {
        // With a stepTime of 0.06 and a time of 0.13, this gives sample 2. Ghosts jump between
        // samples with no blending.
        int i = (int)(ghost.time / ghost.stepTime);
        if (i >= ghost.track.Count && ghost.loop)
        {
            ghost.time = 0;
            i = 0;
        }
        // A ghost that does not loop stays on its last sample. An empty track makes the index -1,
        // which throws.
        ghostStruct sample = ghost.track[System.Math.Min(i, ghost.track.Count - 1)];
        ghost.ghostObject.transform.position = new Vector3(sample.posx, sample.posy, sample.posz);
        ghost.ghostObject.transform.rotation = sample.rot;
        ghost.ghostObject.transform.localScale = new Vector3(sample.scalex, sample.scaley, sample.scalez);
    }
}
