/*
 * Keeps replays in memory by name and moves them to and from disk, one .ghst file per recorded
 * object. cacheReplay, or a finished load, appends a ghostCache to writeCache and records its
 * index in replaysInCache. saveReplayFromCache starts one ghostSerializer per object, and
 * loadToCacheFromFile starts one ghostDeserializer per file. Each worker calls back on its own
 * thread, and a shared counter decremented with Interlocked lets only the last callback raise
 * onSaved or onLoad. A save or load must finish before the next of its kind starts, since the next
 * call resets the shared counter, arrays and lists.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using System.Globalization;
using System.Threading;
namespace ghostIOEngine
{
    public delegate void loadToCacheCompleted(string _name);
    public delegate void onSaveCompleted(string _name);

    public class ghostIO
    {
        /// <summary>
        /// Holds both replays cached for saving and replays built from loaded files; entries leave
        /// it only through clearCache.
        /// </summary>
        List<ghostCache> writeCache;
        List<ghostCache> readCache;
        string currentlySavedCache = "";
        public onSaveCompleted _eS;
        public loadToCacheCompleted _eL;
        List<string> _tmp;
        public string dataPath;
        private int readFileNr, writeFileNr;
        private ghostCache _cachedData;
        private List<ghostStruct>[] _structReadCache;
        private GameObject[] _readObjects;
        private string[] readNamesCache;
        /// <summary>
        /// Maps a replay name to its index in writeCache; reusing a name points it at the newest
        /// entry and leaves the older one in the list.
        /// </summary>
        Dictionary<string, int> replaysInCache;
        private bool isLast, isDataDone;
        string currentlyReadFile;

        public ghostIO()
        {
            writeCache = new List<ghostCache>();
            replaysInCache = new Dictionary<string, int>();
            isDataDone = isLast = false;
        }

        public event onSaveCompleted onSaved
        {
            add
            {
                this._eS += value;
            }
            remove
            {
                this._eS -= value;
            }
        }
        public event loadToCacheCompleted onLoad
        {
            add
            {
                this._eL += value;
            }
            remove
            {
                this._eL -= value;
            }
        }

        /// <summary>
        /// Returns the paths written by the latest save, or null before any save has started.
        /// </summary>
        public List<string> getFileNames()
        {
            return this._tmp;
        }

        public void cacheReplay(string _name, int _objectsCount, GameObject[] objs, List<ghostStruct>[] tracedMovements, string[] tracedNamings, int skipStep, float fixedTime)
        {
            writeCache.Add(new ghostCache(_objectsCount, objs, tracedMovements, tracedNamings, skipStep, fixedTime));
            replaysInCache[_name] = writeCache.Count - 1;
        }

        /// <summary>
        /// Empties the list and the name map, so an old name no longer reads a later replay.
        /// </summary>
        public void clearCache()
        {
            writeCache.Clear();
            replaysInCache.Clear();
        }

        public void saveReplayFromCache(string cacheName)
        {
            currentlySavedCache = cacheName;

            // Throws KeyNotFoundException if cacheName was never cached or has been cleared.
            _cachedData = writeCache[replaysInCache[cacheName]];
            isLast = false;
            // A fresh list for each save, filled by saveDone with every path that is written.
            _tmp = new List<string>();
            // Counts down as writers finish; the save is reported when the last of them does.
            writeFileNr = _cachedData._objectsCount;
            // With _objectsCount at zero no writer starts, so onSaved is never raised.
            for (int i = 0; i < _cachedData._objectsCount; i++)
            {
                WriteToFile(i, _cachedData.tracedMovements[i], _cachedData.tracedNamings[i], _cachedData.skipStep, _cachedData.fixedTime);
            }

        }
        public ghostCache readFromCache(string cacheName)
        {
            return writeCache[replaysInCache[cacheName]];
        }

        public void WriteToFile(int i, List<ghostStruct> _movements, string _name, int skipStep, float fixedTimeStep)
        {

            // Builds a path such as
            // dataPath/Ghosts/Files/_[name]Cube_[step]2_[fixed]0.02_[dateTime]MM_dd_yyyy_hh_mm_ss
            // followed by a GUID and .ghst. The fixed time uses the invariant culture, so
            // getFixedTime can read it back with a dot decimal, and the GUID keeps saves in the
            // same second apart.
            string fileName = dataPath + "/Ghosts/Files/_[name]" + _name + "_[step]" + skipStep + "_[fixed]" + fixedTimeStep.ToString(CultureInfo.InvariantCulture) + "_[dateTime]" + DateTime.Now.ToString("MM_dd_yyyy") + "_" + DateTime.Now.ToString("hh_mm_ss") + Guid.NewGuid().ToString() + ".ghst";
            // Only logs; FileMode.Create below overwrites an existing file.
            if (File.Exists(fileName))
            {
                Debug.Log(fileName + " already exists.");
            }

            // From here the serializer owns the stream and closes it when it finishes.
            FileStream file = new FileStream(fileName, FileMode.Create);

            ghostSerializer _sSInstance = new ghostSerializer();
            _sSInstance.passedList = _movements;
            _sSInstance.passedStream = file;
            _sSInstance.name = fileName;
            _sSInstance.counter = i;
            _sSInstance.onStreamSaved += this.saveDone;
            _sSInstance.Start();
        }


        public void loadToCacheFromFile(string currFile, string[] filenames, GameObject[] passedObjects)
        {
            // Arrays are sized by file count and filled by counter index, so results land in
            // filename order however the reads finish.
            _structReadCache = new List<ghostStruct>[filenames.Length];
            readNamesCache = new string[filenames.Length];
            _readObjects = passedObjects;
            // The replay's cache key is currFile's name without its folder or .ghst extension.
            currentlyReadFile = getName(currFile);
            // Counts down as files are read; the load is reported when the last of them is.
            readFileNr = filenames.Length;
            isDataDone = false;
            // With no filenames no reader starts, so onLoad is never raised.
            for (int i = 0; i < filenames.Length; i++)
            {
                ghostDeserializer _dSInstance = new ghostDeserializer();
                _dSInstance.onStreamLoaded += this.onLoadCompleted;
                _dSInstance.fileName = filenames[i];
                _dSInstance.counter = i;
                _dSInstance.Start();
            }
        }

        void onLoadCompleted(string fileName, int counter, List<ghostStruct> readList, ghostDeserializer gD)
        {
            readNamesCache[counter] = getName(fileName);
            _structReadCache[counter] = readList;
            gD.onStreamLoaded -= this.onLoadCompleted;
            // Only the last reader to finish gets past here, and it does so on its own worker
            // thread.
            if (Interlocked.Decrement(ref readFileNr) == 0)
            {
                isDataDone = false;
                // Skip step and fixed time are taken from the file read last only, on the
                // assumption all files of one replay share them.
                writeCache.Add(new ghostCache(_readObjects.Length, _readObjects, _structReadCache, readNamesCache, getSkipStep(fileName), getFixedTime(fileName)));
                replaysInCache[currentlyReadFile] = writeCache.Count - 1;
                if(_eL!=null)
                _eL(currentlyReadFile);
                currentlyReadFile = "";
            }
        }



        private void saveDone(string name, int count, ghostSerializer _serInst)
        {
            _serInst.onStreamSaved -= this.saveDone;
            // Several writers can finish at once, so adding to the shared list is locked.
            lock (_tmp)
                _tmp.Add(name);
            // The writer that brings writeFileNr to zero raises onSaved with the cache name.
            if (Interlocked.Decrement(ref writeFileNr) == 0)
            {
                if (_eS != null)
                    _eS(currentlySavedCache);
                currentlySavedCache = "";
            }
        }

        /// <summary>
        /// Matches by substring on the file's name, so a name contained in another object's name also
        /// matches.
        /// </summary>
        public List<string> getAvailableGhosts(GameObject ghostedObject)
        {
            // Directory.GetFiles throws if Ghosts/Files does not exist under dataPath.
            List<string> find = new List<string>(Directory.GetFiles(dataPath + "/Ghosts/Files", "*.ghst"));
            // Iterates backwards so RemoveAt does not shift entries that are still to be checked.
            for (int i = find.Count - 1; i >= 0; i--)
            {
                if (!Path.GetFileName(find[i]).Contains(ghostedObject.name))
                    find.RemoveAt(i);
            }
            return find;
        }

        public List<string> getAvailableGhosts()
        {
            List<string> find = new List<string>(Directory.GetFiles(dataPath + "/Ghosts/Files", "*.ghst"));

            return find;
        }

        private int getSkipStep(string fileName)
        {
            // Example: for "..._[step]3_[fixed]0.02_[dateTime]...", skipping the seven characters
            // of "_[step]" leaves "3_[fixed]...", and cutting at the next underscore gives 3.
            // Int16.Parse throws on values outside the short range.
            string cut = fileName.Substring(fileName.IndexOf("_[step]") + 7);
            cut = cut.Substring(0, cut.IndexOf("_"));
            return Int16.Parse(cut);
        }
        private float getFixedTime(string fileName)
        {
            // Likewise, the text eight characters past "_[fixed]" and up to the next underscore
            // gives "0.02", which is parsed with a dot decimal to match how WriteToFile wrote it.
            string cut = fileName.Substring(fileName.IndexOf("_[fixed]") + 8);
            cut = cut.Substring(0, cut.IndexOf("_"));
            return Single.Parse(cut, CultureInfo.InvariantCulture.NumberFormat);
        }

        private string getName(string fileName)
        {
            // Takes the text after the last forward slash, up to ".ghst", so
            // "Ghosts/Files/_[name]Cube....ghst" yields "_[name]Cube..."; a name without ".ghst"
            // makes Substring throw.
            string cut = fileName.Substring(fileName.LastIndexOf("/") + 1);
            cut = cut.Substring(0, cut.IndexOf(".ghst"));
            return cut;

        }
    }
}
