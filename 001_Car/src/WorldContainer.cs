using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The worlds of the game, in order.
/// </summary>
public class WorldContainer : MonoBehaviour
{
    public List<World> worldContainer = new List<World>();
}
