/*
 * Scrolls the background grid downward at speed units per second. Once it drops below y -3.7, it
 * jumps back to y 6.22, which gives an endless scroll; ChangeGridSpeed sets a new rate.
 */
using UnityEngine;

public class MoveBGGrid : MonoBehaviour {
    private Transform gridTransform;
    //记录 state选择速度的倍率
    public float speed = 3;
    private readonly Vector3 INITPostion = new Vector3(0, 6.22f, 0);

    
    void Awake()
    {
        gridTransform = transform;
    }
    void Update()
    {
        gridTransform.Translate(Vector3.down * speed * Time.deltaTime);

        if (gridTransform.position.y < -3.7f)
        {
            gridTransform.position = INITPostion;
        }
    }

    public void ChangeGridSpeed(float speed)
    {
        this.speed = speed;
    }
}
