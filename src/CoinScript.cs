/*
 * Coin that spins via iTween, is pulled toward targetPos while isMagnetOn, and can be reset to its
 * remembered local position for reuse.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {
    public bool isMagnetOn;
    public Transform targetPos;
    public float speed;
    public Vector3 initialPosition;

    public void SetInitalPositions () {
        initialPosition = transform.localPosition;
    }

    void Awake () {
        initialPosition = transform.localPosition;
    }

    public void StartAnimation () {
        iTween.RotateBy(gameObject, iTween.Hash("y", 1f, "easetype", "linear", "looptype", iTween.LoopType.loop));
    }

    public void ResetPosition () {
        gameObject.SetActive(true);
        isMagnetOn = false;
        targetPos = null;
        transform.localPosition = initialPosition;
    }

    public void StopAnimation () {
        iTween.Stop(gameObject);
    }

    void Update () {
        if (isMagnetOn)
        {
            // Lerping a fixed fraction per frame eases in: speed 0.1 closes 10% of the remaining
            // gap each frame.
            transform.position = Vector3.Lerp(transform.position, targetPos.position, speed);
        }
    }
}
