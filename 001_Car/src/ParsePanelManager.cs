/*
 * DeviceInfo groups five UI Text references; ParsePanelManager has only an empty constructor.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DeviceInfo
{
    public Text deviceName, date, level, xp, coins;
}

public class ParsePanelManager : MonoBehaviour 
{
    public ParsePanelManager()
	{
   }
}
