/*
 * Dismisses the title screen. It freezes the guide animation, fades the first eight child sprites
 * down to alpha 0.1 over half a second, and slides the title to world X -8 over two seconds.
 */
using DG.Tweening;
using UnityEngine;

public class TitleUIAni : MonoBehaviour {

    public GuideAni guideAni;
    private tk2dSprite[] allChildrenSprite;
    void Awake()
    {
        // FadeToAndMoveLeft reads indexes 0 to 7, so the title needs at least eight tk2dSprite
        // children.
        allChildrenSprite = GetComponentsInChildren<tk2dSprite>();
    }

    [ContextMenu("FadeTo")]
    public void FadeToAndMoveLeft()
    {
        float  lastTime = 0.5f;
        // Freezing works through the guide's time scale, so the guide stays where it is rather
        // than resetting.
        guideAni.StopPlayAni();
        DOTween.ToAlpha(() => allChildrenSprite[0].color, x => allChildrenSprite[0].color = x, 0.1f, lastTime);
        DOTween.ToAlpha(() => allChildrenSprite[1].color, x => allChildrenSprite[1].color = x, 0.1f, lastTime);
        DOTween.ToAlpha(() => allChildrenSprite[2].color, x => allChildrenSprite[2].color = x, 0.1f, lastTime);
        DOTween.ToAlpha(() => allChildrenSprite[3].color, x => allChildrenSprite[3].color = x, 0.1f, lastTime);
        DOTween.ToAlpha(() => allChildrenSprite[4].color, x => allChildrenSprite[4].color = x, 0.1f, lastTime);
        DOTween.ToAlpha(() => allChildrenSprite[5].color, x => allChildrenSprite[5].color = x, 0.1f, lastTime);
        DOTween.ToAlpha(() => allChildrenSprite[6].color, x => allChildrenSprite[6].color = x, 0.1f, lastTime);
        DOTween.ToAlpha(() => allChildrenSprite[7].color, x => allChildrenSprite[7].color = x, 0.1f, lastTime);
        transform.DOMoveX(-8, 2);
    }
}
