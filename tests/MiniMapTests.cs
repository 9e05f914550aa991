/*
 * Tests MiniMap's layout. It places the map picture and the start and finish markers from
 * GarageManager's coordinates, and after EventManager.AICarsCreated it tracks the player and four
 * AI cars. Every expected icon position is world x and z times 0.2, which equals the map's 300
 * width over orgMapWidth 1500. The map also turns with the camera and rescales.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiniMapTests : SceneTest
{
    /// <summary>
    /// Height is fixed at 7; the expected map positions use only x, z and yaw.
    /// </summary>
    static Transform At(string name, float x, float z, float yaw = 0)
    {
        Transform t = Make.Go(name).transform;
        t.position = new Vector3(x, 7, z);
        t.eulerAngles = new Vector3(0, yaw, 0);
        return t;
    }

    static void Near(float x, float y, Vector2 v)
    {
        Assert.Equal(x, v.x, 3);
        Assert.Equal(y, v.y, 3);
    }

    [Fact]
    public void TheMapIsPlacedAndFollowsThePlayerTurningAndZooming()
    {
        At("RCCMainCamera", 0, 0, 40);
        GarageManager garage = Make.Add<GarageManager>("GarageManager");
        garage.miniMapCoordinates = new MiniMapCoordinates { x = 10, y = 20, rotation = 30, width = 400, height = 500 };
        garage.selectedMapInfoForGameOver = new MapInfo { kroki = new Sprite() };
        At("Player Car Position", 100, 200, 30);
        At("Finish MiniMap", 300, 400, 60);

        GameObject map = Make.Go("MiniMap");
        // Kept inactive until every field is set.
        map.SetActive(false);
        ((RectTransform)map.transform).sizeDelta = new Vector2(300, 200);
        GameObject first = Make.Go("First Pivot", map), pivot = Make.Go("Pivot", first);
        Image picture = Make.Add<Image>("Map", pivot), start = Make.Add<Image>("MinimapStart", pivot), end = Make.Add<Image>("MinimapEnd", pivot);
        RectTransform[] icons = Enumerable.Range(0, 5).Select(i => Make.Add<Image>("Icon", pivot).rectTransform).ToArray();
        MiniMap miniMap = map.AddComponent<MiniMap>();
        miniMap.firstPivot = (RectTransform)first.transform;
        miniMap.pivotMap = (RectTransform)pivot.transform;
        miniMap.playerCarOnMiniMap = icons[0];
        miniMap.aiCar1Icon = icons[1];
        miniMap.aiCar2Icon = icons[2];
        miniMap.aiCar3Icon = icons[3];
        miniMap.aiCar4Icon = icons[4];
        miniMap.orgMapWidth = 1500;
        miniMap.minimumScaleRate = 0.8f;
        miniMap.maximumScaleRate = 1.2f;
        map.SetActive(true);
        // Placing the map must print nothing.
        Assert.Equal("", Printed(() => Frames(1)));

        Near(10, 20, picture.rectTransform.anchoredPosition);
        Near(400, 500, picture.rectTransform.sizeDelta);
        Assert.Equal(30f, picture.rectTransform.eulerAngles.z, 3);
        Assert.Same(garage.selectedMapInfoForGameOver.kroki, picture.sprite);
        // Player Car Position (100, 200) times 0.2 gives the start marker at (20, 40); the finish
        // (300, 400) gives (60, 80).
        Near(20, 40, start.rectTransform.anchoredPosition);
        Assert.Equal(60f, start.rectTransform.eulerAngles.z, 3);
        Near(60, 80, end.rectTransform.anchoredPosition);
        Assert.Equal(30f, end.rectTransform.eulerAngles.z, 3);

        RCCCarControllerV2 player = Make.Add<RCCCarControllerV2>("Player");
        player.transform.position = new Vector3(500, 0, 250);
        player.speedToShow = 50;
        Dictionary<GameObject, int> aiCars = Enumerable.Range(1, 4).ToDictionary(i => At("AI", 100 * i, -50 * i).gameObject, i => i);
        EventManager.AICarsCreated(player.gameObject, aiCars);
        Frames(1);
        // The player at x 500, z 250 lands at (100, 50). AI car i at (100i, -50i) lands at (20i,
        // -10i).
        Near(100, 50, icons[0].anchoredPosition);
        for (int i = 1; i <= 4; i++)
            Near(20 * i, -10 * i, icons[i].anchoredPosition);
        // The pivot is half of the 300 by 200 map minus the player icon's (100, 50).
        Near(150 - 100, 100 - 50, ((RectTransform)pivot.transform).anchoredPosition);
        // The outer pivot turns by the camera's 40 degree yaw.
        Assert.Equal(40f, first.transform.eulerAngles.z, 3);
        Assert.Equal(1.1f, map.transform.localScale.x, 4);
        Assert.Equal(1.1f, map.transform.localScale.y, 4);
    }
}
