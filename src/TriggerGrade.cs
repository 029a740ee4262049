/*
 * Adds points once when an object tagged "Player" enters this trigger, reading the point value
 * from the first character of this object's name. For example, a name of "3Gate" adds 3.
 */
using UnityEngine;

public class TriggerGrade : MonoBehaviour {

	private bool isTrigged;
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player" &&!isTrigged) {
			isTrigged = true;
			// The name must start with a digit. Only one character is read, so "12x" adds 1.
			int goal = int.Parse(this.gameObject.name.Substring(0, 1));
			CommUIController.AddCurrentGoal(goal);
			CommUIController.UpdateCurrentGoal();
		}
	}

	/// <summary>
	/// The flag is cleared on both disable and enable, so the trigger can score again after it is
	/// reactivated.
	/// </summary>
	void OnDisable() {
		isTrigged = false;
	}

	void OnEnable() {
		isTrigged = false;
	}
}
