/*
 * Draws a rotating minimap that zooms with speed. Awake lays out the map image from
 * GarageManager's per-map values. It places the start and finish markers by multiplying world X
 * and Z by olcek. Car icons are bound only when EventManager raises OnAICarsCreated with the
 * player and four AI cars. Each LateUpdate then moves the icons, turns firstPivot with the
 * camera's yaw, shifts pivotMap against the player icon and rescales the whole minimap from the
 * player's speed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MiniMap : MonoBehaviour
{
    Transform playerCar, aiCar1, aiCar2, aiCar3, aiCar4;
    Transform cameraTransform;
    public RectTransform playerCarOnMiniMap, aiCar1Icon, aiCar2Icon, aiCar3Icon, aiCar4Icon;
    public RectTransform pivotMap, firstPivot;

    float miniMapWidth, miniMapHeight;
    float pivotOriginRot;
    /// <summary>
    /// World-to-minimap factor: a 300-wide minimap with orgMapWidth 1500 gives 0.2, so world x 500
    /// lands at 100.
    /// </summary>
    float olcek;
    float maxSpeedForZoom = 200f;

    RCCCarControllerV2 rccCarController;

    public float orgMapWidth;
    public float minimumScaleRate, maximumScaleRate;
    float scale;

    private void Awake()
    {
        // GameObject.Find returns null when no active object has that name, so the scene must
        // contain RCCMainCamera or this line throws.
        cameraTransform = GameObject.Find("RCCMainCamera").transform;
        GameObject mapPic = transform.FindChild("First Pivot/Pivot/Map").gameObject;

        float anchoredX = GarageManager.Instance.miniMapCoordinates.x;
        float anchoredY = GarageManager.Instance.miniMapCoordinates.y;
        float rotation = GarageManager.Instance.miniMapCoordinates.rotation;

        float width = GarageManager.Instance.miniMapCoordinates.width;
        float height = GarageManager.Instance.miniMapCoordinates.height;

        mapPic.GetComponent<Image>().rectTransform.anchoredPosition = new Vector2(anchoredX,anchoredY);
        mapPic.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(width, height);
        mapPic.GetComponent<Image>().rectTransform.eulerAngles = new Vector3(0f, 0f, rotation);
        mapPic.GetComponent<Image>().sprite = GarageManager.Instance.selectedMapInfoForGameOver.kroki;

        pivotOriginRot = pivotMap.eulerAngles.y;

        miniMapWidth = GetComponent<RectTransform>().rect.width;
        miniMapHeight = GetComponent<RectTransform>().rect.height;

        // An orgMapWidth of zero makes olcek infinite, which leaves every icon position unusable.
        olcek = miniMapWidth / orgMapWidth;

        //////// Start
        GameObject minimapStart = transform.FindChild("First Pivot/Pivot/MinimapStart").gameObject;
        Transform go = GameObject.Find("Player Car Position").transform;
        // World X becomes UI x and world Z becomes UI y; height is dropped.
        float pozX = go.position.x * olcek;
        float pozZ = go.position.z * olcek;
        float rot = go.eulerAngles.y;
        minimapStart.GetComponent<Image>().rectTransform.anchoredPosition = new Vector2(pozX, pozZ);
        // UI z angles run counterclockwise while world yaw runs clockwise seen from above, so yaw
        // 0 gives 90 and yaw 90 gives 0.
        minimapStart.GetComponent<Image>().rectTransform.eulerAngles = new Vector3(0f, 0f, 90f - rot);


        //////////// Finish
        GameObject minimapEnd = transform.FindChild("First Pivot/Pivot/MinimapEnd").gameObject;
        Transform goEnd = GameObject.Find("Finish MiniMap").transform;
        float pozXEnd = goEnd.position.x * olcek;
        float pozZEnd = goEnd.position.z * olcek;
        float rotEnd = goEnd.eulerAngles.y;
        minimapEnd.GetComponent<Image>().rectTransform.anchoredPosition = new Vector2(pozXEnd, pozZEnd);
        minimapEnd.GetComponent<Image>().rectTransform.eulerAngles = new Vector3(0f, 0f, 90f - rotEnd);
    }

    private void OnEnable()
    {
        EventManager.OnAICarsCreated += HandleAICarsCreatedAction;
    }

    private void OnDisable()
    {
        EventManager.OnAICarsCreated -= HandleAICarsCreatedAction;
    }

    /// <summary>
    /// Needs at least four AI cars, as ElementAt(3) throws on fewer; icons follow the dictionary's
    /// key enumeration order, and the order values are not read.
    /// </summary>
    private void HandleAICarsCreatedAction(GameObject _playerCar, System.Collections.Generic.Dictionary<GameObject, int> aiCarsAndOrders)
    {
        playerCar = _playerCar.transform;
        aiCar1 = aiCarsAndOrders.Keys.ElementAt(0).transform;
        aiCar2 = aiCarsAndOrders.Keys.ElementAt(1).transform;
        aiCar3 = aiCarsAndOrders.Keys.ElementAt(2).transform;
        aiCar4 = aiCarsAndOrders.Keys.ElementAt(3).transform;
        // Only an initial angle; LateUpdate replaces it with the camera yaw every frame.
        firstPivot.eulerAngles = new Vector3(0, 0, playerCar.eulerAngles.y);

        rccCarController = _playerCar.GetComponent<RCCCarControllerV2>();
    }

    /// <summary>
    /// Until the AI-cars event fires, playerCar and rccCarController are null, so nothing is drawn
    /// before then.
    /// </summary>
    private void LateUpdate()
    {
        if (playerCar == null)
        {
            return;
        }
        playerCarOnMiniMap.anchoredPosition = new Vector2(playerCar.position.x * olcek, playerCar.position.z * olcek);
        aiCar1Icon.anchoredPosition = new Vector2(aiCar1.position.x * olcek, aiCar1.position.z * olcek);
        aiCar2Icon.anchoredPosition = new Vector2(aiCar2.position.x * olcek, aiCar2.position.z * olcek);
        aiCar3Icon.anchoredPosition = new Vector2(aiCar3.position.x * olcek, aiCar3.position.z * olcek);
        aiCar4Icon.anchoredPosition = new Vector2(aiCar4.position.x * olcek, aiCar4.position.z * olcek);

        firstPivot.eulerAngles = new Vector3(0f, 0f, cameraTransform.rotation.eulerAngles.y);
        // Moves the map so the player stays centred: a 300x300 minimap with the icon at (100, 40)
        // gives (50, 110), and 50 + 100 = 150.
        pivotMap.anchoredPosition = new Vector3(miniMapWidth * 0.5f - playerCarOnMiniMap.anchoredPosition.x, miniMapHeight * 0.5f - playerCarOnMiniMap.anchoredPosition.y, 0f);
        // Linear zoom: speed 0 gives maximumScaleRate, and 200 or more gives minimumScaleRate.
        // With max 1.5 and min 1.0, speed 100 gives 100 × -0.5 / 200 + 1.5 = 1.25; negative speeds
        // clamp to 0.
        scale = Mathf.Clamp(rccCarController.speedToShow, 0, maxSpeedForZoom) * (minimumScaleRate - maximumScaleRate) / maxSpeedForZoom + maximumScaleRate;
        transform.localScale = new Vector3(scale, scale, 1);

    }
}
