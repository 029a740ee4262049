/*
 * Snaps this object to x 5.3, then tweens it to x 0.2, on to x -0.2, and off screen to x -5.3.
 */
using UnityEngine;
using DG.Tweening;

public class GoAni : MonoBehaviour {

	Transform goT;
	Sequence Goseq;
	void Awake() {
		goT = transform;
	}

	[ContextMenu("StartAni")]
	public void StartGoAni() {
		Sequence sq = DOTween.Sequence();
		sq.Append(goT.DOMoveX(0.2f, 0.4f).SetEase(Ease.InSine));
		sq.Append(goT.DOMoveX(-0.2f, 0.15f));
		sq.Append(goT.DOMoveX(-5.3f, 0.4f).SetEase(Ease.OutExpo));
		// Setting the position right after building the sequence still takes effect, because
		// tweens read their start value when they first update, so every run starts from x 5.3.
		transform.position = new Vector3(5.3f, -0.0524f, 0);
	}
		
}
