/*
 * On the first car load, hides the RCCCanvas gas, brake, left, right and boost buttons when that
 * car's controller has mobileController off.
 */
using UnityEngine;

public class MobileButtonsHider : MonoBehaviour {

    RCCMobileButtons rCCMobileButtons;

    private void OnEnable()
    {
        EventManager.OnCarLoaded += DealWithMobileButtons;
    }

    private void OnDisable()
    {
        EventManager.OnCarLoaded -= DealWithMobileButtons;
    }

    private void DealWithMobileButtons(GameObject car){

        if(!car.GetComponent<RCCCarControllerV2>().mobileController){
            rCCMobileButtons = GameObject.Find("RCCCanvas").GetComponent<RCCMobileButtons> ();
            rCCMobileButtons.gasButton.SetActive(false);
            rCCMobileButtons.brakeButton.SetActive(false);
            rCCMobileButtons.leftButton.SetActive(false);
            rCCMobileButtons.rightButton.SetActive(false);
            rCCMobileButtons.boostButton.SetActive(false);   
        }

        // Unsubscribes inside the handler, so later car loads leave the buttons as they are.
        EventManager.OnCarLoaded -= DealWithMobileButtons;
    }
}
