/*
 * Drives the three mission rows of the mission panel: their descriptions, remaining counts, tick
 * or skip buttons, the mission level and the collected word. UpdateFields refreshes everything,
 * and first builds a new set through MissionManager when the manager has flagged one.
 * SkipMissionButton spends 200 coins to swap a row's mission and then redraws that row. The txt,
 * buttons and buttonsSkip lists use the same slot numbers as MissionManager's selectedMissions.
 */
using System;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class MissionPanelScript : MonoBehaviour
{
	LanguageManager languageManager;
    public MissionManager missionManager;

    public List<Text> txt;
    public List<GameObject> buttons;
    public List<GameObject> buttonsSkip;
    public GameObject tick;
    public GameObject skip;

    public Text WordText;
    public Text missionlevel;

    public LetterSystem letterSystem;
    public GameObject dailyMissionCompleteImage;
    public GameObject dailyMissionBonusRewardImage;


    private GameControllerScript gameController;

    private void Start()
    {
        gameController = GetComponent<GameControllerScript>();
    }

    /// <summary>
    /// Does nothing with fewer than 200 coins. The buttons are hidden before the swap, the row is
    /// redrawn after SkipMission so it shows the new mission, and the coins are taken last.
    /// </summary>
    public void SkipMissionButton(int missionIndex)
    {
        if (gameController.gamePref.coinCount >= 200)
        {
            UpdateButton(missionIndex, 1);
            buttons[missionIndex].GetComponent<Button>().interactable = false;
            buttons[missionIndex].gameObject.SetActive(false);
            buttonsSkip[missionIndex].gameObject.SetActive(false);
            missionManager.SkipMission(missionIndex);
            UpdateTextField(missionIndex);
            gameController.gamePref.coinCount -= 200;
        }
    }

    /// <summary>
    /// Assigns languageManager here because the "to go" label below reads it.
    /// </summary>
    void UpdateTextField(int missionIndex)
    {
		languageManager = LanguageManager.Instance;
        Debug.Log("Mission index: " + missionIndex + "MC: " + missionManager.missionPlayerPref.selectedMissions.Count);


        txt[missionIndex].text = missionManager.missionPlayerPref.selectedMissions[missionIndex].updatedMissionDescription;

        // The first child of the description text shows what is left, target minus count: a target
        // of 10 with 4 done shows 6 followed by the localized to-go text. Completed rows show
        // nothing there.
        if (!missionManager.missionPlayerPref.selectedMissions[missionIndex].completed)
        {
			string langToGo = languageManager.GetTextValue("TOGO");
			txt[missionIndex].transform.GetChild(0).GetComponent<Text>().text =
                (missionManager.missionPlayerPref.selectedMissions[missionIndex].parameter -
                 missionManager.missionPlayerPref.selectedMissions[missionIndex].count) + " " + langToGo; 
        }
        else
        {
            txt[missionIndex].transform.GetChild(0).GetComponent<Text>().text = string.Empty;
        }
    }

    /// <summary>
    /// Case 0 shows the tick sprite on the main button and hides the skip button. Case 1 puts the
    /// skip sprite on the main button, hides that button and shows the separate skip button. Any
    /// other value changes nothing.
    /// </summary>
    private void UpdateButton(int missionIndex, int missionCase)
    {
        if (missionCase == 0)
        {
            buttonsSkip[missionIndex].gameObject.SetActive(false);
            buttons[missionIndex].gameObject.SetActive(true);
            buttons[missionIndex].GetComponent<Image>().sprite = tick.GetComponent<Image>().sprite;
        }
        else if (missionCase == 1)
        {
            buttons[missionIndex].GetComponent<Image>().sprite = skip.GetComponent<Image>().sprite;
            buttons[missionIndex].gameObject.SetActive(false);
            buttonsSkip[missionIndex].gameObject.SetActive(true);
        }
    }

    public void UpdateFields()
    {
        // Consumes the flag set after three completions; a fresh state is installed before
        // CreateMissionSet because that method appends to the lists.
        if (missionManager.missionPlayerPref.createNewMissionSet)
        {
            missionManager.missionPlayerPref.createNewMissionSet = false;
            missionManager.missionPlayerPref = new MissionPlayerPref();
            missionManager.CreateMissionSet();
        }

        // Expects three entries in each list and in selectedMissions. Completed rows get a tick
        // and a disabled Button component. Unfinished rows show the skip button, unless the
        // mission is itself a replacement, which cannot be skipped again.
        for (int i = 0; i < 3; i++)
        {
            buttons[i].GetComponent<Button>().interactable = true;
            buttonsSkip[i].gameObject.SetActive(false);
            UpdateTextField(i);
            if (missionManager.missionPlayerPref.selectedMissions[i].completed)
            {
                UpdateButton(i, 0);
                buttons[i].GetComponent<Button>().enabled = false;
            }
            else
            {
                UpdateButton(i, 1);
                if (!missionManager.missionPlayerPref.selectedMissions[i].skippable)
                {
                    buttons[i].gameObject.SetActive(false);
                    buttonsSkip[i].gameObject.SetActive(false);
                }
            }
        }

        
        Debug.Log(letterSystem.wordPanelText.text);
        string word = letterSystem.wordPanelText.text;
        // Drops everything up to and including the first '>' and puts a color tag in front:
        // '<b>CAT' gives a tagEnd of 2 and keeps 'CAT'.
        if (word.Contains(">"))
        {
            int tagEnd = 0;
            for (int i = 0; i < word.Length; i++)
            {
                if (word.Substring(i,1) == ">")
                    break;
                tagEnd++;
            }

            word = "<color=#FF8425FF>" + word.Substring(tagEnd+1, word.Length - tagEnd - 1);
            WordText.text = word;
        }
        else
            WordText.text = letterSystem.wordPanelText.text;
        
        missionlevel.text = "x" + missionManager.gameController.gamePref.missionLevel.ToString();
        
        // Only the completed case is handled; otherwise both images keep their current state.
        if (letterSystem.isWordCompleted)
        {
            dailyMissionCompleteImage.SetActive(true);
            dailyMissionBonusRewardImage.SetActive(false);
        }
    }
}
