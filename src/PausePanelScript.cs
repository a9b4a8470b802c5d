/*
 * Fills the pause panel from mission and word state whenever UpdateFields is called. For each of
 * the three selected missions it shows the description, a localized count of what remains for
 * unfinished missions, and a tick image for finished ones. It then copies the word-panel text with
 * its leading tag replaced, and shows the completion image when the word is done. languageManager
 * is fetched inside UpdateFields, so UpdateTextField depends on being called from there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class PausePanelScript : MonoBehaviour
{

    private LanguageManager languageManager;

    public LetterSystem letterSystem;
    public MissionManager missionManager;
    public Text wordText;
    public List<Text> txt;
    public List<GameObject> images;
    public GameObject tick;
    public GameObject skip;

    public GameObject dailyMissionCompleteImage;
    public GameObject dailyMissionBonusRewardImage;



    private void UpdateTextField(int missionIndex)
    {

        // The remaining-count line is the text of the first child of the mission's Text. Example:
        // parameter 10 and count 4 give "6 " followed by the localized "TOGO" string.
        txt[missionIndex].text = missionManager.missionPlayerPref.selectedMissions[missionIndex].updatedMissionDescription;
        if (!missionManager.missionPlayerPref.selectedMissions[missionIndex].completed)
        {
            string langToGo = languageManager.GetTextValue("TOGO");
            txt[missionIndex].transform.GetChild(0).GetComponent<Text>().text = (missionManager.missionPlayerPref.selectedMissions[missionIndex].parameter - missionManager.missionPlayerPref.selectedMissions[missionIndex].count) + " " + langToGo;
        }
        else
        {
            txt[missionIndex].transform.GetChild(0).GetComponent<Text>().text = string.Empty;
        }
    }

    /// <summary>
    /// missionCase 0 shows the image with the tick sprite, 1 hides it, and any other value leaves
    /// it unchanged.
    /// </summary>
    private void UpdateButton(int missionIndex, int missionCase)
    {
        if (missionCase == 0)
        {            
            images[missionIndex].SetActive(true);
            images[missionIndex].GetComponent<Image>().sprite = tick.GetComponent<Image>().sprite;
        }
        else if (missionCase == 1)
        {
            images[missionIndex].SetActive(false);
        }
    }

    public void UpdateFields()
    {
        languageManager = LanguageManager.Instance;
        // Exactly three missions are read, so selectedMissions, txt and images each need at least
        // three entries.
        for (int i = 0; i < 3; i++)
        {
            UpdateTextField(i);
            if (missionManager.missionPlayerPref.selectedMissions[i].completed)
            {
                UpdateButton(i, 0);
            }
            else
            {
                UpdateButton(i, 1);
            }
        }

        string wordPanelText = letterSystem.wordPanelText.text;
        // Everything up to and including the first '>' is dropped and a color tag is put in front.
        // Example: "<color=red>CAT" has '>' at index 10, which leaves "CAT".
        if (wordPanelText.Contains(">"))
        {
            int tagEnd = 0;
            for (int i = 0; i < wordPanelText.Length; i++)
            {
                if (wordPanelText.Substring(i, 1) == ">")
                {
                    break;
                }
                tagEnd++;
            }
            wordPanelText = "<color=#FF8425FF>" + wordPanelText.Substring(tagEnd + 1, wordPanelText.Length - tagEnd - 1);
            wordText.text = wordPanelText;
        }
        else
        {
            wordText.text = letterSystem.wordPanelText.text;
        }

        // The images are switched only when the word is complete; nothing switches them back
        // otherwise.
        if (letterSystem.isWordCompleted)
        {
            dailyMissionCompleteImage.SetActive(true);
            dailyMissionBonusRewardImage.SetActive(false);
        }
    }
}
