/*
 * Picks a random path object from the tier whose child index is currentDifficulty, under either
 * the normal or the lane-switch parent; tiers are children of each parent, and paths are children
 * of each tier. ChangeDifficulty moves up one tier and stops at the normal parent's last child, so
 * the lane-switch parent needs at least as many tiers.
 */
using System.Collections.Generic;
using UnityEngine;

public class DifficultyManager : MonoBehaviour
{
    private List<GameObject> currentDifficultyPaths;

    public GameObject normalDifficultyPaths;
    public GameObject laneSwitchDifficultyPaths;

    public int diffuclty1Cap;
    public int diffuclty2Cap;
    private int pathCount;

    public int currentDifficulty;

    void Start()
    {
        currentDifficulty = 0;
    }

    public GameObject GetNormalDiffPath()
    {
        // Each tier needs at least one child path, or GetChild is given an index that is out of
        // range.
        GameObject tierPaths = normalDifficultyPaths.transform.GetChild(currentDifficulty).gameObject;
        // With int arguments the max is exclusive, so this picks any path of the tier.
        int randomIndex = Random.Range(0, tierPaths.transform.childCount);

        return tierPaths.transform.GetChild(randomIndex).gameObject;
    }

    public GameObject GetLaneSwitchDiffPath()
    {
        GameObject tierPaths = laneSwitchDifficultyPaths.transform.GetChild(currentDifficulty).gameObject;
        int randomIndex = Random.Range(0, tierPaths.transform.childCount);

        return tierPaths.transform.GetChild(randomIndex).gameObject;
    }

    public void ChangeDifficulty()
    {
        if (currentDifficulty != normalDifficultyPaths.transform.childCount - 1)
            currentDifficulty++;
    }

}
