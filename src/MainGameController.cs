/*
 * Passes game start and game pause on to the hero controller, which turns the hero's drag movement
 * on and off.
 */
using UnityEngine;
using DG.Tweening;
using UMGameAnalyticsLib.UMCustomEvent;


/// <summary>
/// 勇士的控制
/// </summary>
public class MainGameController : MonoBehaviour {

    //专用于ctrl 的改变（bg）
    GameController.GAMESTATE gameState;

    //英雄
    public HeroController heroCtrl;

    void Awake()
    {
    }

    //游戏开始
    public void GameStart()
    {
        heroCtrl.SetGameStart();
    }
    //游戏结束
    public void GamePause()
    {
        heroCtrl.SetGameOver();
    }
}
