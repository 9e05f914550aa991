/*
 * Scores drifts frame by frame. The car counts as drifting when its sideways speed exceeds 2.2 and
 * it did not move backwards since the last frame. A drift without body contact builds millisecond
 * points and a multiplier shown in UI labels. Body contact cancels the drift in red, while a pause
 * longer than 0.25 s banks time times multiplier into the total in green. During a clean drift,
 * contact on the edge trigger separately builds edge coins, which are banked when that contact
 * ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DriftDetector : MonoBehaviour
{
    bool drift;
    Text driftText;
    Text driftTextMultiplier;
    Text totalPointText;
    float totalPoint;
    bool isColliding;
    float driftCounter=0;
    float driftTime;
    int intDriftCounter;
    bool isDriftJustFinished;
    bool isDrifting;
    int driftMultiplier = 1;
    int driftMultiplierTemp = 1;
    /// <summary>
    /// Highest multiplier; once reached, increments stop and the multiplier label turns orange.
    /// </summary>
    public int dritMultiplierLimit = 10;
    bool driftIsFinished=true;
    Color32 zeroOp = new Color32(255, 255, 255, 0);
    Color32 fullOp = new Color32(255, 255, 255, 255);
    Color32 greenColor = new Color32(82, 255, 52, 255);
    Color32 redColor = new Color32(255, 000, 000, 255);
    Color32 yellowColor = new Color32(255,255,0,255);
    Color32 coinColor = new Color32(255, 198, 000, 255);
    Color32 orangeColor = new Color32(255, 150, 000, 255);
    Vector3 movement;
    Vector3 prevpos;
    Vector3 newpos;
    Vector3 forward;
    Skidmarks skid;
    string myDriftText;
    string myTotalPointText;
    private DetectCollisionOnBody bodyTrigger;
    int temp = 0;
    /// <summary>
    /// Grace period: set to 0.25 s on every drifting frame and counted down otherwise, so a brief
    /// drop below the threshold does not end a drift.
    /// </summary>
    private float duration;

   private DetectCollisionOnBody edgeTrigger;
   private bool isOnEdge;
   private float edgeDriftCounter=0;
   private int edgeDriftTime;
   private Text edgeTotalPointText;
   private bool isEdgeJustFinished;
   private int totalEdgeCoin;
   private Text edgeCoinText;
   private int tempCoin;
   private int originalDriftTextFontSize;
   /// <summary>
   /// Set while edge coins run and cleared once they are banked, so each edge run adds to the total
   /// only once.
   /// </summary>
   private bool flagbool;
   /// <summary>
   /// Edge coins per second of edge contact: one second on the edge gives 500.
   /// </summary>
   private float edgeDriftMultiplier = 500;
   // Use this for initialization
    void Start()
    {
        isColliding = false;
        isDriftJustFinished = false;
        driftText = GameObject.FindGameObjectWithTag("DriftText").GetComponent<Text>();
        driftTextMultiplier = GameObject.FindGameObjectWithTag("DriftTextMultiplier").GetComponent<Text>();
        bodyTrigger = transform.Find("ColliderMesh/MainBody-Trigger").GetComponent<DetectCollisionOnBody>();

        totalPointText = GameObject.FindGameObjectWithTag("TotalPoint").GetComponent<Text>();

        edgeTrigger = transform.Find("ColliderMesh/Edge-Trigger").GetComponent<DetectCollisionOnBody>();
        edgeTotalPointText = GameObject.FindGameObjectWithTag("DriftEdgeText").GetComponent<Text>();
        isEdgeJustFinished = false;
        edgeCoinText = GameObject.Find("EdgeCoinText").GetComponent<Text>();
        // Kept so the drift label's size can be restored after it has faded out.
        originalDriftTextFontSize = driftText.fontSize;
    }

    // Update is called once per frame
    void Update()
    {
        findDriftTime();
       

      

    }

    void findDriftTime()
    {
        // Velocity along the car's right axis; its absolute value is the slide speed whichever way
        // the car slides.
        float lateralSpeed=Vector3.Dot(gameObject.transform.right, gameObject.GetComponent<Rigidbody>().velocity);
        isDrifting =(Mathf.Abs(lateralSpeed)) > 2.2f && isGoingForward();
        isColliding = bodyTrigger.getIsColliding();
        
        if (isDrifting)
        {
            duration = 0.25f;
            if (!isColliding)//if car is drifting adding coins
            {
                
                    driftCounter += Time.deltaTime;
                
                
                intDriftCounter = Mathf.RoundToInt(driftCounter);
                // Raises the multiplier each time the rounded drift time reaches a new multiple of
                // 3: 2.5 s rounds to 3 and gives x2, then 6 gives x3. temp remembers the step
                // already counted, and because it starts at 0, the initial 0 never counts.
                if (intDriftCounter % 3 == 0 && temp != intDriftCounter && driftMultiplier != dritMultiplierLimit)
                {
                    
                    temp = intDriftCounter;
                    driftMultiplier++;
                    
                }
                // Points are milliseconds of drifting: 2.3456 s gives 2346, shown with a group
                // separator.
                driftTime = Mathf.Round(driftCounter * 1000);
                myDriftText = string.Format("{0:0,0}", driftTime);
                driftText.text = "+" + myDriftText;
                driftText.color = fullOp;
                
                if (driftMultiplier > 1)
                {
                    if (driftMultiplier != driftMultiplierTemp)
                    {
                        // A new multiplier restarts its label at size 0 so the Lerp below grows it
                        // towards 70 over the next frames.
                        driftTextMultiplier.fontSize = 0;
                        driftMultiplierTemp = driftMultiplier;
                    }
                    driftTextMultiplier.color = yellowColor;
                    driftTextMultiplier.text = "x" + driftMultiplier;
                    driftTextMultiplier.fontSize = Mathf.RoundToInt(Mathf.Lerp(driftTextMultiplier.fontSize,70,Time.deltaTime*20));

                    if (driftMultiplier == dritMultiplierLimit)
                    {
                        driftTextMultiplier.color = orangeColor;
                    }
                }
                calculateEdgeDrift();  
                isDriftJustFinished = true;
                driftIsFinished = false;
                
            }
            else
            {
                // Body contact ends the drift: counter, time, multiplier and edge counter reset, and
                // the result shows in red.
                isDrifting = false;
                driftCounter = 0;
                if (!driftIsFinished)
                {
                    // driftIsFinished keeps later frames of the same contact from rewriting the
                    // result once it is shown.
                    driftText.text = "DRIFT +" + string.Format("{0:0,0}", (driftTime * driftMultiplier));
                    driftText.color = redColor;
                }
                driftTextMultiplier.text = string.Empty;
                isDriftJustFinished = false;
                driftTime = 0;

                driftMultiplier = 1;
                temp = 0;
                driftIsFinished = true;
                edgeDriftFailed();
                waitForMySeconds(2);
                
               
            }
        }
        else//not drifting
        {
            // Counts down only while not drifting; once the 0.25 s is used up, the finish runs on
            // every such frame.
            duration -= Time.deltaTime;
            if (duration < 0)
            {
                finishDriftSuccessfully();
                
            }
            finishEdgeDriftSuccessfully();
 
        }

        
       
    }

    public void finishDriftSuccessfully()
    {
        driftIsFinished = true;
        driftCounter = 0;
        // Only the first call after a clean drift writes the green result; later calls only
        // continue the fade.
        if (isDriftJustFinished)
        {
            driftText.text = "DRIFT +" + string.Format("{0:0,0}", (driftTime * driftMultiplier));
            driftText.color = greenColor;
        }
        // Later calls add nothing because driftTime is zeroed below: a drift of 2346 at x2 adds
        // 4692 once.
        totalPoint += driftTime * driftMultiplier;
        // Zero is handled apart because the 0,0 format would print it with two digits.
        if (totalPoint != 0)
        {
            myTotalPointText = string.Format("{0:0,0}", totalPoint);
        }
        else
        {
            myTotalPointText = "0";
        }
        totalPointText.text = "Drift: " + myTotalPointText;
        driftMultiplier = 1;
        temp = 0;
        
        driftTextMultiplier.fontSize = 0;
        driftTime = 0;
        // Moves alpha towards 0 by a frame-time fraction on each call, so the label fades over
        // repeated calls; at alpha 0 the text is cleared and its size restored.
        driftText.color = Color32.Lerp(driftText.color, zeroOp, Time.deltaTime);
        driftTextMultiplier.text = string.Empty;
        isDriftJustFinished = false;
        waitForMySeconds(1);
        if(driftText.color.a == 0)
        {
            driftTextMultiplier.fontSize = 0;
            driftText.fontSize = originalDriftTextFontSize;
            driftText.text = string.Empty;
        }


    }
    bool isGoingForward()
    {
        // prevpos and forward come from the previous LateUpdate, so this compares last frame's
        // movement with last frame's facing; no movement counts as forward.
        newpos = transform.position;
        movement = newpos - prevpos;
        if (Vector3.Dot(forward, movement) < 0f)
        {
            return false;
        }
        return true;
    }
    void LateUpdate()
    {
        // Runs after Update, so the next frame's direction test sees this frame's position and
        // facing.
        prevpos = transform.position;
        forward = transform.forward;
    }

    public float getTotalDrift()
    {
        return totalPoint;
    }

    public int getTotalEdgeDrift()
    {
        return totalEdgeCoin;
    }

    IEnumerator waitForMySeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
    }

    /// <summary>
    /// Called only during a drift without body contact; the counter grows while the edge trigger
    /// reports contact, and the first frame without it banks the coins shown.
    /// </summary>
    void calculateEdgeDrift()
    {
        isOnEdge = edgeTrigger.getIsColliding();
        if (isOnEdge)
        {
            edgeDriftCounter += Time.deltaTime * edgeDriftMultiplier;
            edgeDriftTime = Mathf.RoundToInt(edgeDriftCounter);
            edgeTotalPointText.color = coinColor;
            edgeTotalPointText.text = "EDGE COINS\n" + edgeDriftTime.ToString();
            isEdgeJustFinished = true;
            flagbool = true;
        }
        else
        {
            if(flagbool)
            {
                totalEdgeCoin += edgeDriftTime;
                edgeCoinText.text = totalEdgeCoin.ToString();
                edgeDriftTime = 0;
                flagbool = false;
            }
            finishEdgeDriftSuccessfully();
            
        }
    }

    void finishEdgeDriftSuccessfully()
    {
        
        if (isEdgeJustFinished)
        {
            isEdgeJustFinished = false;
        }

        // The running counter restarts on every call, but the shown coins stay in edgeDriftTime
        // until they are banked or cleared.
        edgeDriftCounter = 0;
        edgeTotalPointText.color = Color32.Lerp(edgeTotalPointText.color, zeroOp, Time.deltaTime);
       if(edgeTotalPointText.color.a==0)
        {
            edgeTotalPointText.text = string.Empty;
        }

       
        
        
    }

    /// <summary>
    /// Clears the running edge counter and the coins not yet banked, and turns the label red; coins
    /// already banked are kept.
    /// </summary>
    void edgeDriftFailed()
    {
        edgeDriftCounter = 0;
        edgeDriftTime = 0;
        flagbool = false;
        edgeTotalPointText.color = redColor;
        isEdgeJustFinished = false;
       
        
    }



}
