using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 障碍物工厂：从对象池里随机取出障碍物，按当前速度一个接一个往下放，出了屏幕就放回对象池。
/// A wave is count obstacles followed by an object tagged LastEnmy; Enmy_Changer asks for the next
/// wave when the LastEnmy reaches it.
/// </summary>
public class EnmyController : MonoBehaviour {

	//对象池，编辑器里挂好，默认全部隐藏
	public GameObject[] enmyPool;

	//正在下落的障碍物都在这个工厂下
	public Transform toEnmyFactoryB;

	public const float START_SPEED = 3f;
	public const int WAVE_COUNT = 10;
	//出生高度、回收高度和障碍物之间的间距
	private const float START_Y = 6f;
	private const float OUT_Y = -6f;
	private const float ENMY_SPACE = 4f;

	private float moveSpeed;
	//本波还要放出的障碍物个数，0 时放出 LastEnmy，-1 表示本波已放完
	private int leftCount = -1;
	private float distanceToNext;

	void Start () {
		// The main view is shown at the start of play, and the first wave comes then.
		ResetFactory(START_SPEED, WAVE_COUNT);
	}

	void Update () {
		foreach (Transform enmy in toEnmyFactoryB) {
			if (!enmy.gameObject.activeSelf) {
				continue;
			}
			enmy.Translate(Vector3.down * moveSpeed * Time.deltaTime);
			if (enmy.position.y < OUT_Y && enmy.tag != "LastEnmy") {
				enmy.gameObject.SetActive(false);
			}
		}

		distanceToNext -= moveSpeed * Time.deltaTime;
		if (leftCount >= 0 && distanceToNext <= 0) {
			SendNextEnmy();
		}
	}

	private void SendNextEnmy() {
		if (leftCount == 0) {
			GameObject last = new GameObject("LastEnmy");
			last.tag = "LastEnmy";
			last.AddComponent<BoxCollider>().isTrigger = true;
			last.transform.parent = toEnmyFactoryB;
			last.transform.position = new Vector3(0, START_Y, 0);
		} else {
			List<GameObject> free = new List<GameObject>();
			foreach (GameObject enmy in enmyPool) {
				if (!enmy.activeSelf) {
					free.Add(enmy);
				}
			}
			// Every obstacle is on screen: the next one waits for one to come back.
			if (free.Count == 0) {
				return;
			}
			GameObject next = free[Random.Range(0, free.Count)];
			next.transform.position = new Vector3(next.transform.position.x, START_Y, 0);
			next.SetActive(true);
		}
		leftCount--;
		distanceToNext = ENMY_SPACE;
	}

	/// <summary>
	/// What is moving under factory goes on at speed.
	/// </summary>
	public void SetMoveSpeed(float speed, Transform factory) {
		toEnmyFactoryB = factory;
		moveSpeed = speed;
	}

	/// <summary>
	/// The next wave of count obstacles, at speed.
	/// </summary>
	public void ResetFactory(float speed, int count) {
		moveSpeed = speed;
		leftCount = count;
		distanceToNext = 0;
	}

	public void ReSetFactorySpeed(float speed) {
		moveSpeed = speed;
	}

	public void RestartGame() {
		foreach (GameObject enmy in enmyPool) {
			enmy.SetActive(false);
		}
		GameObject last = GameObject.FindGameObjectWithTag("LastEnmy");
		if (last != null) {
			Destroy(last);
		}
		FindObjectOfType<Enmy_Changer>().Restart();
		ResetFactory(moveSpeed, WAVE_COUNT);
	}
}
