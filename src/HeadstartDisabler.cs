/*
 * Ends an active headstart when a player-tagged collider enters this trigger: it hides the
 * controller's headstart trigger object, stops the headstart and resumes in-game button
 * activation.
 */
using UnityEngine;
    
public class HeadstartDisabler : MonoBehaviour
{
    public GameControllerScript gameController;

    public GameObject player;
    public PathManager pathManager;

    public UIManager uiManager;

    private void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            if (player.GetComponent<PlayerController>().gotHeadstart)
            {
                gameController.headStartTrigger.SetActive(false);
                player.GetComponent<PlayerController>().DisableHeadStart();
                uiManager.ContinueToActivateInGameUIButtons();
            }


        }
    }
}
