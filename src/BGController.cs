/*
 * Swaps the left and right side sprites and the tk2d top gradient texture together by background
 * index, and can pick a random background different from the current one. Awake caches the child
 * renderers named "left" and "right". Start only sets the index to 2 and does not apply any
 * sprites or texture.
 */
using UnityEngine;

public class BGController : MonoBehaviour {
	


	private SpriteRenderer leftRenderer;

	private SpriteRenderer rightRenderer;

	private Transform bgTransform;
	/// bg 对应的sprites
	public Sprite[] leftSprites;
	public Sprite[] rightSprites;
	public Texture[] bgTextures;

	private tk2dSpriteFromTexture bgtk2dTexture;

	public short currentBgType;



	void Awake () {		
		bgTransform = transform;
		Transform leftTransform = bgTransform.FindChild("left");
		Transform rightTransform = bgTransform.FindChild("right");
		
		leftRenderer = leftTransform.GetComponent<SpriteRenderer>();
		rightRenderer = rightTransform.GetComponent<SpriteRenderer>();

		bgtk2dTexture = GetComponent<tk2dSpriteFromTexture>();
	}

	void Start () {
		// 初始化bg
		currentBgType = 2;
	}



//	 传入参数:背景种类 0：blue 1:purple 2:red
	public void ChangeBG(short i) {
		// Only indices 0, 1 and 2 get past this check, so each of the three arrays needs at least
		// three entries.
		if (i != 0 && i != 1 && i != 2)	{
			print("ChangeBG参数错误");
			return;
		}
			
		// 替换左右背景图
		leftRenderer.sprite = leftSprites[i];
		rightRenderer.sprite = rightSprites[i];

		//切换顶端背景渐变图
		bgtk2dTexture.texture = bgTextures[i];
		// 重建 
		bgtk2dTexture.ForceBuild();
		//更新当前bg种类
		currentBgType = i;
	}

	public short getCurrentBGType() {
		return currentBgType;
	}
	/// <summary>
	/// 随机切换背景，按一定概率高的背景随机选下一个背景为低概率背景
	/// </summary>
	public void ChangeBGRadom() {
		short last = getCurrentBGType();

		// Each case picks an index other than the current one. From blue, Random.Range(1, 3) gives
		// 1 or 2. From purple, a roll of 51 to 99 picks blue (0) and a roll of 0 to 50 picks red
		// (2), so red is slightly more likely. From red, Range(0, 2) gives 0 or 1. Any other
		// stored value leaves the background unchanged.
		switch(last) {			
			// 当前为blue
			case 0:
				ChangeBG((short)Random.Range(1, 3));
				break;
			// 当前为purple
			case 1:
				int BLUE_BG_PROBABILITY = 50;
				int ch = Random.Range(0, 100) > BLUE_BG_PROBABILITY ? 0 : 2;
				ChangeBG((short)ch);
				break;
			// 当前为red
			case 2:
				ChangeBG((short)Random.Range(0, 2));
				break;
			default:
				break;

		}

	}

	/// <summary>
	/// These context menu entries let the editor apply a background directly.
	/// </summary>
	[ContextMenu("ChangeToRed")]
	void ChangeToRed() {
		ChangeBG(2);
	}

	[ContextMenu("ChangeToBlue")]
	void ChangeToBlue(){
		ChangeBG(0);
	}
	[ContextMenu("ChangeToPurple")]
	void ChangeToPurple() {
		ChangeBG(1);
	}
}
