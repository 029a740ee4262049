/*
 * Shakes the object every three seconds, and each shake lasts three seconds, so the shakes run
 * back to back.
 */
using UnityEngine;
using DG.Tweening;

public class ShakeAni : MonoBehaviour {

    private bool isPlayAni;
	void Start () {
        InvokeRepeating("ShakeAniTips",0, 3);
	}

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    private void ShakeAniTips()
    {
        transform.DOShakePosition(3, new Vector3(1, 0.7f, 1), 10);
    }
}
