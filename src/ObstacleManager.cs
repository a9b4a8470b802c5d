/*
 * Spawns obstacles on up to three Spawner points listed in thisObstacles, with the number chosen
 * by chance and by rank. A roll from 0 to 99 is compared with the rank's cumulative thresholds.
 * Distinct points are picked by drawing an index from a list of 0, 1 and 2 and then removing it.
 * SpawnObjects runs from Start when createWithStart is set and can also be called from outside;
 * index counts its calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleManager : MonoBehaviour
{
    public int rank;
    public Transform[] thisObstacles;

    public int[] rank1values;
    public int[] rank2values;
    public int[] rank3values;

    public int index;
    public bool isActive;
    public bool createWithStart = false;

    /// <summary>
    /// Builds a fresh list of the three point indices on each call, so removals while picking never
    /// affect a later spawn.
    /// </summary>
    public List<int> createNumberList()
    {
        List<int> numberList = new List<int>();
        numberList.Add(0);
        numberList.Add(1);
        numberList.Add(2);

        return numberList;
    }

    void Start()
    {
        isActive = true;

        if (createWithStart)
        {
           SpawnObjects();
        }
    }

    public void SpawnObjects()
    {
        name = "muz";
        // Integer Random.Range excludes the upper bound, so luck lies from 0 to 99.
        int luck = UnityEngine.Random.Range(0, 100);
        switch (rank)
        {
            case 1:
                // With luck at most 99, this branch is always taken for rank 1. It spawns one
                // obstacle at a random point chosen from all of thisObstacles, and afterwards
                // clears isActive, which only rank 1 does.
                if (luck <= 100)
                {
                    int rand = UnityEngine.Random.Range(0, thisObstacles.Length);
                    thisObstacles[rand].gameObject.GetComponent<Spawner>().SpawnObject();
                }
                else if (luck < rank1values[1])
                {
                    Debug.Log(4);
                    List<int> list = createNumberList();

                    int rand = UnityEngine.Random.Range(0, list.Count);

                    thisObstacles[list[rand]].GetComponent<Spawner>().SpawnObject();
                    list.RemoveAt(rand);

                    rand = UnityEngine.Random.Range(0, list.Count);
                    thisObstacles[list[rand]].GetComponent<Spawner>().SpawnObject();
                    list.RemoveAt(rand);

                }
                isActive = false;
                break;
            case 2:
                // Thresholds are cumulative: with rank2values of 40, 75 and 95, a roll of 60
                // spawns two, a roll of 90 spawns three and a roll of 97 spawns none. The array
                // needs at least three entries, and thisObstacles at least three points.
                if (luck < rank2values[0])
                {
                    int rand = UnityEngine.Random.Range(0, 3);
                    thisObstacles[rand].GetComponent<Spawner>().SpawnObject();

                }
                else if (luck < rank2values[1])
                {
                    // Each drawn index is removed before the next draw, so the points chosen are
                    // always different.
                    List<int> list = createNumberList();

                    int rand = UnityEngine.Random.Range(0, list.Count);
                    thisObstacles[list[rand]].GetComponent<Spawner>().SpawnObject();
                    list.RemoveAt(rand);

                    rand = UnityEngine.Random.Range(0, list.Count);
                    thisObstacles[list[rand]].GetComponent<Spawner>().SpawnObject();
                    list.RemoveAt(rand);
                }
                else if (luck < rank2values[2])
                {
                    List<int> list = createNumberList();

                    int rand = UnityEngine.Random.Range(0, list.Count);
                    thisObstacles[list[rand]].GetComponent<Spawner>().SpawnObject();
                    list.RemoveAt(rand);

                    rand = UnityEngine.Random.Range(0, list.Count);
                    thisObstacles[list[rand]].GetComponent<Spawner>().SpawnObject();
                    list.RemoveAt(rand);

                    rand = UnityEngine.Random.Range(0, list.Count);
                    thisObstacles[list[rand]].GetComponent<Spawner>().SpawnObject();
                    list.RemoveAt(rand);
                }
                break;

            case 3:

                // Uses the same scheme as rank 2, with the rank3values thresholds.
                if (luck < rank3values[0])
                {
                    int rand = UnityEngine.Random.Range(0, 3);
                    thisObstacles[rand].GetComponent<Spawner>().SpawnObject();

                }
                else if (luck < rank3values[1])
                {
                    List<int> list = createNumberList();

                    int rand = UnityEngine.Random.Range(0, list.Count);
                    thisObstacles[list[rand]].GetComponent<Spawner>().SpawnObject();
                    list.RemoveAt(rand);

                    rand = UnityEngine.Random.Range(0, list.Count);
                    thisObstacles[list[rand]].GetComponent<Spawner>().SpawnObject();
                    list.RemoveAt(rand);
                }
                else if (luck < rank3values[2])
                {
                    List<int> list = createNumberList();

                    int rand = UnityEngine.Random.Range(0, list.Count);
                    thisObstacles[list[rand]].GetComponent<Spawner>().SpawnObject();
                    list.RemoveAt(rand);

                    rand = UnityEngine.Random.Range(0, list.Count);
                    thisObstacles[list[rand]].GetComponent<Spawner>().SpawnObject();
                    list.RemoveAt(rand);

                    rand = UnityEngine.Random.Range(0, list.Count);
                    thisObstacles[list[rand]].GetComponent<Spawner>().SpawnObject();
                    list.RemoveAt(rand);
                }
                break;
        }
        // Counts every call, including those that spawn nothing.
        index++;
    }
}
