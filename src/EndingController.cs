/*
 * Shows a score on the ending screen's "txtGoalsNum" text mesh, taking either the current score
 * from CommUIController or a given number.
 */
using UnityEngine;

public class EndingController : MonoBehaviour {

	private tk2dTextMesh goalNumTxtMesh;

	void Awake() {
		goalNumTxtMesh =  this.transform.Find("txtGoalsNum").GetComponent<tk2dTextMesh>();
	}
	// Use this for initialization
	void Start () {
		
	}
	public void SetCurrentGoal() {
		goalNumTxtMesh.text = CommUIController.GetCurrentGoal().ToString();
	}


	public void SetCurrentGoal(int goal) {
		goalNumTxtMesh.text = goal.ToString();
	}
	
}
