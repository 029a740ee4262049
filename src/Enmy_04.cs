/*
 * Gives all child sprites one shared random color and a random X in [-1.5, 1.5], both on start and
 * on each re-enable.
 */
using UnityEngine;

public class Enmy_04 : MonoBehaviour
{
	//随机一种颜色
	private Enmy_lunzi.LUNZIColor myColor;
	
	//子精灵数组
	private tk2dSprite[] myChildSprites;

	private bool isAfterStart;

	private Color32 currentColor;


	void Start()
	{
		myChildSprites = GetComponentsInChildren<tk2dSprite>();
		
		transform.position = new Vector3(Random.Range(-1.5f,1.5f),transform.position.y,transform.position.z);

		SetChildSpriteColorRandrom();

		isAfterStart = true;
	}

	void OnEnable()
	{
		// On first activation OnEnable runs before Start, while myChildSprites is still unset.
		// Only later enables recolor here.
		if (isAfterStart) {
			
			SetChildSpriteColorRandrom();

		}

		transform.position = new Vector3(Random.Range(-1.5f,1.5f),transform.position.y,transform.position.z);
	}
	
	
	private void SetChildSpriteColorRandrom()
	{
		currentColor =  Enmy_lunzi.GetColor((Enmy_lunzi.LUNZIColor)Random.Range(0,5));

		foreach (var item in myChildSprites) {
			
			item.color = currentColor;
		}
	}
	
	
}
