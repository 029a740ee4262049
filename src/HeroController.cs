/*
 * Controls the player's hero. Once the game is started, the player can drag the hero with the
 * mouse, and the hero is clamped inside a box. The hero also cycles through four colours, and each
 * change swaps both its sprite and its trail material. Awake finds the child named Hero with its
 * state and rigidbody, and sets yellow as the first colour. SetGameStart and SetGameOver switch
 * dragging on and off, and the left and right change methods step the colour index.
 */
using DG.Tweening;
using UMGameAnalyticsLib.UMCustomEvent;
using UnityEngine;
public class HeroController : MonoBehaviour {
    //英雄颜色枚举
    private enum HeroCode
    {
        red = 0,
        blue = 1,
        purple = 2,
        yellow = 3
    }

    //英雄父对象
    private Transform t_hero;
    //英雄
    private Transform t_heroController;
    //英雄颜色附带的粒子效果
    public Material[] heroTrailMts;
    //力
    private Rigidbody heroRigidbody;
	//是否已经点击开始游戏
    private bool isGameStart;

    //碰的背景选择角度 调试用的
    public float roatatoAngler;

    //移动变量 
    //是否鼠标按下
    private bool isMouseDown;
    //英雄状态
    private HeroState heroState;
    //鼠标最后位置
    Vector3 lastPostion = Vector3.zero;
    /// <summary>
    /// Kept as an int so it can step past the enum range; it is reduced with % 4 before use.
    /// </summary>
    private int currentHeroCode;

    public float xMin, xMax, yMin, yMax;

    void Awake()
    {
        t_heroController = transform;
        t_hero = t_heroController.FindChild("Hero");
        heroState = t_hero.GetComponent<HeroState>();
        heroRigidbody = t_hero.rigidbody; 
        currentHeroCode = (int)HeroCode.yellow;
    }

	void Start()
	{
       
	}

    void Update()
    {
        if (!isGameStart)
        {
            return;
        }

        // Mouse button down and up are polled every frame, as each is only set in the frame it
        // happens in.
        if (Input.GetMouseButtonDown(0))
        {
            isMouseDown = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            isMouseDown = false;

            //按下鼠标的上个位置重置 
            lastPostion = Vector3.zero;
        }

        if (isMouseDown)
        {
            // A zero lastPostion means there is no earlier sample, so the first frame of a drag
            // only records the pointer and moves nothing.
            if (lastPostion != Vector3.zero)
            {
                // The hero moves by the pointer's world-space change since the last frame, so it
                // keeps its offset from the pointer instead of jumping to it. The rigidbody
                // position is then clamped to the x and y bounds, and z is pinned to 0.
                Vector3 nowDeltaPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastPostion;

                //同步英雄ctrl和英雄本体的 鼠标移动位置
                t_hero.position = t_hero.position + nowDeltaPos;

                //限制范围
                heroRigidbody.position = new Vector3(Mathf.Clamp(heroRigidbody.position.x,xMin,xMax), Mathf.Clamp(heroRigidbody.position.y, yMin, yMax), 0);
            }

            lastPostion = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }
    /// <summary>
    /// 开始游戏 可以移动 
    /// </summary>
    public void SetGameStart()
    {
        t_hero.GetComponent<MeshCollider>().convex = true;
        isGameStart = true;

    }

    /// <summary>
    /// 结束游戏 不可以移动
    /// </summary>
    public void SetGameOver()
    {
        isGameStart = false;
    }

    public void RestartGame()
    {
        heroState.RecoveryHero();
    }

    //根据颜色更换英雄及其拖尾效果
    private void ChangeHeroAndEffect(Transform hero, HeroCode heroColor)
    {
       
        switch (heroColor)
        {
            case HeroCode.red:
                hero.GetComponent<tk2dSprite>().SetSprite("hero_red");
                break;
            case HeroCode.blue:
                hero.GetComponent<tk2dSprite>().SetSprite("hero_blue");
                break;
            case HeroCode.purple:
                hero.GetComponent<tk2dSprite>().SetSprite("hero_purple");
                break;
            case HeroCode.yellow:
                hero.GetComponent<tk2dSprite>().SetSprite("hero_yellow");
                break;
            default:
                print("Wrong ColorCode!!!");
                break;
        }

        // heroTrailMts is indexed by the enum value, so it needs four materials in red, blue,
        // purple, yellow order.
        hero.Find("Effect").Find("HeroTrail").GetComponent<ParticleSystem>().renderer.material = heroTrailMts[(int)heroColor];

    }

    public void ChangeByLeft()
    {
        //更新当前英雄id
        currentHeroCode--;
        // Wraps below zero: from red (0), a left step gives -1, and adding 4 gives 3, which is
        // yellow.
        if (currentHeroCode<0)
        {
            currentHeroCode += 4;
        }
        //根据id更变英雄
        ChangeHeroAndEffect(t_hero, (HeroCode)(currentHeroCode%4));
    }
    /// <summary>
    /// The index only grows here and % 4 maps it back, so from yellow (3) a right step gives 4,
    /// which is red.
    /// </summary>
    public void ChangeByRight()
    {
        //更新当前英雄id
        currentHeroCode++;
        //根据id更变英雄
        ChangeHeroAndEffect(t_hero, (HeroCode)(currentHeroCode % 4));
    }
}
