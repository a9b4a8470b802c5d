/*
 * Keeps the player's three active missions, saving them as JSON in Missions.dat under the
 * persistent data path and loading them in Start. A new set is built from MissionDatabase into
 * availableMissions, and three are then moved at random into selectedMissions. Each selected
 * mission's type switches on a flag and a slot index on the player, store, game or black-box
 * component. Progress arrives through UpdateAndCheckMissionParameter, which completes a mission
 * once its count reaches its parameter. After three completions it raises the mission level and
 * sets createNewMissionSet, which MissionPanelScript uses to build the next set. A mission's
 * position in selectedMissions must stay fixed, because ActivateChecker stores it as the slot ID.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SmartLocalization;
using UnityEngine;
using Random = UnityEngine.Random;

public class MissionManager : MonoBehaviour
{
	/// <summary>
	/// Taken from LanguageManager.Instance in Start; until then it is null, so description lookups
	/// need Start to have run.
	/// </summary>
	LanguageManager languageManager;
	
    public GameControllerScript gameController;

    public PlayerController playerController;

    public MissionPlayerPref missionPlayerPref;

    public MissionDatabase missionDatabase;

    public StorePanelScript storePanelScript;

    public UnityEngine.UI.Text panelText;

    public GameObject panel;

    public Transform panelMainPos;

    public Transform panelLerpPos;


    public int missionLevel;


    [Header("Activation Methods")] public BlackBoxActivator blackBoxActivator;


    private void Start()
    {
		languageManager = LanguageManager.Instance;

        Debug.Log(Application.persistentDataPath);

        if (File.Exists(Application.persistentDataPath + "/Missions.dat"))
        {
            try
            {
                // A failure while reading or parsing is logged and a fresh set is built instead.
                using (StreamReader reader = new StreamReader(File.Open(Application.persistentDataPath + "/Missions.dat", FileMode.Open)))
                {
                    missionPlayerPref = JsonUtility.FromJson<MissionPlayerPref>(reader.ReadToEnd());
                    Debug.Log("Selected missions count:" + missionPlayerPref.selectedMissions.Count);

                    // Descriptions are rebuilt from the current language instead of using the
                    // saved text. Checkers are switched back on only for unfinished missions, each
                    // with its position i as its slot ID, so completed missions stop counting.
                    for (int i = 0; i < missionPlayerPref.selectedMissions.Count; i++)
                    {
                        UpdateMissionDescription(missionPlayerPref.selectedMissions[i]);
                        if (!missionPlayerPref.selectedMissions[i].completed)
                        {
                            ActivateChecker(missionPlayerPref.selectedMissions[i].type, i);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                // A fresh MissionPlayerPref is installed first because CreateMissionSet appends to
                // the lists rather than clearing them.
                missionPlayerPref = new MissionPlayerPref();
                CreateMissionSet();
            }
        }
        else
        {
            missionPlayerPref = new MissionPlayerPref();
            CreateMissionSet();
        }
    }

    public void UpdateAllMissionDescriptions()
    {
        for (int i = 0; i < missionPlayerPref.selectedMissions.Count; i++)
        {
            if (!missionPlayerPref.selectedMissions[i].completed)
            {
                UpdateMissionDescription(missionPlayerPref.selectedMissions[i]);
            }
        }
    }

    /// <summary>
    /// Builds one MissionScript for each MissionDatabase entry, with the target scaled by the
    /// game's mission level: level 2 and a database parameter of 5 give a target of 10. The
    /// missions are appended to availableMissions, so callers first install a fresh
    /// MissionPlayerPref. The completion count is reset here, and then three missions are drawn.
    /// </summary>
    public void CreateMissionSet()
    {
        missionPlayerPref.numberOfMissionsCompleted = 0;
        for (int i = 0; i < missionDatabase.missions.Count; i++)
        {
            MissionType missionType = missionDatabase.missions[i];

            MissionScript mission = new MissionScript();
            mission.key = missionType.key;
            mission.parameter = gameController.gamePref.missionLevel * missionType.parameter;
            mission.count = 0;
            mission.skippable = true;
            mission.type = missionType.type;
            mission.completed = false;
            missionPlayerPref.availableMissions.Add(mission);
        }


        SelectRandomMissions();
    }

    /// <summary>
    /// Draws three distinct missions: each pick is removed from availableMissions before the next
    /// draw, so the pool must hold at least three. The loop index i becomes the mission's slot in
    /// selectedMissions and is passed to ActivateChecker as its ID.
    /// </summary>
    void SelectRandomMissions()
    {
        for (int i = 0; i < 3; i++)
        {
            int newIndex = Random.Range(0, missionPlayerPref.availableMissions.Count);
            MissionScript selectedMission = missionPlayerPref.availableMissions[newIndex];
            missionPlayerPref.availableMissions.Remove(selectedMission);
            missionPlayerPref.selectedMissions.Add(selectedMission);


            UpdateMissionDescription(selectedMission);


            ActivateChecker(selectedMission.type, i);
        }
    }

    /// <summary>
    /// Swaps the mission in one slot for a random unused one and keeps the slot index, so the IDs
    /// held by the other missions' checkers stay valid. The old checker is switched off before the
    /// mission is removed. The new mission is marked unskippable, which makes the panel hide its
    /// skip buttons, and it is inserted back at missionIndex. The skipped mission is dropped from
    /// both lists and does not return to the pool. availableMissions must not be empty.
    /// </summary>
    public void SkipMission(int missionIndex)
    {
        Debug.Log("mis: " + missionIndex);

        DeactivateChecker(missionPlayerPref.selectedMissions[missionIndex].type);
        missionPlayerPref.selectedMissions.RemoveAt(missionIndex);

        int newIndex = Random.Range(0, missionPlayerPref.availableMissions.Count);
        MissionScript newMission = missionPlayerPref.availableMissions[newIndex];

        newMission.skippable = false;
        UpdateMissionDescription(newMission);


        ActivateChecker(newMission.type, missionIndex);

        missionPlayerPref.availableMissions.Remove(newMission);


        missionPlayerPref.selectedMissions.Insert(missionIndex, newMission);
    }


    /// <summary>
    /// Fills in the localized template for the mission type by replacing every '%' with the target;
    /// with a parameter of 10, each '%' becomes '10'. The result is stored on the mission, so it is
    /// saved along with it.
    /// </summary>
    void UpdateMissionDescription(MissionScript mission)
    {
        string missionDescription = SelectMissionDescription(mission.type);


        missionDescription = missionDescription.Replace("%", mission.parameter.ToString());

        mission.updatedMissionDescription = missionDescription;
    }

    private string SelectMissionDescription(int missionType)
    {
        // These type numbers must match ActivateChecker and DeactivateChecker. An unknown type
        // gives an empty description.
        switch (missionType)
        {
            case 1:
                return languageManager.GetTextValue("MISSIONJUMP");
            case 2:
                return languageManager.GetTextValue("MISSIONRUN");
            case 3:
                return languageManager.GetTextValue("MISSIONFLY");
            case 4:
                return languageManager.GetTextValue("MISSIONCOLLECT");
            case 5:
                return languageManager.GetTextValue("MISSIONINVISIBLE");
            case 6:
                return languageManager.GetTextValue("MISSIONBUY"); 
            case 7:
                return languageManager.GetTextValue("MISSIONUPGRADE");
            case 8:
                return languageManager.GetTextValue("MISSIONSLIDE");
            case 9:
                return languageManager.GetTextValue("MISSIONMAGNET");
            case 10:
                return languageManager.GetTextValue("MISSIONSLOW");
            case 11:
                return languageManager.GetTextValue("MISSIONSHIELD");
            case 12:
                return languageManager.GetTextValue("MISSIONBLACK");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Writes the whole mission state as JSON when the component is destroyed. FileMode.Create
    /// replaces any earlier file, and Start reads this file back.
    /// </summary>
    private void OnDestroy()
    {
        FileStream file = new FileStream(Application.persistentDataPath + "/Missions.dat", FileMode.Create);

        StreamWriter writer = new StreamWriter(file);

        writer.Write(JsonUtility.ToJson(missionPlayerPref));
        writer.Close();
    }

    /// <summary>
    /// Switches on the counter for a mission type on the component that tracks that action, and
    /// stores the slot index that UpdateAndCheckMissionParameter and SkipMission take. Types
    /// outside 1–12 change nothing.
    /// </summary>
    private void ActivateChecker(int type, int missionIndex)
    {
        switch (type)
        {
            case 1:
                playerController.jumpMissionActivated = true;
                playerController.jumpMissionID = missionIndex;
                break;
            case 2:
                playerController.runMissionActivated = true;
                playerController.runMissionID = missionIndex;
                break;
            case 3:
                playerController.flyMissionActivated = true;
                playerController.flyMissionId = missionIndex;
                break;
            case 4:
                playerController.coinMissionActivated = true;
                playerController.coinMissionID = missionIndex;
                break;
            case 5:
                playerController.invisibilityMissionActivated = true;
                playerController.invisibilityMissionId = missionIndex;
                break;
            case 6:
                storePanelScript.buyMissionActivated = true;
                storePanelScript.buyMissionId = missionIndex;
                break;
            case 7:
                storePanelScript.upgradeMissionActivated = true;
                storePanelScript.upgradeMissionId = missionIndex;
                break;
            case 8:
                playerController.crouchMissionActivated = true;
                playerController.crouchMissionID = missionIndex;
                break;
            case 9:
                playerController.magnetMissionActivated = true;
                playerController.magnetMissionId = missionIndex;
                break;
            case 10:
                gameController.slowTimeMissionActivated = true;
                gameController.slowTimeMissionId = missionIndex;
                break;
            case 11:
                gameController.shieldMissionActivated = true;
                gameController.shieldMissionId = missionIndex;
                break;
            case 12:
                blackBoxActivator.blackBoxMissionActivated = true;
                blackBoxActivator.blackBoxMissionID = missionIndex;
                break;    
        }
    }

    /// <summary>
    /// Clears only the activated flag; the stored slot ID stays as it is until the next activation
    /// overwrites it.
    /// </summary>
    private void DeactivateChecker(int type)
    {
        switch (type)
        {
            case 1:
                playerController.jumpMissionActivated = false;
                break;
            case 2:
                playerController.runMissionActivated = false;
                break;
            case 3:
                playerController.flyMissionActivated = false;
                break;
            case 4:
                playerController.coinMissionActivated = false;
                break;
            case 5:
                playerController.invisibilityMissionActivated = false;
                break;
            case 6:
                storePanelScript.buyMissionActivated = false;
                break;
            case 7:
                storePanelScript.upgradeMissionActivated = false;
                break;
            case 8:
                playerController.crouchMissionActivated = false;
                break;
            case 9:
                playerController.magnetMissionActivated = false;
                break;
            case 10:
                gameController.slowTimeMissionActivated = false;
                break;
            case 11:
                gameController.shieldMissionActivated = false;
                break;
            case 12:
                blackBoxActivator.blackBoxMissionActivated = false;
                break;
        }
    }

    /// <summary>
    /// Adds one to the slot's count and completes the mission when the count reaches the parameter;
    /// a target of 10 completes on the tenth call. On completion the panel slides in over 2 seconds
    /// and shows the description with the completed text. The slide back is scheduled, the checker
    /// is switched off, and numberOfMissionsCompleted goes up.
    /// </summary>
    public void UpdateAndCheckMissionParameter(int missionIndex)
    {
        missionPlayerPref.selectedMissions[missionIndex].count++;
        if (missionPlayerPref.selectedMissions[missionIndex].count >=
            missionPlayerPref.selectedMissions[missionIndex].parameter)
        {
            iTween.MoveTo(panel, panelLerpPos.position, 2);
            panelText.text = missionPlayerPref.selectedMissions[missionIndex].updatedMissionDescription  + " " + languageManager.GetTextValue("COMPLETED"); 
            StartCoroutine(PanelDownDelay());

            DeactivateChecker(missionPlayerPref.selectedMissions[missionIndex].type);

            missionPlayerPref.selectedMissions[missionIndex].completed = true;
            missionPlayerPref.numberOfMissionsCompleted++;
            // On the third completion the level rises, which scales the targets of the next set.
            // createNewMissionSet asks MissionPanelScript.UpdateFields to build that set, and the
            // panel text is replaced by the all-done message.
            if (missionPlayerPref.numberOfMissionsCompleted == 3)
            {
                gameController.gamePref.missionLevel++;

                missionPlayerPref.createNewMissionSet = true;
                panelText.text = languageManager.GetTextValue("MISSIONSDONE"); 
            }
        }
    }

    /// <summary>
    /// Discards all progress and builds a new set at the current mission level.
    /// </summary>
    public void DebugResetMissions()
    {
        missionPlayerPref = new MissionPlayerPref();
        CreateMissionSet();
    }

    /// <summary>
    /// Waits 3 seconds after the completion panel starts its 2-second slide, then moves it back to
    /// its main position.
    /// </summary>
    IEnumerator PanelDownDelay()
    {
        yield return new WaitForSeconds(3f);
        iTween.MoveTo(panel, panelMainPos.position, 2);
    }
}

/// <summary>
/// Saved state: the pool of unused missions, the three selected missions, the number completed in
/// the current set, and the flag that asks for a new set. Both lists start empty, so a new instance
/// is ready for CreateMissionSet.
/// </summary>
[System.Serializable]
public class MissionPlayerPref
{
    public bool createNewMissionSet;

    public int numberOfMissionsCompleted;

    public List<MissionScript> availableMissions = new List<MissionScript>();
    public List<MissionScript> selectedMissions = new List<MissionScript>();
}

/// <summary>
/// One mission instance. parameter is the target, count is the progress, and
/// updatedMissionDescription is the localized text with the target filled in. type, from 1 to 12,
/// selects both the description and the checker.
/// </summary>
[System.Serializable]
public class MissionScript
{
	public string key;
    public string updatedMissionDescription;
    public int parameter;
    public int count;
    public bool skippable;
    public int type;

    public bool completed;
}

/// <summary>
/// Database template for a mission; its parameter is multiplied by the mission level when instances
/// are built.
/// </summary>
[System.Serializable]
public class MissionType
{
    public int type;
	public string key;
    public int parameter;
    public int multiplierParameter;
}
