/*
 * Counts calls and spawns a boost once the count reaches a random threshold in minProp..maxProp,
 * both lowered by the luck level (5..10 at level 2 becomes 3..8).
 */
using UnityEngine;

public class BoostManager : MonoBehaviour {
    public int maxProp;
    public int minProp;
    public int boostIndex;

    public GameControllerScript gameController;
void Start () {
        maxProp = maxProp - gameController.gamePref.luckBoostLevel;
        minProp = minProp - gameController.gamePref.luckBoostLevel;
    }
	
	public bool ShouldSpawnBoost () {
        boostIndex++;

        int spawnProb = Random.Range(minProp, maxProp + 1);

        if (boostIndex >= spawnProb)
        {
            boostIndex = 0;
            return true;
        }

        return false;
    }
}
