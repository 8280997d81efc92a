/*
 * Records level completion and returns to the level menu. LevelUnLock writes progress to "LS" and
 * arms a frame counter, and Update advances that counter until it loads Menu3.
 */
using System.Collections;
using UnityEngine;

public class LevelUnLocker : MonoBehaviour
{
    private string loadLevelNext = string.Empty;
    private int timer = 0;
    private bool startTimer = false;

    /// <summary>
    /// Maps the current scene and Global.reverse to the matching level button number in
    /// MyButtomEvents. For example, Game2 reversed is level 5 and Game4 forward is level 7. Any
    /// other scene keeps the saved value.
    /// </summary>
    public void LevelUnLock()
    {
        string lvlName = Application.loadedLevelName;
        int levelSelect = PlayerPrefs.GetInt("LS");
        int savedLevel = levelSelect;
        if (lvlName == "Game1")
        {
            if (Global.reverse) levelSelect = 4;
            else
                levelSelect = 1;
        }
        if (lvlName == "Game2")
        {
            if (Global.reverse) levelSelect = 5;
            else
                levelSelect = 2;
        }
        if (lvlName == "Game3")
        {
            if (Global.reverse) levelSelect = 6;
            else
                levelSelect = 3;
        }
        if (lvlName == "Game4")
        {
            if (Global.reverse) levelSelect = 8;
            else
                levelSelect = 7;
        }
        if (lvlName == "Game5")
        {
            if (Global.reverse) levelSelect = 10;
            else
                levelSelect = 9;
        }

        // Max keeps progress from going backwards: finishing level 2 with LS at 5 leaves 5 stored.
        PlayerPrefs.SetInt("LS", Mathf.Max(levelSelect, savedLevel));
        startTimer = true;
    }

    private IEnumerator NextLevel()
    {
        yield return new WaitForSeconds(3);
        Application.LoadLevel("Menu3");
    }

    private void Update()
    {
        if (startTimer)
            timer++;
        // Counts frames, not seconds, so the load comes 120 frames after LevelUnLock.
        // Time.timeScale persists across scene loads, so it is set back to 1 before Menu3 loads.
        if (timer >= 120)
        {
            Time.timeScale = 1;
            Application.LoadLevel("Menu3");
        }
    }
}
