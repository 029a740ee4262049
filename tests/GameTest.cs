using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Scores, PlayerPrefs and the engine's objects are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test launches the game as on a first launch, through the example host and its actions.
/// </summary>
public abstract class GameTest {
	protected const string BEST_KEY = "14562_bestGoal";
	protected Host host;
	protected string launch;

	protected GameTest() {
		PlayerPrefs.DeleteAll();
		CommUIController.SetCurrentGoal(0);
		Input.acceleration = Vector3.zero;
		launch = Said(() => host = new Host());
	}

	protected static string Said(Action action) {
		TextWriter console = Console.Out;
		StringWriter said = new StringWriter();
		Console.SetOut(said);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return said.ToString();
	}

	/// <summary>Runs the player's actions; none may fail.</summary>
	protected string Play(params string[] actions) {
		string said = Said(() => { foreach (string a in actions) host.Do(a); });
		Assert.DoesNotContain("cannot do", said);
		return said;
	}

	protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	protected static Transform T(string name) { return GameObject.Find(name).transform; }
	protected static string Text(string name) { return Get<tk2dTextMesh>(name).text; }

	/// <summary>Taps start and waits until play has begun, 2 s later.</summary>
	protected void StartPlay() { Play("wait 0.2", "click BtnStartGame", "wait 2.1"); }

	protected static GameObject[] Pool() { return UnityEngine.Object.FindObjectOfType<EnmyController>().enmyPool; }

	/// <summary>Sends the named obstacle from the pool, as the factory does.</summary>
	protected static GameObject Bring(string name) {
		GameObject enmy = Pool().Single(g => g.name == name);
		enmy.SetActive(true);
		return enmy;
	}

	/// <summary>How far the highest obstacle on screen falls in the given time.</summary>
	protected float Fall(float seconds) {
		Transform top = Pool().Where(g => g.activeSelf).OrderBy(g => g.transform.position.y).Last().transform;
		float y = top.position.y;
		Play("wait " + seconds.ToString(CultureInfo.InvariantCulture));
		return y - top.position.y;
	}

	protected void Crash() {
		Bring("Enmy_04");
		Play("touch Hero Enmy_04");
	}
}
