/*
 * Runs a reward box: opening it plays its animation, picks one random gift pack, credits it to the
 * game preferences and spawns a clickable gift icon. Clicking an icon shrinks it and disables its
 * button; once no Button under giftParentObject is interactable, the end-screen menu appears after
 * a delay. Empty gifts and any exception while opening go straight to that delayed finish.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BlackBoxActivator : MonoBehaviour
{
    public Transform giftParentObject;
    public GameObject giftObject;
    public Transform positions;

    public GameObject particle;
    public bool multiObject;
    public bool activeObjects;

    public GiftScriptableObject currentGifts;

    public Sprite shieldSprite;
    public Sprite slowMotionSprite;
    public Sprite coinDoublerSprite;
    public Sprite coinSprite;
    public Sprite gemSprite;

    public bool blackBoxMissionActivated;
    public int blackBoxMissionID;
    public MissionManager missionManager;

    public void ScaleAndDestroy(GameObject currentObject)
    {
        iTween.ScaleTo(currentObject, iTween.Hash("scale",Vector3.zero,"time",0.5f,"easetype",iTween.EaseType.easeInCubic));
        currentObject.GetComponent<Button>().interactable = false;
        // selectable stays true only if every child of giftParentObject has a non-interactable
        // Button; each child is expected to carry one.
        bool selectable = true;
        for (int i = 0; i < giftParentObject.childCount; i++)
        {
            if (giftParentObject.GetChild(i).GetComponent<Button>().interactable)
                selectable = false;
        }

        if (selectable)
        {
           StartCoroutine(finishEvent_CR(1f));
        }
    }

    IEnumerator finishEvent_CR(float delayTime)
    {
        // WaitForSeconds uses scaled time, so this waits longer or stalls if timeScale is lowered
        // or zero.
        yield return new WaitForSeconds(delayTime);
        GameObject.Find("InGameSystemScripts").GetComponent<GameControllerScript>().ActivateEndScreenMenuUI();
        Debug.Log("Finish");
    }

    void Start()
    {
        activeObjects = false;
        iTween.ShakeRotation(gameObject, iTween.Hash("amount", Vector3.forward * 5, "time", 100f, "looptype", iTween.LoopType.pingPong));
    }

    public void OpenBlackBox()
    {
        if (blackBoxMissionActivated)
        {
            // Mission progress is counted before the try block, so it is recorded even if opening
            // fails.
            missionManager.UpdateAndCheckMissionParameter(blackBoxMissionID);
        }

        try
        {
            iTween.Stop(gameObject);
            transform.GetChild(0).GetComponent<Button>().interactable = false;
            GetComponent<Animator>().SetTrigger("Open");
            particle.gameObject.SetActive(true);
            GetComponent<FadeInOut>().StartFade(0, 1);
            SelectRandomGift();
        }

        catch
        {
            // Any exception above, such as a missing component or child, still ends with the end
            // screen after 1.5 seconds.
            StartCoroutine(finishEvent_CR(1.5f));
        }
    }

    public void SelectRandomGift()
    {
        // Every pack has an equal chance; integer Range excludes the upper bound, giving 0 to
        // Length-1. Only the first entry of the chosen pack is used.
        int giftPackID = Random.Range(0, currentGifts.allGifts.Length);
        string giftName = currentGifts.allGifts[giftPackID].giftPacks[0].giftName;
        int giftCount = currentGifts.allGifts[giftPackID].giftPacks[0].giftCount;
        Debug.Log(giftName + " --- " + giftCount);
        // Boost gifts add exactly one boost whatever giftCount says, while Coins and Gem add
        // giftCount itself.
        switch (giftName)
        {
            case "Shield":
                GameObject.Find("InGameSystemScripts").GetComponent<GameControllerScript>().gamePref.shieldBoostCount += 1;
                GenerateNewObjects(shieldSprite,giftCount);
                break;

            case "Slow Motion":
                GameObject.Find("InGameSystemScripts").GetComponent<GameControllerScript>().gamePref.slowMotionBoostCount += 1;
                GenerateNewObjects(slowMotionSprite,giftCount);
                break;

            case "Coin Doubler":
                GameObject.Find("InGameSystemScripts").GetComponent<GameControllerScript>().gamePref.coinBoostCount += 1;
                GenerateNewObjects(coinDoublerSprite,giftCount);
                break;

            case "Coins":
                GameObject.Find("InGameSystemScripts").GetComponent<GameControllerScript>().gamePref.coinCount += giftCount;
                GenerateNewObjects(coinSprite,giftCount);
                break;

            case "Gem":
                GameObject.Find("InGameSystemScripts").GetComponent<GameControllerScript>().gamePref.gemCount += giftCount;
                GenerateNewObjects(gemSprite,giftCount);
                break;

            case "Empty":
                // A null sprite marks the empty box; GenerateNewObjects then schedules the finish
                // instead of showing an icon.
                GenerateNewObjects(null,0);
                break;
        }
    }

    public void GenerateNewObjects(Sprite giftSprite,int giftCount)
    {
        GameObject createdGift = Instantiate(giftObject, giftParentObject);
        createdGift.GetComponent<Button>().onClick.AddListener(() => { ScaleAndDestroy(createdGift); });
        // Starts at zero scale so the tween grows it in; an empty gift's icon stays at zero scale.
        createdGift.transform.localScale = Vector3.zero;
        if (giftSprite != null)
        {
            createdGift.SetActive(true);
            createdGift.GetComponent<Image>().sprite = giftSprite;
            createdGift.GetComponent<Image>().SetNativeSize();
            // The count label shows only for counts of 2 or more.
            if (giftCount < 2)
            {
                createdGift.transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                createdGift.transform.GetChild(0).gameObject.SetActive(true);
                createdGift.transform.GetChild(0).GetComponent<Text>().text = giftCount.ToString();
            }

            iTween.ScaleTo(createdGift, iTween.Hash("scale", Vector3.one * 0.5f, "time", 1f, "easetype", iTween.EaseType.linear));
            // Flies to the first grandchild of positions over the same second as the scale-up to
            // half size.
            iTween.MoveTo(createdGift, iTween.Hash("position", positions.GetChild(0).GetChild(0).transform.position, "time", 1f, "easetype", iTween.EaseType.linear));
        }
        else
        {
            StartCoroutine(finishEvent_CR(1.5f));
        }
    }

    void Update()
    {

    }
}
