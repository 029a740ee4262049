/*
 * Clicking this object's collider steps the hero on to its next colour, with the same endlessly
 * pulsing width.
 */
using UnityEngine;
using DG.Tweening;

public class BtnRightChange : MonoBehaviour {
    public HeroController heroController;

    private void Start()
    {
        transform.DOScaleX(0.8f, 2).SetLoops(-1, LoopType.Yoyo);
    }

	void OnMouseDown()
	{
	    heroController.ChangeByRight();
	}
}
