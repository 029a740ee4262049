// The example host: does what Unity's player does with the scene these scripts were made for. It
// builds the objects they look up, art as blank named placeholders, runs frames of 1/60 s and reads
// the player's actions, one a line, from standard input until the input ends or the game quits:
// wait S, click NAME, drag DX DY (screen pixels), tilt X Y, key NAME, touch A B, menu NAME ITEM, show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each instance loads a new scene when it is made; after that every action goes through Do, and
/// roots keeps the parentless objects Build made, in order, for show.
/// </summary>
public class Host {
	/// <summary>
	/// One frame's length: wait 0.5 runs Math.Round(0.5 * 60) = 30 frames, and drag and key run
	/// frames of this same length.
	/// </summary>
	public const float FRAME = 1f / 60;
	/// <summary>
	/// A drag holds the button for DRAG_FRAMES + 1 frames and releases it in one more, seven frames
	/// in all; drag 100 0 moves the mouse through x = 240, 260, ... 340 at y 400.
	/// </summary>
	private const int DRAG_FRAMES = 5;
	private static readonly Vector3 DRAG_START = new Vector3(240, 400, 0);
	private List<GameObject> roots = new List<GameObject>();

	public static void Main() {
		Host host = new Host();
		string line;
		// Quit is checked before each read, so once a script calls Application.Quit no further
		// line is read, even if more input waits.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			host.Do(line);
		}
		if (Application.quitRequested) {
			Console.WriteLine("Application.Quit: the host stops");
		}
	}

	/// <summary>Loads the scene: the objects are made, then woken as Unity wakes a scene.</summary>
	public Host() {
		EngineHost.LoadScene(Build);
	}

	public void Do(string line) {
		// Runs of spaces count as one. A blank line leaves w empty, so w[0] throws and the catch
		// below reports it, as it does for any missing argument.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w[0]) {
			case "wait":
				// Rounding decides the count: wait 1 runs 60 frames, wait 0.01 runs one (0.6
				// rounds up), and anything under about 0.0083 s runs none. The loop also stops as
				// soon as a frame asks to quit.
				for (int i = (int)Math.Round(Number(w[1]) / FRAME); i > 0 && !Application.quitRequested; i--) {
					EngineHost.RunFrame(FRAME);
				}
				break;
			case "click":
				// The message goes straight to the enabled behaviours of the first active object
				// of that name; no frame runs and no collider is needed.
				Find(w[1]).SendMessage("OnMouseDown");
				break;
			case "drag":
				Vector3 drag = new Vector3(Number(w[1]), Number(w[2]), 0);
				// The first held frame sees GetMouseButtonDown because mouseWasHeld is still
				// false; the release frame after the loop sees GetMouseButtonUp at the drag's last
				// position.
				EngineHost.mouseHeld = true;
				for (int i = 0; i <= DRAG_FRAMES; i++) {
					Input.mousePosition = DRAG_START + drag * ((float)i / DRAG_FRAMES);
					EngineHost.RunFrame(FRAME);
				}
				EngineHost.mouseHeld = false;
				EngineHost.RunFrame(FRAME);
				break;
			case "tilt":
				// The tilt is only stored and no frame runs, so scripts first see it in the next
				// frame that a wait, drag or key runs.
				Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), 0);
				break;
			case "key":
				// The name is parsed case-sensitively against the stub's KeyCode. RunFrame clears
				// keyDown at the end, so GetKeyDown is true in this one frame only.
				EngineHost.keyDown = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
				EngineHost.RunFrame(FRAME);
				break;
			case "touch":
				Touch(Find(w[1]), Find(w[2]));
				break;
			case "menu":
				// The item is the rest of the words joined by single spaces, so an item name that
				// has double spaces is never matched.
				Menu(Find(w[1]), string.Join(" ", w.Skip(2)));
				break;
			case "show":
				foreach (GameObject root in roots) {
					Show(root.transform, "");
				}
				break;
			default:
				throw new FormatException("no such action");
			}
		} catch (Exception e) {
			// Any exception, from parsing or from a script the action ran, is printed and the
			// input loop goes on; whatever the action changed before it failed stays changed.
			Console.WriteLine("cannot do '" + line + "': " + e.Message);
		}
	}

	private static float Number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	private static GameObject Find(string name) {
		// Only objects active in the hierarchy are found, so Ending and MainView, built inactive,
		// cannot be named until a script shows them; among several objects with one name, the one
		// made first wins.
		GameObject go = GameObject.Find(name);
		if (go == null) {
			throw new ArgumentException("no active object " + name);
		}
		return go;
	}

	/// <summary>A contact as physics reports it: triggers when either collider is one, else a collision.</summary>
	private static void Touch(GameObject a, GameObject b) {
		Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
		if (ca == null || cb == null || !ca.enabled || !cb.enabled) {
			Console.WriteLine("no contact: " + a.name + " and " + b.name + " need enabled colliders");
		} else if (ca.isTrigger || cb.isTrigger) {
			a.SendMessage("OnTriggerEnter", cb);
			b.SendMessage("OnTriggerEnter", ca);
		} else {
			// The Collision carries only the other object's transform, and a gets its message
			// before b.
			a.SendMessage("OnCollisionEnter", new Collision { transform = b.transform });
			b.SendMessage("OnCollisionEnter", new Collision { transform = a.transform });
		}
	}

	/// <summary>Runs the [ContextMenu(item)] method of one of the object's behaviours.</summary>
	private static void Menu(GameObject go, string item) {
		foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>().Where(mb => mb.gameObject == go)) {
			foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (m.GetCustomAttributes<ContextMenu>().Any(c => c.menuItem == item)) {
					// The method is called with no arguments, and DoNotWrapExceptions lets a
					// script's own exception reach Do's message unwrapped.
					m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
		throw new ArgumentException("no menu item " + item);
	}

	/// <summary>
	/// Prints one line per active object, depth first from each root, and an inactive object hides
	/// its whole subtree; the leading slash is dropped, so the left wall prints as BG/left (-2.40,
	/// 0.00, 0.00) sprite=bg_left_red.
	/// </summary>
	private static void Show(Transform t, string path) {
		if (!t.gameObject.activeSelf) {
			return;
		}
		path += "/" + t.name;
		string line = path.Substring(1) + " " + t.position;
		tk2dTextMesh text = t.GetComponent<tk2dTextMesh>();
		tk2dBaseSprite sprite = t.GetComponent<tk2dBaseSprite>();
		SpriteRenderer spriteRenderer = t.GetComponent<SpriteRenderer>();
		tk2dSpriteFromTexture top = t.GetComponent<tk2dSpriteFromTexture>();
		ParticleSystem trail = t.GetComponent<ParticleSystem>();
		AudioSource music = t.GetComponent<AudioSource>();
		if (text != null) line += " text=" + text.text;
		if (sprite is tk2dSprite named && named.spriteName != null) line += " sprite=" + named.spriteName;
		if (sprite != null) line += " colour=" + sprite.color;
		if (spriteRenderer != null) line += " sprite=" + spriteRenderer.sprite.name;
		if (top != null) line += " texture=" + top.texture.name;
		if (trail != null) line += " trail=" + trail.renderer.material.name;
		if (music != null) line += " music=" + (music.isPlaying ? "playing" : "paused");
		Console.WriteLine(line);
		foreach (Transform child in t) {
			Show(child, path);
		}
	}

	/// <summary>
	/// x and y are local: TxtBestGoal, made at 0, 0 under Lb_BestGoal at 1, 4.5, sits at (1, 4.5).
	/// The offset survives because the stub's parent setter leaves localPosition as it is.
	/// </summary>
	private GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged") {
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.localPosition = new Vector3(x, y, 0);
		if (parent == null) {
			roots.Add(go);
		} else {
			go.transform.parent = parent.transform;
		}
		return go;
	}

	/// <summary>
	/// One blank object of type T per name, in the order given, so index 2 is the third name.
	/// </summary>
	private static T[] Art<T>(params string[] names) where T : UnityEngine.Object, new() {
		return names.Select(n => new T { name = n }).ToArray();
	}

	private T Button<T>(string name, GameObject parent, float x, float y) where T : MonoBehaviour, new() {
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<BoxCollider>();
		return go.AddComponent<T>();
	}

	/// <summary>A pooled obstacle, inactive, tagged Enmy, with its collider and its gate.</summary>
	private GameObject Obstacle(string name, GameObject factory, string gate) {
		// The obstacle starts at local y 6 under the factory and inactive, so its behaviours wake
		// only when EnmyController activates it; the gate sits one unit below as a trigger.
		GameObject go = Make(name, factory, 0, 6, "Enmy");
		go.SetActive(false);
		go.AddComponent<BoxCollider>();
		GameObject gateGo = Make(gate, go, 0, -1);
		gateGo.AddComponent<BoxCollider>().isTrigger = true;
		gateGo.AddComponent<TriggerGrade>();
		return go;
	}

	private T Part<T>(string name, GameObject parent, float x, float y) where T : tk2dBaseSprite, new() {
		// Parts take the parent's tag, so the pieces of an obstacle are tagged Enmy as well.
		GameObject go = Make(name, parent, x, y, parent.tag);
		go.AddComponent<BoxCollider>();
		return go.AddComponent<T>();
	}

	private Transform[] Parts(GameObject parent) {
		return new[] { Part<tk2dSprite>("part0", parent, -0.5f, 0).transform, Part<tk2dSprite>("part1", parent, 0.5f, 0).transform };
	}

	/// <summary>
	/// This runs while EngineHost.loading is set, so AddComponent and SetActive send no Awake or
	/// OnEnable here, and LoadScene wakes the active objects afterwards. The order of the Make
	/// calls becomes the order of GameObject.all, which Find, FindObjectOfType and each frame's
	/// Start and Update follow.
	/// </summary>
	private void Build() {
		Make("Main Camera").AddComponent<Camera>();
		Make("Go", null, 5.3f).AddComponent<GoAni>();
		GameObject speedUp = Make("SpeedUp", null, 5.3f, 1);
		speedUp.AddComponent<GoAni>();

		GameObject bg = Make("BG");
		BGController bgCtrl = bg.AddComponent<BGController>();
		bgCtrl.leftSprites = Art<Sprite>("bg_left_blue", "bg_left_purple", "bg_left_red");
		bgCtrl.rightSprites = Art<Sprite>("bg_right_blue", "bg_right_purple", "bg_right_red");
		bgCtrl.bgTextures = Art<Texture>("bg_top_blue", "bg_top_purple", "bg_top_red");
		bg.AddComponent<tk2dSpriteFromTexture>().texture = bgCtrl.bgTextures[2];
		Make("left", bg, -2.4f).AddComponent<SpriteRenderer>().sprite = bgCtrl.leftSprites[2];
		Make("right", bg, 2.4f).AddComponent<SpriteRenderer>().sprite = bgCtrl.rightSprites[2];
		Make("Grid", null, 0, 6.22f).AddComponent<MoveBGGrid>();

		GameObject ui = Make("CommUI");
		CommUIController commUI = ui.AddComponent<CommUIController>();
		Make("CurrentGoal", ui, -1, 4.5f).AddComponent<tk2dTextMesh>();
		Make("TxtBestGoal", Make("Lb_BestGoal", ui, 1, 4.5f)).AddComponent<tk2dTextMesh>();

		GuideAni guide = Make("Guide", null, 0, -2).AddComponent<GuideAni>();
		GameObject title = Make("Title");
		TitleUIAni titleAni = title.AddComponent<TitleUIAni>();
		titleAni.guideAni = guide;
		for (int i = 0; i < 8; i++) {
			// Eight sprites are stacked 0.4 apart downward from y 3, so TitleSprite7 sits at y
			// 0.2.
			Make("TitleSprite" + i, title, 0, 3 - i * 0.4f).AddComponent<tk2dSprite>().SetSprite("title_" + i);
		}
		BtnStartGame start = Button<BtnStartGame>("BtnStartGame", title, 0, -1);
		Make("Tips", null, 0, -3).AddComponent<ShakeAni>();
		Make("Trail", null, 0, -1.5f).AddComponent<LeftRightShake>();

		GameObject ending = Make("Ending");
		ending.SetActive(false);
		EndingController endingCtrl = ending.AddComponent<EndingController>();
		Make("txtGoalsNum", ending, 0, 1).AddComponent<tk2dTextMesh>();
		Button<BtnPlayAgain>("BtnPlayAgain", ending, -1, -1);
		Button<BtnShare>("BtnShare", ending, 1, -1);

		GameObject heroCtrlGo = Make("HeroController");
		HeroController heroCtrl = heroCtrlGo.AddComponent<HeroController>();
		heroCtrl.heroTrailMts = Art<Material>("trail_red", "trail_blue", "trail_purple", "trail_yellow");
		heroCtrl.xMin = -2.2f;
		heroCtrl.xMax = 2.2f;
		heroCtrl.yMin = -3.8f;
		heroCtrl.yMax = 3.8f;
		GameObject hero = Make("Hero", heroCtrlGo, 0, -1, "Player");
		HeroState heroState = hero.AddComponent<HeroState>();
		hero.AddComponent<tk2dSprite>().SetSprite("hero_yellow");
		hero.AddComponent<Rigidbody>();
		hero.AddComponent<MeshCollider>();
		heroState.Explosion = Make("Explosion", hero);
		heroState.Explosion.SetActive(false);
		GameObject heroTrail = Make("HeroTrail", Make("Effect", hero, 0, -0.3f));
		heroTrail.AddComponent<ParticleSystem>();
		heroTrail.AddComponent<Renderer>().material = heroCtrl.heroTrailMts[3];
		MainGameController mainGame = Make("MainGame").AddComponent<MainGameController>();
		mainGame.heroCtrl = heroCtrl;
		Button<BtnLeftChange>("BtnLeftChange", null, -2, -4.2f).heroController = heroCtrl;
		Button<BtnRightChange>("BtnRightChange", null, 2, -4.2f).heroController = heroCtrl;
		Button<BtnMusic>("BtnMusic", null, 2, 4.5f);
		Make("ShakeReader").AddComponent<ShakePhoneToChangeBG>();

		GameObject main = Make("MainView");
		// MainView is inactive, so EnmyController gets no Start and no obstacle falls until a
		// script activates this view.
		main.SetActive(false);
		GameObject factory = Make("EnmyController", main);
		EnmyController enmyCtrl = factory.AddComponent<EnmyController>();
		enmyCtrl.toEnmyFactoryB = factory.transform;
		GameObject e04 = Obstacle("Enmy_04", factory, "1Grade");
		e04.AddComponent<Enmy_04>();
		Parts(e04);
		GameObject e05 = Obstacle("Enmy_05", factory, "1Grade");
		Part<tk2dSlicedSprite>("top", e05, 0, 0.5f);
		Part<tk2dSprite>("middle", e05, 0, 0);
		Part<tk2dSlicedSprite>("bottom", e05, 0, -0.5f);
		e05.AddComponent<Enmy_05>();
		GameObject lunzi = Obstacle("Enmy_lunzi", factory, "2Grade");
		Part<tk2dSprite>("ring0", lunzi, 0, 0);
		Part<tk2dSprite>("ring1", lunzi, 0, 0);
		lunzi.AddComponent<Enmy_lunzi>().speed = 90;
		GameObject motion = Obstacle("Enemy_Motion", factory, "1Grade");
		Enemy_Motion motionEnmy = motion.AddComponent<Enemy_Motion>();
		motionEnmy.children = Parts(motion);
		motionEnmy.forwardDistance = new[] { 2f, 2f };
		motionEnmy.duration = new[] { 0.5f, 0.5f };
		motionEnmy.delays = new[] { 0f, 0f };
		GameObject hierachy = Obstacle("Enmy_HierachyOneByOne", factory, "2Grade");
		Enmy_HierachyOneByOne hierachyEnmy = hierachy.AddComponent<Enmy_HierachyOneByOne>();
		hierachyEnmy.children = Parts(hierachy);
		hierachyEnmy.forwardDistance = new[] { 1.5f, -1.5f };
		hierachyEnmy.duration = new[] { 0.5f, 0.5f };
		hierachyEnmy.delays = new[] { 0f, 0f };
		enmyCtrl.enmyPool = new[] { e04, e05, lunzi, motion, hierachy };
		GameObject changer = Make("Changer", main, 0, -5.5f);
		changer.AddComponent<BoxCollider>().isTrigger = true;
		changer.AddComponent<Enmy_Changer>().speedup = speedUp.transform;

		GameObject gcGo = Make("GameController");
		// The music counts as playing from the first frame; the stub's Play only sets the flag
		// that show prints.
		gcGo.AddComponent<AudioSource>().Play();
		GameController gc = gcGo.AddComponent<GameController>();
		gc.bgCtrl = bgCtrl;
		gc.commUICtrl = commUI;
		gc.titleUIAni = titleAni;
		gc.endingCtrl = endingCtrl;
		gc.mainGameCtrl = mainGame;
		gc.mainTransform = main.transform;
		gc.heroController = heroCtrlGo.transform;
		start.gameCtrl = gc;
	}
}
