// Stand-in for the Unity engine (UnityEngine.Application): see Object.cs.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// The host names the loaded level and may point persistentDataPath elsewhere.
    /// </summary>
    public static class Application
    {
        public static string loadedLevelName = "";
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "001_Car");
    }
}
