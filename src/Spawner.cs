/*
 * Spawn point that turns off its own mesh and sphere collider at Start, so it stays invisible and
 * inert. It pulls obstacles, boosts or letters from PoolManager, placed at its own transform and
 * passed its grandparent as the owner.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public bool spawnBoostWithStart = false;
    public bool spawnBoost = false;
    public bool onlyGold = false;
    public PoolManager poolManager;
    public Transform[] dummyObjects;
    public bool IsSingleObject;
    public int rank;

    public bool createWithStart = false;

	private void Start()
	{
		GetComponent<MeshRenderer>().enabled = false;
		GetComponent<SphereCollider>().enabled = false;
		if(createWithStart)
		{
			SpawnObject();
		}
	}

    public void SpawnSingleObject()
    {
        switch (rank)
        {
            case 0:
                SpawnObject();
                break;
            case 1:
                // Range(0, 100) gives 0 to 99, so rank 1 spawns on 50 of 100 rolls and rank 2 on
                // 90. Ranks outside 0–2 never spawn.
                if (UnityEngine.Random.Range(0, 100) < 50)
                    SpawnObject();
                break;
            case 2:
                if (UnityEngine.Random.Range(0, 100) < 90)
                    SpawnObject();
                break;
        }
    }

    public void SpawnObject()
    {
        // createdObstacleCount is static, so every Spawner shares it. The first four pulls overall
        // take E4, and onlyGold points always take E4 while still raising the count. After that,
        // E1, E2 or E3 is picked with equal chance, because Range(0, 3) gives 0 to 2.
        if (PoolManager.createdObstacleCount < 4 || onlyGold)
        {
            poolManager.PullObject(poolManager.E4, transform, transform.parent.parent.gameObject);
            PoolManager.createdObstacleCount++;
        }
        else
        {
            int luck = Random.Range(0, 3);

            if (luck == 0)
            {
                poolManager.PullObject(poolManager.E1, transform, transform.parent.parent.gameObject);
            }
            else if (luck == 1)
            {
                poolManager.PullObject(poolManager.E2, transform, transform.parent.parent.gameObject);
            }
            else if (luck == 2)
            {
                poolManager.PullObject(poolManager.E3, transform, transform.parent.parent.gameObject);
            }
        }

    }

    /// <summary>
    /// isMust is passed unchanged to PoolManager.PullBoost, together with this point and its
    /// grandparent.
    /// </summary>
    public void SpawnBoost(bool isMust = false)
    {
        poolManager.PullBoost(transform, transform.parent.parent.gameObject, isMust);
    }

    public void SpawnLetter()
    {
        poolManager.PullLetter(transform, transform.parent.parent.gameObject);
    }
}
