/*
 * Declares a component whose only member is an empty public constructor.
 */
using UnityEngine;

public class FBManager : MonoBehaviour
{
    public FBManager()
    {
    }
}
