/// <summary>
/// isMapSeen: 0 locked or not yet noticed, 1 unlocked but unseen, 2 seen.
/// </summary>
[System.Serializable]
public class UnseenMapData
{
    public int isMapSeen;
}
