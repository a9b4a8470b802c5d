/*
 * Trigger volume that retires scene objects the run has passed, choosing what to do from the type
 * number on their TypeScript component. Path pieces have their inner objects hidden, are
 * deactivated and are put back under the matching path group for the current place. Boosts return
 * under the pool's Boosts object, and letters are marked as out of the scene. Other listed types
 * are left alone.
 */
using UnityEngine;

public class ObjectCleaner : MonoBehaviour
{
    public PoolManager poolManager;
    public PathManager pathManager;
    public DifficultyManager difficultyManager;

    void OnTriggerEnter(Collider collider)
    {
        // Colliders without a TypeScript are ignored, and so are type numbers with no case. Types
        // 199 and 201–203 are listed but also left untouched.
        if (collider.gameObject.GetComponent<TypeScript>())
        {
            switch (collider.gameObject.GetComponent<TypeScript>().type)
            {
                case -10:
                    collider.gameObject.SetActive(false);
                    break;
                case 10:
                    // Types 10, 11 and 12 differ only in the group they return to: normal,
                    // lane-switch or turning paths, under that group's child at
                    // pathManager.currentPlace.
                    ResetInnerObjects(collider.gameObject.transform);
                    collider.gameObject.SetActive(false);
                    collider.gameObject.transform.SetParent(pathManager.normalPaths.transform.GetChild(pathManager.currentPlace));
                    break;
                case 11:
                    ResetInnerObjects(collider.gameObject.transform);
                    collider.gameObject.SetActive(false);
                    collider.gameObject.transform.SetParent(pathManager.laneSwitchPaths.transform.GetChild(pathManager.currentPlace));
                    break;
                case 12:

                    ResetInnerObjects(collider.gameObject.transform);
                    collider.gameObject.SetActive(false);
                    collider.gameObject.transform.SetParent(pathManager.turningPaths.transform.GetChild(pathManager.currentPlace));
                    break;
                case 201:
                    break;
                case 202:
                    break;
                case 203:
                    break;
                case 199:
                    break;
                case 105:
                    collider.gameObject.SetActive(false);
                    collider.gameObject.transform.SetParent(poolManager.Boosts.transform);
                    break;
                case 104:
                    collider.gameObject.SetActive(false);
                    // Letters are only deactivated and flagged; they are not reparented.
                    collider.gameObject.GetComponent<LetterScript>().inScene = false;

                    break;
                case 101:
                    collider.gameObject.SetActive(false);

                    collider.gameObject.transform.SetParent(poolManager.Boosts.transform);
                    break;
                case 102:
                    collider.gameObject.SetActive(false);

                    collider.gameObject.transform.SetParent(poolManager.Boosts.transform);
                    break;
                case 103:
                    collider.gameObject.SetActive(false);

                    collider.gameObject.transform.SetParent(poolManager.Boosts.transform);
                    break;
            }
           
        }

    }

    /// <summary>
    /// Expects the path's first child to hold its placed objects, and deactivates each direct child
    /// of that container; deeper children keep their own active state.
    /// </summary>
    void ResetInnerObjects(Transform currentPath)
    {
        Transform pathKeeper = currentPath.GetChild(0);
        for (int i = 0; i < pathKeeper.childCount; i++)
        {

            pathKeeper.GetChild(i).gameObject.SetActive(false);
           
        }
    }

    /// <summary>
    /// Stops the animation of every object under the obstacle's first child, each of which must
    /// carry a CoinScript. An obstacle with no children is skipped.
    /// </summary>
    void StopCoinAnimations(GameObject obstacle)
    {
        if (obstacle.transform.childCount > 0)
        {
            int children = obstacle.transform.GetChild(0).childCount;
            for (int i = 0; i < children; i++)
            {
                obstacle.transform.GetChild(0).GetChild(i).gameObject.GetComponent<CoinScript>().StopAnimation();
            }
        }
    }
}
