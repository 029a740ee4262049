/*
 * The start button breathes through a looping scale tween, and a click runs the game controller's
 * start coroutine.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using DG.Tweening;

public class BtnStartGame : MonoBehaviour
{
    Sequence BreathAniSeq;
    //点击开始按钮的res
    public GameController gameCtrl;


    void Awake()
    {
        //DoTween 
        BreathAniSeq = DOTween.Sequence();
        BreathAniSeq.Append(transform.DOScale(new Vector3(1.2f, 1.2f, 1), 2));
        BreathAniSeq.Append(transform.DOScale(new Vector3(1, 1, 1), 2));
        // -1 loops forever; the sequence is built once here and afterwards only paused or played.
        BreathAniSeq.SetLoops(-1);
    }
    void OnDisable()
    {
        PauseBreathAni();
    }

    public void PauseBreathAni()
    {
        BreathAniSeq.Pause();
    }

    [ContextMenu("Continue Breath")]
    public void ContinueBreathAni()
    {
        // Resumes the loop from where it was paused.
        BreathAniSeq.Play();
    }

    void OnMouseDown()
    {
        // The coroutine runs on this button, so deactivating the button's GameObject stops the
        // coroutine.
        StartCoroutine(gameCtrl.GameStart());   
    }  
}
