/*
 * Connects the game's parts through static events. Each raise method calls every handler
 * subscribed to its event, synchronously and in subscription order, and does nothing when there is
 * none. Because the events are static, they keep their handlers' objects referenced across scene
 * loads until those handlers unsubscribe with -=.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game-wide events; each is raised by the method of its name less "On".
/// </summary>
public static class EventManager
{
    /// <summary>
    /// CarSelector.GoToCar raises this after activating one child. If the index matches no child,
    /// all children are hidden and its previous _car is passed again.
    /// </summary>
    public static event Action<GameObject> OnCarLoaded;
    public static event Action OnNitroButtonDown;
    public static event Action OnNitroButtonUp;
    public static event Action<TuneType.tuneTypeEnum> OnTuneProductClickedForNewItemChange;
    public static event Action<GameObject, Dictionary<GameObject, int>> OnAICarsCreated;
    public static event Action<bool> OnGameOver;
    public static event Action OnKmhOrMph;
    /// <summary>
    /// Raised by Nitro_Quest, not by a method named NitroQuest.
    /// </summary>
    public static event Action<float> OnNitroQuest;
    public static event Action OnCloseInAppPanel;

    public static void CarLoaded(GameObject car)
    {
        // Invoking an event with no handlers would throw NullReferenceException, so each raise
        // method checks first.
        if (OnCarLoaded != null)
            OnCarLoaded(car);
    }

    public static void NitroButtonDown()
    {
        if (OnNitroButtonDown != null)
            OnNitroButtonDown();
    }

    public static void NitroButtonUp()
    {
        if (OnNitroButtonUp != null)
            OnNitroButtonUp();
    }

    public static void TuneProductClickedForNewItemChange(TuneType.tuneTypeEnum tuneType)
    {
        if (OnTuneProductClickedForNewItemChange != null)
            OnTuneProductClickedForNewItemChange(tuneType);
    }

    public static void AICarsCreated(GameObject playerCar, Dictionary<GameObject, int> aiCarsAndOrders)
    {
        if (OnAICarsCreated != null)
            OnAICarsCreated(playerCar, aiCarsAndOrders);
    }

    public static void GameOver(bool isGameFinishedSuccessfully)
    {
        if (OnGameOver != null)
            OnGameOver(isGameFinishedSuccessfully);
    }

    public static void KmhOrMph()
    {
        if (OnKmhOrMph != null)
            OnKmhOrMph();
    }

    /// <summary>
    /// Reports the length of a nitro boost to the quests.
    /// </summary>
    public static void Nitro_Quest(float nitroTime)
    {
        if (OnNitroQuest != null)
            OnNitroQuest(nitroTime);
    }

    public static void CloseInAppPanel()
    {
        if (OnCloseInAppPanel != null)
            OnCloseInAppPanel();
    }
}
