/*
 * Finish-line trigger that drives lap recording and ghost replays through the ghostMonitor. Awake
 * subscribes to the monitor's save and load events and loads the best-lap file named in
 * PlayerPrefs. The player car's first crossing starts recording and driving. Each later crossing
 * stops the car, compares the lap time with the stored best, replays the ghosts, then restarts
 * driving and recording. OnDestroy stores the last saved file name and unsubscribes.
 */
using UnityEngine;

public class ghostGoal : MonoBehaviour
{
    ghostMonitor myGhostMonitor;
    public GameObject[] trackedObjects;
    public Material lastGhost;
    public Material bestGhost;
    bool bestLapLoaded;
    /// <summary>
    /// A single space stands for no file, matching the PlayerPrefs default used in Awake.
    /// </summary>
    string bestLapFile=" ";
    // Use this for initialization
    void Awake()
    {
        myGhostMonitor = GameObject.FindGameObjectWithTag("GhostMonitor").GetComponent<ghostMonitor>();
        myGhostMonitor.onFileSaved += new ghostMonitor.onSaveToSingleFile(onSaveCompleted);
        myGhostMonitor.onReplayLoaded += new ghostMonitor.onCacheFromFile(onLoadCompleted);
        if (PlayerPrefs.GetString("bestLapFile", " ") != " ") 
        {
            bestLapFile = PlayerPrefs.GetString("bestLapFile", " ");
            myGhostMonitor.loadReplayFromFile(PlayerPrefs.GetString("bestLapFile", " "));
        }
        else
        {
            // With no saved file, the best time is reset to -1 so the next finished lap becomes
            // the best.
            PlayerPrefs.SetFloat("BestLap", -1);
        }
    }


    void onSaveCompleted(string name)
    {
        print(name + " ghost file is saved");
        // Remembered so OnDestroy can store it for the next Awake to load.
        bestLapFile = name;
    }

    void onLoadCompleted(string name)
    {
        print(name + " ghost file is loaded");
        bestLapLoaded = true;
    }



    void OnTriggerEnter(Collider other)
    {
        
        if (other.tag == "PlayerCar")
        {
            
            if (myGhostMonitor.isMonitoring())
            {
                carController ifoCarController = other.GetComponent<carController>();
                ifoCarController.stopDriving();
                myGhostMonitor.stopReplay();
                
                // A new best when the lap beats the stored time, as 60.1 against 62.5, or when the
                // stored value is -1.
                if (PlayerPrefs.GetFloat("BestLap",-1) > ifoCarController.time || PlayerPrefs.GetFloat("BestLap", -1) == -1)
                {
                    myGhostMonitor.stopMonitoring("bestLap");
                    PlayerPrefs.SetFloat("BestLap", ifoCarController.time);
                    myGhostMonitor.startReplay("bestLap", false, bestGhost);
                    myGhostMonitor.saveMonitoring("bestLap");
                    
                }
                
                else
                {
                    // Slower lap: the stored best replays with bestGhost, and the lap just driven,
                    // kept as currentLap, replays with lastGhost.
                    myGhostMonitor.startReplay("bestLap", false, bestGhost);
                    myGhostMonitor.stopMonitoring("currentLap");
                    myGhostMonitor.startReplay("currentLap", false, lastGhost);
                    
                    
                }
                ifoCarController.StartDriving();
                myGhostMonitor.startMonitoring(trackedObjects);
                
                
                
                

            }
            else
            {
                
                myGhostMonitor.startMonitoring(trackedObjects);
                other.GetComponent<carController>().StartDriving();
                // Set only once the monitor reports a file loaded, so a first run with no saved
                // best shows no ghost.
                if (bestLapLoaded)
                {
                    myGhostMonitor.startReplay("bestLap",false,bestGhost);
                }
                
                
            }
            
            
        }
    }

    void OnDestroy()
    {
        
        PlayerPrefs.SetString("bestLapFile", bestLapFile);
        // Removing a new delegate for the same method and target detaches the one added in Awake.
        myGhostMonitor.onFileSaved -= new ghostMonitor.onSaveToSingleFile(onSaveCompleted);
        myGhostMonitor.onReplayLoaded -= new ghostMonitor.onCacheFromFile(onLoadCompleted);
    }
    
}
