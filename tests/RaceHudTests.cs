/*
 * Drives the race HUD manager through its speed trap, position and time challenge modes in a
 * hand-built scene. The constructor wires every panel, text and row prefab into the manager before
 * it becomes active. Tests then call its methods, step frames and read back panel visibility, row
 * texts, toggles and the OnGameOver values recorded in a shared list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceHudTests : SceneTest
{
    readonly GameTypeUIManager hud;
    readonly GameObject[] panels;
    readonly GameObject rows;
    readonly Text passSpeed, unit, countdown, difference;
    readonly Timer timer = Make.Add<Timer>("Timer");
    readonly List<bool> gameOvers = new List<bool>();

    public RaceHudTests()
    {
        timer.tag = "Timer";
        GameObject ui = Make.Go("HUD");
        // Kept inactive while its fields are filled, so the manager only wakes once every
        // reference is set.
        ui.SetActive(false);
        hud = ui.AddComponent<GameTypeUIManager>();
        panels = new[] { hud.speedTrapPanel = Make.Go("SpeedTrap", ui), hud.carPositionsPanel = Make.Go("Positions", ui), hud.timeChallangePanel = Make.Go("TimeChallange", ui) };
        rows = hud.speedTrapCarNamesContainer = Make.Add<ToggleGroup>("Rows", ui).gameObject;
        // The row prefab's child paths, Rank, Speeds/speed and Toggle, are the paths that Rows
        // looks up in each created row.
        GameObject row = hud.speedTrapCarNamePrefab = Make.Go("Row");
        Make.Add<Text>("Rank", row);
        Make.Add<Text>("speed", Make.Go("Speeds", row));
        Make.Add<Toggle>("Toggle", row);
        hud.passSpeedText = passSpeed = Make.Add<Text>("PassSpeed", Make.Add<CanvasGroup>("PassSpeedPopUp", ui).gameObject);
        hud.passSpeedKPHText = unit = Make.Add<Text>("Unit", ui);
        hud.countdownText = countdown = Make.Add<Text>("Countdown", Make.Go("CountdownPanel", ui));
        hud.timeDifferenceText = difference = Make.Add<Text>("Difference", Make.Add<CanvasGroup>("DifferencePopUp", ui).gameObject);
        ui.SetActive(true);
        // Each bool raised with OnGameOver is appended here, and Dispose removes the handler so
        // this static event stops feeding the list.
        EventManager.OnGameOver += gameOvers.Add;
    }

    public override void Dispose()
    {
        EventManager.OnGameOver -= gameOvers.Add;
        base.Dispose();
    }

    bool[] PanelsOn()
    {
        return panels.Select(p => p.activeSelf).ToArray();
    }

    T[] Rows<T>(string path)
    {
        // Reads component T at the given child path of each row, in sibling order, so index 0
        // holds rank 1.
        return rows.transform.Cast<Transform>().Select(r => r.Find(path).GetComponent<T>()).ToArray();
    }

    static void FadesAndHides(Text text)
    {
        CanvasGroup popUp = text.transform.parent.GetComponent<CanvasGroup>();
        Assert.True(popUp.gameObject.activeSelf);
        // At the default 0.02 s per frame, 35 frames is 0.7 s, when the pop-up must be partly
        // faded; after 25 more, 1.2 s in all, it must be hidden.
        Frames(35);
        Assert.InRange(popUp.alpha, 0.01f, 0.99f);
        Frames(25);
        Assert.False(popUp.gameObject.activeSelf);
    }

    [Fact]
    public void TheSpeedTrapRanksCarsInTheSavedUnit()
    {
        hud.ShowAIUI();
        Assert.Equal(new[] { false, true, false }, PanelsOn());
        hud.ShowTimeChallangeUI();
        Assert.Equal(new[] { false, false, true }, PanelsOn());
        // Console output is captured and discarded.
        Printed(hud.ShowSpeedTrapUI);
        Assert.Equal(new[] { true, false, false }, PanelsOn());

        hud.CreateSpeedTrapCarNames(3);
        Assert.Equal(new[] { "1", "2", "3" }, Rows<Text>("Rank").Select(t => t.text));
        // Fresh rows have only the last toggle on; passing 2 below moves it to the second row.
        Assert.Equal(new[] { false, false, true }, Rows<Toggle>("Toggle").Select(t => t.isOn));
        Assert.Equal("KPH", unit.text);
        hud.HandleSpeedTrapCars(new List<int> { 210, 150, 100 }, 2);
        Assert.Equal(new[] { "210", "150", "100" }, Rows<Text>("Speeds/speed").Select(t => t.text));
        Assert.Equal(new[] { false, true, false }, Rows<Toggle>("Toggle").Select(t => t.isOn));

        PlayerPrefs.SetInt("IsKm", 1);
        EventManager.KmhOrMph();
        // Switching to MPH rewrites the stored speeds: 210, 150 and 100 km/h become 130, 93 and 62
        // as whole numbers, about 0.62 each.
        Assert.Equal(new[] { "130", "93", "62" }, Rows<Text>("Speeds/speed").Select(t => t.text));
        Assert.Equal("MPH", unit.text);
        hud.SetSpeedTrapPassSpeedText(100);
        Assert.Equal("62", passSpeed.text);
        FadesAndHides(passSpeed);
    }

    [Fact]
    public void TheTimeChallengeShowsGateTimesAndCountsDown()
    {
        hud.InitTimeChallangeUI();
        hud.SetNextGateTimeToTimer(42f);
        Assert.Equal(42f, timer.currentTime);
        hud.SetTimeDifferenceText(3.25f);
        // 3.25 s is shown as signed seconds and hundredths.
        Assert.Equal("+03:25", difference.text);
        FadesAndHides(difference);

        // One frame at 0.25 s takes 75.5 down to 75.25, shown as 01 minute, 15 seconds and 25
        // hundredths.
        Time.deltaTime = 0.25f;
        hud.StartCountdown(75.5f);
        Frames(1);
        Assert.Equal("01:15:25", countdown.text);
    }

    [Fact]
    public void TheCountdownRaisesGameOverOnceAtZero()
    {
        Time.deltaTime = 0.25f;
        hud.StartCountdown(0.5f);
        // Zero is reached after two frames; the other three check that no second event follows.
        Frames(5);
        Assert.Equal("00:00:00", countdown.text);
        Assert.False(countdown.transform.parent.gameObject.activeSelf);
        Assert.Equal(new[] { false }, gameOvers);
    }

    [Fact]
    public void ASuccessfulFinishStopsTheCountdown()
    {
        Time.deltaTime = 1f;
        hud.StartCountdown(10f);
        Frames(1);
        EventManager.GameOver(true);
        // Twelve more seconds would pass zero, yet the text stays at 9 s and only the single true
        // is recorded.
        Frames(12);
        Assert.Equal("00:09:00", countdown.text);
        Assert.False(countdown.gameObject.activeSelf);
        Assert.Equal(new[] { true }, gameOvers);
    }
}
