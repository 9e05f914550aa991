/*
 * Each public switch method hides all four screens except its target, so only the target stays
 * active. None of them targets topMenuScreen, which ShowOnly only ever hides.
 */
using UnityEngine;

/// <summary>
/// Shows one menu screen and hides the others.
/// </summary>
public class SwitchScreens : MonoBehaviour
{
    public GameObject topMenuScreen;
    public GameObject carSelectionScreen;
    public GameObject selectLevelScreen;
    public GameObject selectGameTypeScreen;

    public void SwitchScreenToCarSelectionFromTopMenu()
    {
        ShowOnly(carSelectionScreen);
    }

    public void switchScreenToSelectLevel()
    {
        ShowOnly(selectLevelScreen);
    }

    public void switchScreenToSelectGameType()
    {
        ShowOnly(selectGameTypeScreen);
    }

    void ShowOnly(GameObject screen)
    {
        // An unassigned screen field makes this loop throw before the remaining screens are set.
        foreach (GameObject s in new[] { topMenuScreen, carSelectionScreen, selectLevelScreen, selectGameTypeScreen })
            s.SetActive(s == screen);
    }
}
