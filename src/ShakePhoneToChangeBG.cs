/*
 * Watches the device accelerometer for sudden jolts. A large change on Y from one frame to the
 * next picks a random background, and a large change on X moves the hero to its next colour.
 */
using UMGameAnalyticsLib.UMCustomEvent;
using UnityEngine;
public class ShakePhoneToChangeBG : MonoBehaviour {

    void Start()
    {
        bgCtrl = FindObjectOfType<BGController>();
        heroCtrl = FindObjectOfType<HeroController>();
    }

    void Update()
    {
        // Only the change since the last frame is tested, so a steady tilt triggers nothing, and
        // the first frame compares against zero.
        new_y = Input.acceleration.y;
        new_x = Input.acceleration.x;
        d_y = new_y - old_y;
        d_x = new_x - old_x;
		old_y = new_y;
        old_x = new_x;

        if (Mathf.Abs(d_y) > 1.5f)//纵向加速度变化大于某一个值时才进行更换背景
        {
            //更换新的背景
            bgCtrl.ChangeBGRadom();
        }
        if (Mathf.Abs(d_x) > 1.3f)//横向加速度变化大于某一个值时才进行更换英雄
        {
            //更换英雄颜色
            heroCtrl.ChangeByRight();
        }
    }


    private float old_y;
	private float new_y; 
    private float d_y;

    private float old_x;
    private float new_x;
    private float d_x;

    private BGController bgCtrl;
    private HeroController heroCtrl;
}
