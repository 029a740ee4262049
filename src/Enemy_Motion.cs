/*
 * Plays a one-time motion when an object tagged Player enters this object's box trigger: each
 * child slides in turn along a fixed direction 320 degrees from local +X. Awake records the
 * children's starting local positions, and OnDisable restores them so a re-enabled object plays
 * again from the same pose. isPlayed stops repeated entries from restarting the motion.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class Enemy_Motion : MonoBehaviour
{
	//旋转角度
	private const float ROTATIONDEGREE = 320f;
	public Transform[] children;

	public float[] forwardDistance;
	public float[] duration;
	public float[] delays;

	private bool isPlayed;
	
	private Vector3[] allLocalPositon;
	
	private BoxCollider trigger;


	private void Awake()
	{
		allLocalPositon = new Vector3[children.Length];

		for (int i = 0; i < children.Length; i++) {

			allLocalPositon[i] = children[i].localPosition;

		}
		
		this.trigger = GetComponent<BoxCollider>();
		trigger.isTrigger = true;
		
		// This picks a random trigger height. When the object starts active, OnEnable runs right
		// after Awake and picks a new height from its own range.
		trigger.center = new Vector3(0f,UnityEngine.Random.Range(-2.9f,-1.42f),0f);
	}

	IEnumerator WaitForSecond(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
	}


	IEnumerator OneByOneWithRoation()
	{
		int length = this.forwardDistance.Length;
		Vector3[] endValues = new Vector3[length];
		
		float sinTmp = Mathf.Sin(ROTATIONDEGREE * Mathf.Deg2Rad);
		float cosTmp = Mathf.Cos(ROTATIONDEGREE * Mathf.Deg2Rad);

		
		float currentDistance = 0;
		for (int i = 0; i < length; i++) {
			currentDistance = this.forwardDistance[i];

			Vector3 currentChildLocalPositon = children[i].localPosition;
			// The offset is (cos, sin) of 320° times the distance, so a distance of 2 adds about
			// (1.53, -1.29). z is set to 0.
			endValues[i] = new Vector3(cosTmp * currentDistance + currentChildLocalPositon.x,sinTmp * currentDistance + currentChildLocalPositon.y,0f);

		}
		
		for (int i = 0; i < children.Length; i++) {
			//每隔一段时间让 它运动到固定的地方
			children[i].DOLocalMove(endValues[i] ,duration[i] ,false);
			
			// Waiting for this child's own duration before the next loop makes the moves play one
			// after another rather than together.
			yield return new WaitForSeconds(duration[i]);
			
		}
	}
	
	
	void OnEnable()
	{
		
		isPlayed = false;
		trigger.center = new Vector3(0f,UnityEngine.Random.Range(-3f,-2f),0f);

	}
	
	void OnDisable()
	{
		isPlayed = false;
		
		for (int i = 0; i < allLocalPositon.Length; i++) {
			
			children[i].localPosition = allLocalPositon[i];
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" && !isPlayed) {
			
			isPlayed = true;
			
			StartCoroutine("OneByOneWithRoation");
		}
	}
	
	[ContextMenu("print allLocalPositon")]
	void printAll()
	{
		
		for (int i = 0; i < allLocalPositon.Length; i++) {
			
			print("---" + i + "---" + allLocalPositon[i]);
		}
		
	}
}
