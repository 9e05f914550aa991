/*
 * Shows the unlock popup for new cars (type 0), maps (type 1) or challenging races (type 2).
 * HandleNewUnlockedPopupAction, called from NewItemsManager, sets the message, the icon and a
 * fresh goToButton handler, then activates the popup. Clicking that button navigates through
 * SwitchScreens with CarSelector, WorldManager or TrackManager, plays the click sound and hides
 * the popup again. The background button stays non-interactable until EnableBackgroundButton is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewCarAndMapController : MonoBehaviour {

    public Button backgroundButton;
    public Text messageText;
    public Text messagePopText;
    public Text buttonText;
    public Button goToButton;

    CarSelector carSelector;
    SwitchScreens switchScreens;
    WorldManager worldManager;
    int messageFontSize;

    public GameObject newCarIcon;
    public GameObject newWorldIcon;
    public GameObject newChallengingIcon;

    private void Awake(){
        carSelector = GameObject.Find("Cars").GetComponent<CarSelector>();
        switchScreens = GameObject.Find("MenuCanvas").GetComponent<SwitchScreens>();
        // Stays off until EnableBackgroundButton turns it on.
        backgroundButton.interactable = false;
    }

    /// <summary>
    /// count only shapes the wording: type 0 with count 3 reads "3 NEW CARS", and with count 1 "1
    /// NEW CAR". Any other type leaves the message null and keeps the old text. It also leaves
    /// goToButton with no listener, yet the popup is still shown.
    /// </summary>
    public void HandleNewUnlockedPopupAction(int newItemType, int itemIndex, int count){
        string message = null;
        // Taken on the first call, before a challenging-races popup changes it; a popup that starts
        // hidden is shown by this call before its Awake runs.
        if (messageFontSize == 0)
        {
            messageFontSize = messageText.fontSize;
        }
        // Clearing first keeps handlers from earlier popups from piling up on the same button.
        goToButton.onClick.RemoveAllListeners();
        switch (newItemType)
        {
            case 0:
                message = count > 1 ? count + " NEW CARS" : count + " NEW CAR";
                messageText.fontSize = messageFontSize;
                buttonText.text = "GO TO CAR";
                goToButton.onClick.RemoveAllListeners();
                // The lambda captures itemIndex, so each popup opens the item it announced.
                goToButton.onClick.AddListener(() =>
                {
                    GoToCar(itemIndex);
                    AudioManager.Instance.playClickEffect();
                    gameObject.SetActive(false);
                });
                // Hides all three icons so only the one for this type is left showing.
                MakeIconsInactive();
                newCarIcon.SetActive(true);
                break;
            case 1:
                message = count > 1 ? count + " NEW MAPS" : count + " NEW MAP";
                messageText.fontSize = messageFontSize;
                buttonText.text = "GO TO MAP";
                goToButton.onClick.RemoveAllListeners();
                goToButton.onClick.AddListener(() =>
                {
                    GoToMap(itemIndex);
                    AudioManager.Instance.playClickEffect();
                    gameObject.SetActive(false);
                });
                MakeIconsInactive();
                newWorldIcon.SetActive(true);
                break;
            case 2:
                message = "CHALLENGING RACES";
                // A car or map popup shown after this one sets the font size back.
                messageText.fontSize = 40;
                buttonText.text = "GO TO RACE";
                goToButton.onClick.RemoveAllListeners();
                goToButton.onClick.AddListener(() =>
                {
                    GoToRace();
                    AudioManager.Instance.playClickEffect();
                    gameObject.SetActive(false);
                });
                MakeIconsInactive();
                newChallengingIcon.SetActive(true);
                break;
        }
        if (message != null)
        {
            messageText.text = message;
            messagePopText.text = message;
        }
        else
        {
            TDebug.LogError("HATALI CAR OR MAP! \n CarORMap degeri 1 ve ya 0 olmali.");
        }
        // Shown even for an unknown type; in this class it is hidden only by a goToButton click.
        gameObject.SetActive(true);
    }

    private void MakeIconsInactive()
    {
        newCarIcon.SetActive(false);
        newWorldIcon.SetActive(false);
        newChallengingIcon.SetActive(false);
    }

    public void EnableBackgroundButton(){
        backgroundButton.interactable = true;
    }

    void GoToCar(int carIndex)
    {
        switchScreens.SwitchScreenToCarSelectionFromTopMenu();
        carSelector.GoToCar(carIndex);
    }

    void GoToMap(int mapIndex)
    {
        switchScreens.switchScreenToSelectLevel();
        // Looked up after the screen switch, as GameObject.Find finds active objects only.
        worldManager = GameObject.Find("MenuCanvas/Maps Panel/Select Track Screen").GetComponent<WorldManager>();
        worldManager.GoToWorld(mapIndex);
    }

    /// <summary>
    /// Opens world 0 in the track screen, then switches to the game-type screen. It builds that
    /// screen's track panel from world 0's first track and scrolls to the end. The tag lookups run
    /// after switchScreenToSelectGameType, since FindGameObjectWithTag also returns active objects
    /// only.
    /// </summary>
    void GoToRace()
    {
        switchScreens.switchScreenToSelectLevel();
        worldManager = GameObject.Find("MenuCanvas/Maps Panel/Select Track Screen").GetComponent<WorldManager>();
        worldManager.GoToWorld(0);

        switchScreens.switchScreenToSelectGameType();
        TrackManager trackManager = GameObject.FindGameObjectWithTag("SelectGameTypeScreen").GetComponent<TrackManager>();
        WorldContainer worldContainer = GameObject.FindGameObjectWithTag("WorldContainer").GetComponent<WorldContainer>();
        // Both the world and the track are fixed at index 0, whatever unlock raised the popup.
        trackManager.CreateTrackPanel(worldContainer.worldContainer[0].trackContainer[0], worldContainer.worldContainer[0].worldName);

        trackManager.SlideToEndOfContent();
    }

    /// <summary>
    /// These three only forward to AudioManager and read no popup state.
    /// </summary>
    public void PlayNewUnlockSoundFX(){
        AudioManager.Instance.PlayNewUnlock();
    }
    public void PlayChargeSoundFX(){
        AudioManager.Instance.PlayCharge();
    }
    public void PlayStartUpSoundFX(){
        AudioManager.Instance.PlaySwoosh();
    }
}
