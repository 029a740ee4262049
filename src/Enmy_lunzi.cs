/*
 * Drives an enemy made of two child ring sprites. Each time it is enabled, the two rings get
 * random, different colours from a five-colour table. While enabled, the rings spin every frame at
 * the speed field. OnEnable sets the rotation flag, OnDisable clears it, and LateUpdate checks it
 * before rotating.
 */
using UnityEngine;
using System;

public class Enmy_lunzi : MonoBehaviour {

	void Awake(){
        // Only the first two child sprites are used, so the object needs at least two.
        enmySprite = GetComponentsInChildren<tk2dSprite>();
        SetColorRadom();
    }

    void Start () {
        SetRotato(true);
	}

    void OnEnable()
    {
        SetColorRadom();
        SetRotato(true);
	}

    private void OnDisable()
    {
        SetRotato(false);
    }

    void LateUpdate () {
        if(IsRotato)
        {
            // Rotate is relative, so each frame's amount adds onto the angle the ring already has.
            enmySprite[0].transform.Rotate(0, 0, transform.localRotation.eulerAngles.z + speed * Time.deltaTime);
            enmySprite[1].transform.Rotate(0, 0, transform.localRotation.eulerAngles.z + speed * Time.deltaTime);
        }
	}

    public void SetRotato(bool isRatato)
    {
        IsRotato = isRatato;
    }
    
    /// <summary>
    /// 根据枚举类型得到对应的颜色
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static Color32 GetColor(LUNZIColor c)
    {
        Color32 cl = new Color32();
        switch(c)
        {
            case LUNZIColor.c1:
                cl.r = 197;cl.g = 150;cl.b = 90;
                break;
            case LUNZIColor.c2:
                cl.r = 98;cl.g = 219;cl.b = 77;
                break;
            case LUNZIColor.c3:
                cl.r = 255;cl.g = 152;cl.b = 255;
                break;
            case LUNZIColor.c4:
                cl.r = 76;cl.g = 175;cl.b = 219;
                break;
            case LUNZIColor.c5:
                cl.r = 248;cl.g = 236;cl.b = 86;
                break;
        }
        // A value outside the five cases leaves red, green and blue at zero, so the colour comes
        // out opaque black.
        cl.a = 255;
        return cl;
    }

    /// <summary>
    /// (在编辑器状态)changeColor提交
    /// </summary>
    [ContextMenu("ChangeColorCommit")]
    void ChangeColorCommit()
    {
        // Applies the inspector-chosen colour to both rings when run from the context menu.
        enmySprite[0].color = GetColor(EnmyLunziColor);
        enmySprite[1].color = GetColor(EnmyLunziColor);
    }

    /// <summary>
    /// 随机生成敌人两个线圈的不同颜色
    /// </summary>
    public void SetColorRadom()
    {
        // The second ring takes colour 4 - first, so the rings differ: 0 gives 4, 1 gives 3, 3
        // gives 1 and 4 gives 0.
        int first = UnityEngine.Random.Range(0, 5);
        enmySprite[0].color = GetColor((LUNZIColor)first);
        // 4 - 2 would be 2 again, so first is raised to 3 or 4, giving the second ring colour 1 or
        // 0; the first ring keeps colour 2.
        if (first == 2)
        {
            first += UnityEngine.Random.Range(1, 3);
        }
        enmySprite[1].color = GetColor((LUNZIColor)(4 - first));
    }

    //定义了敌人的背景色枚举类型
    public enum LUNZIColor
    {
        c1 = 0,
        c2 = 1,
        c3 = 2,
        c4 = 3,
        c5 = 4
    };

    //接受监听敌人颜色改变
    public LUNZIColor EnmyLunziColor;
    //敌人旋转速率
    public float speed;
    //敌人的子孙小线圈数组（for change color）
    tk2dSprite[] enmySprite;
    //是否旋转
    private bool IsRotato;
}
