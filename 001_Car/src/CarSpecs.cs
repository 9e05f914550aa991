using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A car's id, and each tune type's products for that car.
/// </summary>
public class CarSpecs : MonoBehaviour
{
    public int id;
    public Dictionary<TuneType.tuneTypeEnum, IList> tuneTypeDict = new Dictionary<TuneType.tuneTypeEnum, IList>();
    public Prerequirement Prerequirement = new Prerequirement();

    public TuneBase[] GetTuneBaseArrayForCar(IList list)
    {
        return list.Cast<TuneBase>().ToArray();
    }
}
