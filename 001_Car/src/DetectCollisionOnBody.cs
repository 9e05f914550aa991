/*
 * Tracks whether this trigger collider touches anything not tagged CheckPoint. It keeps a count,
 * so overlapping contacts end only when the last one leaves. On the instance tagged BodyTrigger,
 * contact also holds the car's sideways friction drift at 1000. After release, Update eases it
 * back to the value read at Start over 0.75 seconds.
 */
using UnityEngine;

public class DetectCollisionOnBody : MonoBehaviour
{
    bool isColliding;
    int contacts;
    CarControl carControl;
    float originalDrift;
    bool savingDriftControl;

    float elapsedTime=0;
    bool flag = true;
    float aTime = 0.75f;

    // Use this for initialization
    void Start()
    {
        carControl = transform.root.GetComponent<CarControl>();
        originalDrift = carControl.SidewaysWheelFriction.drift;

    }

    void OnTriggerEnter(Collider collision)
    {
        if (collision.tag != "CheckPoint")
        {
            contacts++;
            if (flag)
            {
                isColliding = true;
                // flag stops isColliding being set again until the last collider leaves.
                flag = false;
            }
        }
       
    }

    void OnTriggerExit(Collider collision)
    {
        if (collision.tag != "CheckPoint" && --contacts == 0)
        {
            isColliding = false;
            flag = true;
            // Starts the ease back only on the BodyTrigger instance; any other instance just
            // reports contact.
            savingDriftControl = transform.tag == "BodyTrigger";
            
        }
    }

    void OnTriggerStay(Collider collision)
    {
        if (collision.tag != "CheckPoint" && transform.tag == "BodyTrigger")
        {
            
            savingDriftControl = false;
            elapsedTime = 0;
            // Reset on every frame of contact, so the ease back can only begin after the last
            // contact has ended.
            carControl.SidewaysWheelFriction.drift = 1000;
            
        }
        
    }

    void Update()
    {
        if (elapsedTime < aTime&&savingDriftControl)
        {
            elapsedTime += Time.deltaTime;
            // Mathf.Lerp clamps the fraction, so after 0.375 s drift is midway between 1000 and
            // the original, and the last step lands on the original.
            carControl.SidewaysWheelFriction.drift = Mathf.Lerp(1000,originalDrift,elapsedTime/aTime);
            
        }
    }

    public bool getIsColliding()
    {
        return isColliding;
    }
}
