/*
 * Holds one replay as fixed, read-only data: the objects, one list of recorded transforms and one
 * name per object, plus the skip step and fixed time that all of them share.
 */
using System.Collections.Generic;
using UnityEngine;

public struct ghostCache {
    public readonly List<ghostStruct>[] tracedMovements;
    public readonly string[] tracedNamings;
    public readonly int _objectsCount, skipStep;
    public readonly float fixedTime;

    public readonly GameObject[] ghostObjects;

    public ghostCache(int _oCount, GameObject[] objs, List<ghostStruct>[] trMovements, string[] trNamings, int sStep, float fTime)
    {
        this._objectsCount = _oCount;
        this.ghostObjects = objs;
        this.tracedMovements = trMovements;
        this.tracedNamings = trNamings;
        this.skipStep = sStep;
        this.fixedTime = fTime;
    }
}
