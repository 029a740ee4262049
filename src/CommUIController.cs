/*
 * Holds the current and best scores in static fields, keeps the best score in PlayerPrefs, and
 * shows both scores on two tk2d text meshes found in Awake. Other scripts change the scores
 * through the static setters and then call an Update method to refresh the text. The setters alone
 * never touch the display.
 */
using UnityEngine;

public class CommUIController : MonoBehaviour {

	private static int bestGoal = 0;

	private const string BEST_KEY_NAME = "14562_bestGoal";

	private static int currentGoal;

	private static tk2dTextMesh currentGoalTxtMesh;
	private static tk2dTextMesh bestGoalTxtMesh;

	void Awake() {

		// On the first run the key is seeded with 0, so GetInt below reads a defined value.
		if (!PlayerPrefs.HasKey(CommUIController.BEST_KEY_NAME)) {
			PlayerPrefs.SetInt(CommUIController.BEST_KEY_NAME, 0);
		}

		 bestGoal = PlayerPrefs.GetInt(CommUIController.BEST_KEY_NAME);
		Transform currentGoalTransform = transform.FindChild("CurrentGoal");
		Transform bestGoalTransform = transform.FindChild("Lb_BestGoal").Find("TxtBestGoal");

		currentGoalTxtMesh = currentGoalTransform.GetComponent<tk2dTextMesh>();
		bestGoalTxtMesh = bestGoalTransform.GetComponent<tk2dTextMesh>();
		UpdateAllGoalUI();
	}

	public static int GetCurrentGoal() {
		return currentGoal;
	}

	public static void SetCurrentGoal(int goal) {
		currentGoal = goal;
	}

	/// <summary>
	/// Rereads PlayerPrefs on every call and overwrites the cached field, so it returns the
	/// persisted value.
	/// </summary>
	public static int GetBestGoal() {
		bestGoal  = PlayerPrefs.GetInt(CommUIController.BEST_KEY_NAME);
		return bestGoal;
	}

	/// <summary>
	/// Updates the cache and the stored key but not the text, so UpdateBestGoal must follow it.
	/// </summary>
	public static void SetBestGoal(int best) {
		bestGoal = best;
		PlayerPrefs.SetInt(CommUIController.BEST_KEY_NAME, best);
	}

	public static void AddCurrnentGoal() {
		currentGoal++;
	}

	public static void AddCurrentGoal(int deltaGoal) {
		currentGoal+= deltaGoal;
	}

	/// <summary>
	/// Requires an instance's Awake to have run first, since that is where the static text meshes
	/// are assigned.
	/// </summary>
	public static void UpdateBestGoal() {
		bestGoalTxtMesh.text = bestGoal.ToString();
	}

	public static void UpdateCurrentGoal() {
		currentGoalTxtMesh.text = currentGoal.ToString();
	}

	public static void UpdateAllGoalUI() {
		UpdateBestGoal();
		UpdateCurrentGoal();
    }
}
