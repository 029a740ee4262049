/*
 * When a Player-tagged object enters the box trigger, the children shift one at a time along local
 * X by their forwardDistance, each waiting out the previous child's duration. Starting local
 * positions are recorded in Awake and restored in OnDisable. isPlay blocks re-triggering until the
 * object is enabled again.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;


public class Enmy_HierachyOneByOne : MonoBehaviour
{
	public Transform[] children;
	
	public float[] forwardDistance;
	public float[] duration;
	public float[] delays;
	
	private Vector3[] allLocalPositon;
	
	private float invokePosition;
	
	private bool isPlay;

	private BoxCollider trigger;

	private void Awake()
	{
		allLocalPositon = new Vector3[children.Length];
		
		for (int i = 0; i < children.Length; i++) {
			
			allLocalPositon[i] = children[i].localPosition;

		}

		this.trigger = GetComponent<BoxCollider>();
		trigger.isTrigger = true;

		trigger.center = new Vector3(0f,Random.Range(-2.9f,-1.42f),0f);
	}

	[ContextMenu("print allLocalPositon")]
	void printAll()
	{
		
		for (int i = 0; i < allLocalPositon.Length; i++) {
			
			print("---" + i + "---" + allLocalPositon[i]);
		}
		
	}

	IEnumerator WaitForSecond(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
	}

	IEnumerator OneByOneWithHieraachy()
	{
		int length = this.children.Length;
		
		float endXs = 0f;
		
		for (int i = 0; i < length; i++) {
			// The target is relative to the child's local X at this moment, so a child at x 1 with
			// distance 0.5 moves to 1.5.
			endXs = this.children[i].localPosition.x + forwardDistance[i];
			
			//每隔一段时间让 它运动到固定的地方
			this.children[i].DOLocalMoveX(endXs,duration[i],false);
			
			yield return new WaitForSeconds(duration[i]);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" && !this.isPlay) {
			
			this.isPlay = true;
			
			StartCoroutine("OneByOneWithHieraachy");
		}
	}

	void OnEnable()
	{
		isPlay = false;
		// The trigger height is redrawn on every enable, from the same range as in Awake.
		trigger.center = new Vector3(0f,Random.Range(-2.9f,-1.42f),0f);
	}
	
	void OnDisable()
	{
		
		for (int i = 0; i < allLocalPositon.Length; i++) {
			
			isPlay = false;
			children[i].localPosition = allLocalPositon[i];
		}
	}
	
}
