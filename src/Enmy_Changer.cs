/*
 * When an object tagged LastEnmy reaches this trigger, the shared speed rises by 0.3 to 0.6. That
 * object is destroyed, the speed-up animation plays, and the controller resets its factory at the
 * new speed.
 */
using UnityEngine;

public class Enmy_Changer : MonoBehaviour
{
	private EnmyController ec;
	
	/// <summary>
	/// This field is static, so every instance shares one speed and keeps raising it until Restart.
	/// </summary>
	private static  float speed = EnmyController.START_SPEED;
	
	public int callTimes;
	
	public Transform speedup;
	
	private GoAni speedUpAni;
	
	private void Awake()
	{
		ec = FindObjectOfType<EnmyController>();
		
		speedUpAni = speedup.GetComponent<GoAni>();
	}
	
	private void OnTriggerEnter(Collider other)
	{
		
		if (other.tag == "LastEnmy") {
			
			speed += Random.Range (0.3f ,0.6f);
			
			print("一次结束！！");
			
			Destroy(other.gameObject);
			
			speedUpAni.StartGoAni();

			ec.ResetFactory(speed,EnmyController.WAVE_COUNT);
			
			
		}
	}
	
	public void Restart()
	{
		ec.ReSetFactorySpeed(EnmyController.START_SPEED);
		
		speed = EnmyController.START_SPEED;
	}
}
