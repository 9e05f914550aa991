using UnityEngine;

/// <summary>
/// The track selection screen: shows one world's panel at a time.
/// </summary>
public class WorldManager : MonoBehaviour
{
    public GameObject[] worldPanels;

    public void GoToWorld(int worldIndex)
    {
        for (int i = 0; i < worldPanels.Length; i++)
            worldPanels[i].SetActive(i == worldIndex);
    }
}
