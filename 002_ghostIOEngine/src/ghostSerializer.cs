/*
 * Writes one object's recorded transforms to a stream on a worker thread: a count, then nine
 * floats per record for position, Euler rotation in degrees and scale. This is the layout
 * ghostDeserializer reads back. Serialize calls Update itself when done, so OnFinished closes the
 * stream and raises onStreamSaved on the worker thread.
 */
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// counter is the index set on the serializer.
/// </summary>
public delegate void streamSaved(string _name, int counter, ghostSerializer _serInst);

public class ghostSerializer : ghostThread
{
    public Stream passedStream;
    public List<ghostStruct> passedList;
    public string name;
    public int counter;
    public streamSaved _eSS;


    public event streamSaved onStreamSaved
    {
        add
        {
            this._eSS += value;
        }
        remove
        {
            this._eSS -= value;
        }
    }

    protected override void ThreadFunction()
    {
        Serialize(passedStream, passedList);
    }

    public void Serialize(Stream stream, List<ghostStruct> ghostDataList)
    {
        BinaryWriter w = new BinaryWriter(stream);
        w.Write(ghostDataList.Count);
        foreach (ghostStruct gdL in ghostDataList)
        {
            w.Write(gdL.posx);
            w.Write(gdL.posy);
            w.Write(gdL.posz);
            // Converting to Euler angles does not keep the exact quaternion; reading rebuilds the
            // same rotation, but not necessarily the same angles.
            w.Write(gdL.rot.eulerAngles.x);
            w.Write(gdL.rot.eulerAngles.y);
            w.Write(gdL.rot.eulerAngles.z);
            w.Write(gdL.scalex);
            w.Write(gdL.scaley);
            w.Write(gdL.scalez);
        }
        w.Close();
        IsDone = true;
        Update();
    }

    protected override void OnFinished()
    {
        passedStream.Close();
        if (_eSS != null)
            _eSS(name, counter, this);
    }

}
