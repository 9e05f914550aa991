/*
 * Runs the nitro meter. Button events from EventManager start and stop NitroEffect. While the
 * button is held and the meter is above zero, Update drains consumeValue per second and sets the
 * car controller's nitroAvailable. Once timeCounter reaches secondsBeforeNitroRefill, the meter
 * refills at refillValue per second up to maxValue. An AirTimeBonus makes the refill faster, skips
 * the wait and tints the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class NitroBoost : MonoBehaviour
{
    /// <summary>
    /// Set in Start to four times refillValue: refillValue 2 gives 8.
    /// </summary>
    private float airTimeMultiplier;
    private bool isNitroActive = false;
    private NitroEffect nitroEffect;
    private float currentNitroValue;
    private bool isRefilling;

    public float maxValue = 50f;
    public float consumeValue = 25f;
    public float refillValue = 2f;
    public float secondsBeforeNitroRefill = 5f;
    private float timeCounter = 0f;

    private RCCDashboardInputs UIInputs;
    private RCCCarControllerV2 RCCCarControllerV2;
    private Image nitroBarSprite;
    private float airTimeBonus;

    private void Awake()
    {
        // In the MainMenu scene the whole object is switched off.
        if (Application.loadedLevelName == "MainMenu") {
            gameObject.SetActive (false);
        } else {
            nitroEffect = GetComponent<NitroEffect>();
        }
    }

    private void Start()
    {
        if (maxValue == 0 || refillValue == 0)
            Debug.LogError("Nitro Max value veya refill value sıfır olamaz");
        // ConsumeNitro and Refill write to UIInputs, so a dashboard must exist in the scene.
        if(FindObjectOfType<RCCDashboardInputs>())
        {
            UIInputs = FindObjectOfType<RCCDashboardInputs>();
            nitroBarSprite = UIInputs.NitroSliderUI.fillRect.GetComponent<Image>();
        }
        RCCCarControllerV2 = transform.root.GetComponent<RCCCarControllerV2>();
        currentNitroValue = maxValue;
        airTimeMultiplier = refillValue * 4f;
    }


    private void OnEnable()
    {
        EventManager.OnNitroButtonDown += NitroBottonDown;
        EventManager.OnNitroButtonUp += NitroButtonUp;
    }


    private void OnDisable()
    {
        EventManager.OnNitroButtonDown -= NitroBottonDown;
        EventManager.OnNitroButtonUp -= NitroButtonUp;
    }

    private void NitroBottonDown()
    {
        nitroEffect.NitroOn();
        isNitroActive = true;
    }

    /// <summary>
    /// Each release restarts the wait and stops any refill under way.
    /// </summary>
    private void NitroButtonUp()
    {
        nitroEffect.NitroOff();
        isNitroActive = false;
        isRefilling = false;
        timeCounter = 0f;
    }
    
    void Update()
    {
        if (isNitroActive)
        {
            if (isNitroAvailable()) {
                RCCCarControllerV2.nitroAvailable = true;
                ConsumeNitro ();
            } else {
                RCCCarControllerV2.nitroAvailable = false;
                // Running dry turns the effect off without calling NitroButtonUp, so timeCounter
                // keeps its value.
                nitroEffect.NitroOff ();
                isNitroActive = false;
            }
        }
        // Wait, then refill: timeCounter grows by deltaTime until it reaches the delay, one frame
        // switches to refilling, and then each frame refills. At 2 per second, an empty 50-unit
        // meter fills in 25 s after the wait.
        if (currentNitroValue < maxValue)
        {
            if (isRefilling)
            {
                Refill();
            }
            else if (timeCounter < secondsBeforeNitroRefill)
            {
                isRefilling = false;
                timeCounter += Time.deltaTime;
            }
            else
            {
                isRefilling = true;
                timeCounter = 0f;
            }
        }
        else
        {
            isRefilling = false;
            airTimeBonus = 0;
        }
    }

    private void ConsumeNitro()
    {
        // No drain while a bonus is pending; otherwise 25 per second at 60 fps takes about 0.42
        // per frame.
        if(airTimeBonus <= 0)
        {
            currentNitroValue -= Time.deltaTime * consumeValue;
            UIInputs.NitroSliderUI.value = currentNitroValue / maxValue;
        }
    }

    private bool isNitroAvailable()
    {
        if (currentNitroValue > 0)
        {
            return true;
        }
        else
        {
            return false;
        }        
    }

    /// <summary>
    /// For example, refillValue 2, bonus 1 and multiplier 8 give 10 per second.
    /// </summary>
    private void Refill()
    {
        // The bonus adds airTimeMultiplier per second for each unit of bonus; the meter stops at
        // maxValue.
        currentNitroValue = Mathf.Min(currentNitroValue + Time.deltaTime * (refillValue + airTimeBonus * airTimeMultiplier), maxValue);
        AirTimeAction();
        UIInputs.NitroSliderUI.value = currentNitroValue / maxValue;
    }

    public float AirTimeBonus
    {
        get { return airTimeBonus; }
        set {
            // Skips the wait: the next Update below maxValue refills at once.
            isRefilling = true;
            timeCounter = secondsBeforeNitroRefill;
            airTimeBonus = value;
        }
    }

    void AirTimeAction(){
        // The bonus lasts only while the meter is below maxValue; otherwise it is cleared and the
        // bar colour restored.
        if(airTimeBonus > 0 && currentNitroValue < maxValue){
            nitroBarSprite.color = NitroColorImages.bonusColorImage;
        }else{
            airTimeBonus = 0f;
            nitroBarSprite.color = NitroColorImages.originalColorImage;
        }
    }

}
[System.Serializable]
public static class NitroColorImages
{
    #region Nitro Color Sprites
    [SerializeField]
    public static Color originalColorImage = new Color(0f, 0.92f, 1f, 1);

    [SerializeField]
    public static Color bonusColorImage = new Color(1f, 0.89f, 0f, 1);
    #endregion
}
