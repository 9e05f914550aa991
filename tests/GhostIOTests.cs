/*
 * Tests ghostIO on its own. Tracks of transform samples are cached under a name, saved as one file
 * per object under Ghosts/Files, and read back into a ghostCache stored under the best file's
 * name. Saving and loading finish asynchronously and report through the onSaved and onLoad
 * callbacks. The helpers therefore spin for up to five seconds until a callback has run before
 * they assert. Record gives the same three samples every time for a given object, so it serves
 * both as input and as the expected track after a load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ghostIOEngine;
using UnityEngine;
using Xunit;

public class GhostIOTests : SceneTest
{
    /// <summary>
    /// These two values go with a replay: they appear in each file name and come back as skipStep
    /// and fixedTime after loading.
    /// </summary>
    const int Step = 5;
    const float Fixed = 0.0125f;

    static ghostIO NewIO()
    {
        ghostIO io = new ghostIO();
        io.dataPath = Application.persistentDataPath;
        // Creates the Ghosts/Files folder where tests look for saved files and write notes.txt.
        Directory.CreateDirectory(io.dataPath + "/Ghosts/Files");
        return io;
    }

    static List<ghostStruct> Record(GameObject obj)
    {
        List<ghostStruct> track = new List<ghostStruct>();
        for (int i = 0; i < 3; i++)
        {
            // Position x starts at the character code of the name's first letter, so Truck, Van,
            // Bus and Car each get a different track. Every component also changes with the sample
            // index.
            obj.transform.position = new Vector3(obj.name[0] + i, 2 * i, -i);
            obj.transform.rotation = Quaternion.Euler(30 * i, 100 + 50 * i, -40 * i);
            obj.transform.localScale = new Vector3(1, 1 + i, 2);
            track.Add(new ghostStruct(obj.transform));
        }
        return track;
    }

    static void Cache(ghostIO io, string name, params GameObject[] objs)
    {
        // Passes one track per object, in the same order as the objects and their names.
        io.cacheReplay(name, objs.Length, objs, objs.Select(Record).ToArray(), objs.Select(o => o.name).ToArray(), Step, Fixed);
    }

    static List<string> Save(ghostIO io, string name, params GameObject[] objs)
    {
        string saved = null;
        io.onSaved += n => saved = n;
        Cache(io, name, objs);
        io.saveReplayFromCache(name);
        Assert.True(SpinWait.SpinUntil(() => saved != null, 5000));
        Assert.Equal(name, saved);
        // Returns the files this save wrote, one per object.
        return io.getFileNames();
    }

    static void SameTrack(List<ghostStruct> expected, List<ghostStruct> actual)
    {
        Assert.Equal(expected.Count, actual.Count);
        for (int i = 0; i < expected.Count; i++)
        {
            ghostStruct e = expected[i], a = actual[i];
            Assert.Equal(new[] { e.posx, e.posy, e.posz, e.scalex, e.scaley, e.scalez }, new[] { a.posx, a.posy, a.posz, a.scalex, a.scaley, a.scalez });
            // Rotations are compared by the absolute dot product of the quaternions. This accepts
            // q and -q, which are the same rotation, and allows small rounding.
            Assert.True(Math.Abs(e.rot.x * a.rot.x + e.rot.y * a.rot.y + e.rot.z * a.rot.z + e.rot.w * a.rot.w) > 0.9999f);
        }
    }

    static ghostCache Load(ghostIO io, List<string> files, GameObject[] objects)
    {
        string loaded = null;
        io.onLoad += n => loaded = n;
        // The cache entry is read back under best, which is the file name without its folder or
        // extension.
        io.loadToCacheFromFile(io.dataPath + "/Ghosts/best.ghst", files.ToArray(), objects);
        Assert.True(SpinWait.SpinUntil(() => loaded != null, 5000));
        Assert.Equal("best", loaded);
        return io.readFromCache("best");
    }

    [Fact]
    public void SaveWritesAFileNamedWithObjectStepAndFixedTime()
    {
        ghostIO io = NewIO();
        string file = Assert.Single(Save(io, "lap", new GameObject("Truck")));
        // The name holds the object's name, the step and the fixed time, followed by more text the
        // test does not check.
        Assert.StartsWith(io.dataPath + "/Ghosts/Files/_[name]Truck_[step]5_[fixed]0.0125_", file);
        Assert.True(File.Exists(file));
    }

    [Fact]
    public void LoadReadsTheSavedTrackWithStepAndFixedTime()
    {
        ghostIO io = NewIO();
        GameObject truck = new GameObject("Truck");
        List<string> files = Save(io, "lap", truck);
        ghostCache replay = Load(io, files, new[] { truck });
        Assert.Same(truck, Assert.Single(replay.ghostObjects));
        SameTrack(Record(truck), replay.tracedMovements[0]);
        Assert.Equal(Step, replay.skipStep);
        Assert.Equal(Fixed, replay.fixedTime);
        // The loader has closed the file, so it can be opened alone.
        new FileStream(files[0], FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
    }

    [Fact]
    public void SaveAndLoadAreReportedOnceEveryFileIsDone()
    {
        ghostIO io = NewIO();
        GameObject[] objs = { new GameObject("Truck"), new GameObject("Van") };
        // 200,000 copies of one sample make the Truck file far larger than Van's three samples, so
        // the two writes finish at different times.
        List<ghostStruct> longTrack = Enumerable.Repeat(new ghostStruct(objs[0].transform), 200000).ToList();
        int savedFiles = 0;
        // Records how many files ghostIO lists at the moment onSaved fires. The test expects both.
        io.onSaved += n => savedFiles = io.getFileNames().Count;
        io.cacheReplay("lap", 2, objs, new[] { longTrack, Record(objs[1]) }, new[] { "Truck", "Van" }, Step, Fixed);
        io.saveReplayFromCache("lap");
        Assert.True(SpinWait.SpinUntil(() => savedFiles != 0, 5000));
        Assert.Equal(2, savedFiles);

        int loadedTracks = 0;
        // Counts the tracks filled in when onLoad fires. A report made before both reads finished
        // would count fewer than 2.
        io.onLoad += n => loadedTracks = io.readFromCache(n).tracedMovements.Count(t => t != null);
        // false sorts before true, so Truck's file comes first and Van's last, matching the order
        // of objs.
        io.loadToCacheFromFile("best.ghst", io.getFileNames().OrderBy(f => f.Contains("_[name]Van_")).ToArray(), objs);
        Assert.True(SpinWait.SpinUntil(() => loadedTracks != 0, 5000));
        Assert.Equal(2, loadedTracks);
    }

    [Fact]
    public void ListsTheSavedGhostFiles()
    {
        ghostIO io = NewIO();
        GameObject car = new GameObject("Car");
        List<string> saved = Save(io, "lap", car, new GameObject("Van"));
        // A file that is not a ghost file, placed in the same folder, must not be listed.
        File.WriteAllText(io.dataPath + "/Ghosts/Files/notes.txt", "");
        Assert.Equal(saved.OrderBy(f => f), io.getAvailableGhosts().OrderBy(f => f));
        // The data path holds "Car" too; only the file's name counts.
        Assert.Equal(saved.Where(f => f.Contains("_[name]Car_")), io.getAvailableGhosts(car));
    }

    [Fact]
    public void ClearCacheForgetsTheNamesCachedBefore()
    {
        ghostIO io = NewIO();
        Cache(io, "old", new GameObject("Truck"));
        io.clearCache();
        Cache(io, "new", new GameObject("Van"));
        // Only names cached after clearCache remain; reading an older one throws.
        Assert.Throws<KeyNotFoundException>(() => io.readFromCache("old"));
    }

    [Fact]
    public void ManyObjectsSaveAFileEachAndLoadInTheOrderOfTheFiles()
    {
        ghostIO io = NewIO();
        GameObject[] objs = { new GameObject("Truck"), new GameObject("Van"), new GameObject("Bus") };
        List<string> files = Save(io, "lap", objs);
        // Reversing the list and mapping each file back to its object by name checks that load
        // order follows the file list, not the save order.
        files.Reverse();
        GameObject[] objects = files.Select(f => objs.Single(o => f.Contains("_[name]" + o.name + "_"))).ToArray();
        ghostCache replay = Load(io, files, objects);
        for (int i = 0; i < objects.Length; i++)
        {
            Assert.Same(objects[i], replay.ghostObjects[i]);
            SameTrack(Record(objects[i]), replay.tracedMovements[i]);
        }
    }

    [Fact]
    public void ARepeatedNameReadsAndSavesTheNewestEntry()
    {
        ghostIO io = NewIO();
        Cache(io, "lap", new GameObject("Truck"));
        // Caching lap twice keeps only the newer Van entry: saving writes a single Van file and
        // reading returns Van.
        Assert.Contains("_[name]Van_", Assert.Single(Save(io, "lap", new GameObject("Van"))));
        Assert.Equal("Van", io.readFromCache("lap").ghostObjects[0].name);
    }

    [Fact]
    public void FixedTimeSurvivesACommaDecimalCulture()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Under German formatting a float prints with a decimal comma. The fixed time must still
        // round-trip as 0.0125.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            ghostIO io = NewIO();
            GameObject[] truck = { new GameObject("Truck") };
            Assert.Equal(Fixed, Load(io, Save(io, "lap", truck), truck).fixedTime);
        }
        finally
        {
            // Runs even if an assertion fails, so later tests use the original culture.
            CultureInfo.CurrentCulture = culture;
        }
    }
}
