/*
 * Drives the game's phases. The GameStart coroutine plays the title and "go" animations,
 * randomizes the background and enables the main scene. GameOver slows the enemies and, after 1.3
 * seconds, swaps in the ending screen and saves any new best score. GameRestart resets the score
 * and re-enables play. The component also quits on Escape or Home and toggles playback of its
 * AudioSource.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;


public class GameController : MonoBehaviour{
	
	public BGController bgCtrl;
	public CommUIController commUICtrl;
	public TitleUIAni titleUIAni;
	public EndingController endingCtrl;
	public MainGameController mainGameCtrl;

	private Transform enmyCtrlTransform;

	public Transform mainTransform;
	public Transform heroController;

	private EnmyController emCtrl;
	private GoAni goAni;

	public float speed;
	
	void Awake () {
		//锁死60帧
		Application.targetFrameRate = 60;

		EasySDK.CallInitAds(1);


		// 初始化dotween
		DOTween.Init(false, true, LogBehaviour.ErrorsOnly).SetCapacity(100, 10);

		// A child named "EnmyController" must exist under mainTransform, or the next line fails.
		enmyCtrlTransform =  mainTransform.Find("EnmyController");
		emCtrl = enmyCtrlTransform.GetComponent<EnmyController>();
		goAni = FindObjectOfType<GoAni>();

		Input.multiTouchEnabled = false;
	}


	public GAMESTATE gamestate;

	/// <summary>
	/// 游戏开始状态，控制游戏所有模块的开关，执行相应的状态动画
	/// </summary>
	/// <returns>The start.</returns>
	public IEnumerator GameStart() {
		// Being an iterator, this runs only when passed to StartCoroutine. The two one-second
		// waits let the title and go animations play before the main scene turns on.
		gamestate = GAMESTATE.gameStart;
		titleUIAni.FadeToAndMoveLeft();
		yield return new WaitForSeconds(1f);
		goAni.StartGoAni();
		yield return new WaitForSeconds(1f);
		titleUIAni.gameObject.SetActive(false);
		bgCtrl.ChangeBGRadom();
		mainGameCtrl.GameStart();
		mainTransform.gameObject.SetActive(true);
	}

	public enum GAMESTATE{
		gameStart, gameOver, gamePause, gameRestart
	}

	public void GameOver() {
		gamestate = GAMESTATE.gameOver;
		// Passes a speed of 0.01 to the enemy controller, together with its toEnmyFactoryB value.
		emCtrl.SetMoveSpeed(0.01f, emCtrl.toEnmyFactoryB);
		StartCoroutine(GameOverWaitForSeconds(1.3f));

		StopCoroutine("GameOverWaitForSeconds");

	}

	/// <summary>
	/// Destroys one object tagged "LastEnmy" and every object tagged "Enmy".
	/// </summary>
	void FindAllEnmyTagGoAndDestory() {
		Destroy(GameObject.FindGameObjectWithTag("LastEnmy"));
		GameObject[] enmys = GameObject.FindGameObjectsWithTag("Enmy");
		foreach(GameObject go in enmys) {
			Destroy(go);
		}
	}

	IEnumerator  GameOverWaitForSeconds(float time) {
		// The wait keeps the main scene visible for the given time before the ending screen
		// replaces it.
		yield return new WaitForSeconds(time);
		mainTransform.gameObject.SetActive(false);
		endingCtrl.gameObject.SetActive(true);
		endingCtrl.SetCurrentGoal();

		int curGoal = CommUIController.GetCurrentGoal();
		// The best score is replaced only when the current one is strictly greater. For example, a
		// current 12 against a best 10 stores 12 and refreshes the best text, while a tie at 10
		// leaves it unchanged.
		if (curGoal > CommUIController.GetBestGoal()) {
			CommUIController.SetBestGoal(curGoal);
			CommUIController.UpdateBestGoal();
		}


	}
	
	public void GameRestart() {
		// The score is zeroed and its text refreshed before the main scene comes back, then the
		// enemy and hero controllers reset themselves.
		CommUIController.SetCurrentGoal(0);
		CommUIController.UpdateCurrentGoal();
		endingCtrl.gameObject.SetActive(false);
		mainTransform.gameObject.SetActive(true);
		enmyCtrlTransform.GetComponent<EnmyController>().RestartGame();
		heroController.GetComponent<HeroController>().RestartGame();
	}


	void Update() {

		// On Android the back button arrives as Escape.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home)) {
			Application.Quit();
		}
	}




	/// <summary>
	/// Starts true, so the first call pauses the audio.
	/// </summary>
	private bool isMusicOn = true;
	public void SwithMusicState() {
		if (isMusicOn) {
			audio.Pause();
			isMusicOn = false;
		} else {
			audio.Play();
			isMusicOn = true;
		}

		
	}
}
