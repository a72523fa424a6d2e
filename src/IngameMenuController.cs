/*
 * Drives the in-game menu. It caches the three stat text meshes, shows saved medals and the stat
 * strings that GameEngine pushes, and moves the menu buttons between two local z depths when the
 * menu opens or closes. On start it decides from the level and saved progress whether the last
 * button in ButtonsInsideMenu is usable, and EnableMenu respects that choice through
 * numButtonsToEnable.
 */
using System;
using UnityEngine;

public class IngameMenuController : MonoBehaviour
{
    public GameObject[] ButtonsInsideMenu;
    public GameObject buttonPause;

    public GameObject statsTime;
    public GameObject statsJumps;
    public GameObject statsFlips;

    public GameObject statsLevel;
    public GameObject statsLevelText;

    public GameObject medalTime;
    public GameObject medalJumps;
    public GameObject medalFlips;

    private TextMesh statsTextTime;
    private TextMesh statsTextJumps;
    private TextMesh statsTextFlips;

    private int numButtonsToEnable = 0;

    private float buttonsEnabledPosY = -4.044116f;
    private float buttonsDisabledPosY = 1.489f;
    void Start()
    {
        statsTextTime = (TextMesh)statsTime.GetComponent<TextMesh>();
        statsTextJumps = (TextMesh)statsJumps.GetComponent<TextMesh>();
        statsTextFlips = (TextMesh)statsFlips.GetComponent<TextMesh>();


        GameObject root = GameObject.Find("rootScene");
        RootSceneScript rootScript = (RootSceneScript)root.GetComponent<RootSceneScript>();

        string levelName = rootScript.GetLevelName();
        int worldIndex = rootScript.GetCurrentWorldNum();
        int level;
        // Names are parsed either as "world" followed by a number, or by the index after the
        // underscore: "level2_3" gives 3.
        if (levelName.StartsWith("world"))
        {
            level = int.Parse(levelName.Substring("world".Length));
        }
        else
        {
            level = int.Parse(levelName.Substring(levelName.IndexOf("_") + 1));;
        }

        int levelNum = level + 1;

        // The last button is hidden and left out of EnableMenu on a world's last level (8, or 15
        // in world 0), or when levelNum exceeds the saved completion value. For example, level 3
        // gives levelNum 4, which is hidden if that value is 3.
        if ((worldIndex != 0 && level == 8) || (worldIndex == 0 && level == 15) || (levelNum > PersistentData.GetLevelCompleted(worldIndex)))
        {
            GameObject button = ButtonsInsideMenu[ButtonsInsideMenu.Length - 1];
            button.renderer.enabled = false;
            button.collider.isTrigger = true;
            numButtonsToEnable = ButtonsInsideMenu.Length - 1;
        }
        else
        {
            numButtonsToEnable = ButtonsInsideMenu.Length;
        }
    }

    public void ShowEarnedMedals(bool hasTimeMedal, bool hasJumpsMedal, bool hasFlipsMedal)
    {
        // Medal renderers are only switched on here, never off.
        if (hasTimeMedal)
        {
            medalTime.renderer.enabled = true;
        }

        if (hasJumpsMedal)
        {
            medalJumps.renderer.enabled = true;
        }

        if (hasFlipsMedal)
        {
            medalFlips.renderer.enabled = true;
        }
    }

    public void SetStats(string statTime, string statJumps, string statFlips)
    {
        statsTextTime.text = statTime;
        statsTextJumps.text = statJumps;
        statsTextFlips.text = statFlips;
    }

    public void EnableMenu()
    {
        for (int i = 0; i < numButtonsToEnable; i++)
        {
            ClickableButton button = ButtonsInsideMenu[i].GetComponent<ClickableButton>();
            button.Enable();
            ButtonsInsideMenu[i].transform.localPosition = new Vector3(ButtonsInsideMenu[i].transform.localPosition.x, ButtonsInsideMenu[i].transform.localPosition.y, buttonsEnabledPosY);
        }
    }

    public void DisableMenu()
    {
        // Unlike EnableMenu, this covers every button, including one left out at start.
        foreach (GameObject Button in ButtonsInsideMenu)
        {
            ClickableButton button = Button.GetComponent<ClickableButton>();
            button.Disable();
            Button.transform.localPosition = new Vector3(Button.transform.localPosition.x, Button.transform.localPosition.y, buttonsDisabledPosY);
        }
    }
}
