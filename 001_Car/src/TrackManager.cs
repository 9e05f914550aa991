using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game type screen: a panel for the chosen track, with a scrolling list of its races.
/// </summary>
public class TrackManager : MonoBehaviour
{
    public Text trackNameText;
    public Text worldNameText;
    public ScrollRect raceList;

    public void CreateTrackPanel(Track track, string worldName)
    {
        trackNameText.text = track.trackName;
        worldNameText.text = worldName;
    }

    public void SlideToEndOfContent()
    {
        raceList.horizontalNormalizedPosition = 1f;
    }
}
