/*
 * Loops a guide motion forever. The object sweeps right, then left, then back near the centre on
 * local X, and then dips and settles on local Y before the sequence restarts. Stopping sets the
 * sequence's time scale to zero, so it freezes in place. Continuing sets the time scale back to
 * one, and the motion resumes from the same point.
 */
using UnityEngine;
using DG.Tweening;

public class GuideAni : MonoBehaviour {

    private Transform guideTransform;
    private Sequence guideSeq;

    void Awake()
    {
        guideTransform = transform;
        guideSeq = DOTween.Sequence();
        guideSeq.Append(guideTransform.DOLocalMoveX(1.4f, 0.8f));
        guideSeq.Append(guideTransform.DOLocalMoveX(-1.4f, 1.3f));
        guideSeq.Append(guideTransform.DOLocalMoveX(0.1f, 0.5f));
        guideSeq.Append(guideTransform.DOLocalMoveY(0.085f, 0.25f));
        guideSeq.Append(guideTransform.DOLocalMoveY(-0.32f, 0.5f));
        guideSeq.Append(guideTransform.DOLocalMoveY(-0.118f, 0.2f));
        guideSeq.SetLoops(-1, LoopType.Restart);
    }

    [ContextMenu("stop")]
    public void StopPlayAni()
    {
        guideSeq.timeScale = 0;
    }

    [ContextMenu("Continue")]
    public void ContinuePlayAni()
    {
        guideSeq.timeScale = 1;
    }
}
