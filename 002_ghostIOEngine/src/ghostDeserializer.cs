/*
 * Reads one ghost file on a worker thread and hands the decoded transforms to subscribers. Start
 * runs ThreadFunction, which opens the file, decodes it with Deserialize, then calls Update
 * itself. That Update call runs OnFinished, so onStreamLoaded is raised on that same worker thread
 * with fileName, counter and the list.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public delegate void streamLoaded(string _name, int count, List<ghostStruct> readStruct, ghostDeserializer _serInst);

public class ghostDeserializer : ghostThread
{
    public string fileName;
    List<ghostStruct> deserializedList;
    public int counter;
    public streamLoaded _eSL;

    public event streamLoaded onStreamLoaded
    {
        add
        {
            this._eSL += value;
        }
        remove
        {
            this._eSL -= value;
        }
    }

    protected override void ThreadFunction()
    {
        FileStream file = new FileStream(fileName, FileMode.Open);
        deserializedList = Deserialize(file);
        file.Close();
        IsDone = true;
        Update();
    }

    public List<ghostStruct> Deserialize(Stream stream)
    {
        BinaryReader r = new BinaryReader(stream);
        // The leading count sets how many nine-float records follow; a file shorter than that
        // makes ReadSingle throw at the end of the stream.
        int nP = r.ReadInt32();
        List<ghostStruct> ReadedStructs = new List<ghostStruct>();
        
        for (int i = 0; i < nP; i++)
        {
            Vector3 position = new Vector3();
            Vector3 rotationVar = new Vector3();
            Vector3 scale = new Vector3();

            position.x = r.ReadSingle();
            position.y = r.ReadSingle();
            position.z = r.ReadSingle();
            rotationVar.x = r.ReadSingle();
            rotationVar.y = r.ReadSingle();
            rotationVar.z = r.ReadSingle();
            scale.x = r.ReadSingle();
            scale.y = r.ReadSingle();
            scale.z = r.ReadSingle();
            // Rotation is stored as Euler angles in degrees and is rebuilt here as a quaternion.
            ReadedStructs.Add(new ghostStruct(position, scale, Quaternion.Euler(rotationVar)));
        }

        return ReadedStructs;
    }

    protected override void OnFinished()
    {
        if (_eSL != null)
            _eSL(fileName, counter, deserializedList, this);
    }
}
