/*
 * Clicking this object's collider steps the hero back to its previous colour, while the button's
 * width pulses forever.
 */
using UnityEngine;
using DG.Tweening;

public class BtnLeftChange : MonoBehaviour {
    public HeroController heroController;

    private void Start()
    {
        transform.DOScaleX(0.8f, 2).SetLoops(-1, LoopType.Yoyo);
    }

    void OnMouseDown()
    {
        heroController.ChangeByLeft();
    }
}
