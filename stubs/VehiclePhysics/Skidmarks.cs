// Stand-in for the skid marks asset's Skidmarks: a type only, as the project's scripts name it.
using UnityEngine;

public class Skidmarks : MonoBehaviour
{
}
