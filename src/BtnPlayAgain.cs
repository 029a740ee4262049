/*
 * Clicking this object restarts the game through the GameController found at Start.
 */
using UnityEngine;

public class BtnPlayAgain : MonoBehaviour {

	private GameController gc;

	void Start () {
		gc = FindObjectOfType<GameController>();
	}

	void OnMouseDown() {
		gc.GameRestart();
	}
}
