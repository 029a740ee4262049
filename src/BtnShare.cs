/*
 * Clicking this object shares a message containing the stored best score through EasySDK.
 */
using UnityEngine;

public class BtnShare : MonoBehaviour {



	void Start () {
	
	}
	
	void OnMouseDown() {
		string desc = "小伙伴们，我在急速前进中，达到了最高分" + CommUIController.GetBestGoal() + "，求超越！！！";
		EasySDK.CallShare(desc);
	}
}
