/*
 * Shakes this object's rotation endlessly: a one-second shake with strength 5, vibrato 3 and no
 * randomness, looped back and forth.
 */
using UnityEngine;
using DG.Tweening;

public class LeftRightShake : MonoBehaviour {

	private Transform trailTransfrom;
	void Start () {
		trailTransfrom = transform;
		trailTransfrom.DOShakeRotation(1, 5, 3, 0).SetLoops(-1, LoopType.Yoyo);
	}

}
