/*
 * Runs in the editor as well as in play mode, and every frame rebuilds a row of coin objects
 * spaced evenly along the spline on the same object. Each Update deletes every child of parent.
 * When count is not zero it then creates count coins at equal distances along the curve, with both
 * ends left empty.
 */
using UnityEngine;

[ExecuteInEditMode]
public class curveScript : MonoBehaviour {

    public GameObject parent;
    public BansheeGz.BGSpline.Components.BGCcMath obj;
    public float distance;
    public int count;
    private int countTemp=1;

    private float coinSpacing;
    bool flag1 = true;

    public GameObject coin;
	
	// Update is called once per frame
	void Update () {
        // Looked up each frame, so the spline's current length is always used.
        obj = GetComponent<BansheeGz.BGSpline.Components.BGCcMath>();

        distance=obj.GetDistance();

        if (count!=0)
        {
            clear();
            // Example: a length of 10 with count 4 gives a spacing of 2 and coins at 2, 4, 6 and
            // 8.
            coinSpacing = distance / (count + 1);

            
            PlaceCoins();
        }
        else
        {
            clear();
        }
        
    }

    void PlaceCoins()
    {
        // i runs from 1 to count; skipping 0 keeps a coin off the curve's start.
        for (int i = 0; i < (count + 1); i++)
        {
            if (i == 0)
            {
                continue;
            }
           Vector3 pos=obj.CalcPositionByDistance(coinSpacing * i, false);            

            Debug.Log(pos);

            GameObject newCoin = Instantiate(coin, pos,Quaternion.identity);
            newCoin.transform.SetParent(parent.transform);

        }
    }

    void clear()
    {
        int childCount = parent.transform.childCount;
        
        // DestroyImmediate removes the child at once, so index 0 refers to the next remaining
        // child on each pass.
        for (int i = 0; i <= childCount - 1; i++)
        {
            DestroyImmediate(parent.gameObject.transform.GetChild(0).gameObject);
        }
    }

    
}
