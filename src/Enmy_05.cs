/*
 * Each time the object starts or is re-enabled, this randomizes three child sprites named top,
 * middle and bottom. Each sprite gets one of four fixed colors from its own palette and a random
 * world X within its own range, keeping its y and z. Awake caches the sprites and transforms once,
 * so Start and OnEnable only reuse them. On first activation both Start and OnEnable run, so the
 * values are drawn twice.
 */
using UnityEngine;

public class Enmy_05 : MonoBehaviour {

	//top
	private tk2dSlicedSprite topSprite;

	private tk2dSprite middleSprite;

	private tk2dSlicedSprite bottomSprite;

	private Transform currentTransform;
	private Transform topTransform;
	private Transform middleTransform;
	private Transform bottomTransform;

	/// <summary>
	/// These are the world-X limits for each part, passed by setAll to the matching setter. Float
	/// Random.Range can return either bound.
	/// </summary>
	private readonly float topMin = -2.4f ;
	private readonly float topMax = 2.19f;

	private readonly float middleMin = -2.33f;
	private readonly float middleMax = 1.97f;

	private readonly float bottomMin = -2.4f;
	private readonly float bottomMax = 1.9f;


	void Awake()
	{
		currentTransform = transform;

		// Each of the three named children must exist and carry the matching sprite type, or these
		// cache lines hit a null reference.
		topSprite = currentTransform.FindChild("top").GetComponent<tk2dSlicedSprite>();

		middleSprite = currentTransform.FindChild("middle").GetComponent<tk2dSprite>();

		bottomSprite = currentTransform.FindChild("bottom").GetComponent<tk2dSlicedSprite>();

		topTransform = topSprite.transform;

		middleTransform = middleSprite.transform;

		bottomTransform = bottomSprite.transform;

	}

	void Start()
	{
		setAll();
	}


	void OnEnable()
	{
		setAll();
	}

	private void setAll()
	{
		setRadomColorAndPositonInTopSprite(topMin,topMax);
		
		setRadomColorAndPositonInMiddleSprite(middleMin,middleMax);
		
		setRadomColorAndPositonInBottomSprite(bottomMin,bottomMax);
	}

	private void setRadomColorAndPositonInTopSprite(float minPositon,float maxPositon)
	{
		// Integer Random.Range excludes its upper bound, so the cast yields 0 to 3, which is
		// always one of the four named palette entries.
		topSprite.color = GetTopColor((TOPColor)Random.Range(0,4));

		topTransform.position = new Vector3(Random.Range(minPositon,maxPositon) ,topTransform.position.y,topTransform.position.z);

	}

	private void setRadomColorAndPositonInMiddleSprite(float minPositon ,float maxPositon)
	{

		middleSprite.color = GetMiddleColor((MiddleColor)Random.Range(0,4));
		
		middleTransform.position = new Vector3(Random.Range(minPositon,maxPositon) ,middleTransform.position.y,middleTransform.position.z);

	}

	private void setRadomColorAndPositonInBottomSprite(float minPositon ,float maxPositon)
	{

		bottomSprite.color = GetBottomColor((BottomColor)Random.Range(0,4));
		
		bottomTransform.position = new Vector3(Random.Range(minPositon,maxPositon) ,bottomTransform.position.y,bottomTransform.position.z);

	}

	/// <summary>
	/// Maps a palette entry to an opaque color. The white default is reached only for values
	/// outside 0..3, which the setters here never produce.
	/// </summary>
	private Color32 GetTopColor(TOPColor tc)
	{
		Color32 color = new Color32();
		switch (tc)
		{
		case TOPColor.tc1:
			color.r = 197;
			color.g = 150;
			color.b =  90;
			break;
		case TOPColor.tc2:
			color.r =  98;
			color.g = 219;
			color.b =  77;
			break;
		case TOPColor.tc3:
			color.r = 255;
			color.g = 152;
			color.b = 255;
			break;
		case TOPColor.tc4:
			color.r =  76;
			color.g = 175;
			color.b = 219;
			break;
		default:
			color.r = 255;
			color.g = 255;
			color.b = 255;
			break;
		}
		// Alpha is set after the switch so that every branch, default included, is fully opaque.
		color.a = 255;
		return color;
	}

	/// <summary>
	/// Uses the same scheme as GetTopColor, with the middle part's four colors.
	/// </summary>
	private Color32 GetMiddleColor(MiddleColor mc)
	{
		Color32 color = new Color32();
		switch (mc)
		{
		case MiddleColor.mc1:
			color.r = 174;
			color.g = 195;
			color.b =  52;
			break;
		case MiddleColor.mc2:
			color.r =  56;
			color.g = 105;
			color.b = 150;
			break;
		case MiddleColor.mc3:
			color.r =  55;
			color.g = 138;
			color.b = 146;
			break;
		case MiddleColor.mc4:
			color.r = 255;
			color.g =  96;
			color.b =  96;
			break;
		default:
			color.r = 255;
			color.g = 255;
			color.b = 255;
			break;
		}
		color.a = 255;
		return color;
	}

	/// <summary>
	/// Uses the same scheme for the bottom part's palette.
	/// </summary>
	private Color32 GetBottomColor(BottomColor bc)
	{
		Color32 color = new Color32();
		switch (bc)
		{
		case BottomColor.bc1:
			color.r = 248;
			color.g = 236;
			color.b =  86;
			break;
		case BottomColor.bc2:
			color.r = 199;
			color.g = 191;
			color.b =  98;
			break;
		case BottomColor.bc3:
			color.r = 193;
			color.g =  95;
			color.b = 117;
			break;
		case BottomColor.bc4:
			color.r = 163;
			color.g = 103;
			color.b =  38;
			break;
		default:
			color.r = 255;
			color.g = 255;
			color.b = 255;
			break;
		}
		color.a = 255;
		return color;
	}

	/// <summary>
	/// Values 0 to 3 match the integer range drawn in the setters, so each cast lands on a named
	/// entry.
	/// </summary>
	enum TOPColor
	{
		tc1 = 0,
		tc2 = 1,
		tc3 = 2,
		tc4 = 3,
	}
	
	enum MiddleColor
	{
		mc1 = 0,
		mc2 = 1,
		mc3 = 2,
		mc4 = 3,
	}
	
	enum BottomColor
	{
		bc1 = 0,
		bc2 = 1,
		bc3 = 2,
		bc4 = 3,
	}

}
