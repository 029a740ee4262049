/*
 * Checks the rules behind the game's features: random choices never repeat and stay in range, bad
 * input is turned away, touches by the wrong tag do nothing, and the best score is saved only when
 * it is beaten. Random results are sampled many times so that a rule which holds by luck once
 * still gets caught.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests : GameTest {

	[Fact]
	public void TheBackgroundNeverRepeatsItsTypeAndIgnoresOtherTypes() {
		BGController bg = Get<BGController>("BG");
		Play("wait 0.1");
		HashSet<string> steps = new HashSet<string>();
		// With three types and no repeats there are six ordered steps, such as 0>1 and 2>0; 200
		// draws must produce all of them.
		for (int i = 0; i < 200; i++) {
			short last = bg.currentBgType;
			bg.ChangeBGRadom();
			Assert.InRange(bg.currentBgType, 0, 2);
			Assert.NotEqual(last, bg.currentBgType);
			steps.Add(last + ">" + bg.currentBgType);
		}
		Assert.Equal(6, steps.Count);
		short kept = bg.currentBgType;
		// Type 3 is out of range, so the call prints an error and keeps the current type.
		Assert.Contains("ChangeBG参数错误", Said(() => bg.ChangeBG(3)));
		Assert.Equal(kept, bg.currentBgType);
	}

	[Fact]
	public void TwoRingsNeverShareAColourAndSpin() {
		StartPlay();
		Enmy_lunzi lunzi = Bring("Enmy_lunzi").GetComponent<Enmy_lunzi>();
		tk2dSprite[] rings = lunzi.GetComponentsInChildren<tk2dSprite>();
		for (int i = 0; i < 100; i++) {
			lunzi.SetColorRadom();
			Assert.NotEqual(rings[0].color, rings[1].color);
		}
		float angle = rings[1].transform.localRotation.eulerAngles.z;
		Play("wait 0.1");
		// The second ring also turns on its own while time passes.
		Assert.NotEqual(angle, rings[1].transform.localRotation.eulerAngles.z);
	}

	[Fact]
	public void ObstaclesReRandomiseEachTimeTheyComeBack() {
		StartPlay();
		GameObject e04 = Bring("Enmy_04"), e05 = Bring("Enmy_05");
		Play("wait 0.1");
		Color[] five = Enumerable.Range(0, 5).Select(c => (Color)Enmy_lunzi.GetColor((Enmy_lunzi.LUNZIColor)c)).ToArray();
		HashSet<float> places = new HashSet<float>();
		// Switching both obstacles off and on re-rolls them each time. Enmy_04 takes one of the
		// five ring colours across all its parts and an x within ±1.5, and more than one distinct
		// x shows that the place really changes.
		for (int i = 0; i < 30; i++) {
			e04.SetActive(false);
			e05.SetActive(false);
			e04.SetActive(true);
			e05.SetActive(true);
			tk2dSprite[] parts = e04.GetComponentsInChildren<tk2dSprite>();
			Assert.Contains(parts[0].color, five);
			Assert.All(parts, p => Assert.Equal(parts[0].color, p.color));
			Assert.InRange(e04.transform.position.x, -1.5f, 1.5f);
			Assert.InRange(e05.transform.Find("top").position.x, -2.4f, 2.19f);
			Assert.InRange(e05.transform.Find("middle").position.x, -2.33f, 1.97f);
			Assert.InRange(e05.transform.Find("bottom").position.x, -2.4f, 1.9f);
			places.Add(e04.transform.position.x);
		}
		Assert.True(places.Count > 1);
	}

	[Fact]
	public void SlidingGroupsSlideOneAfterAnotherAndFoldBack() {
		StartPlay();
		GameObject motion = Bring("Enemy_Motion"), hierachy = Bring("Enmy_HierachyOneByOne");
		// The slide is 2 units at 320 degrees, about (1.53, -1.29).
		Vector3 slide = new Vector3(2 * Mathf.Cos(320 * Mathf.Deg2Rad), 2 * Mathf.Sin(320 * Mathf.Deg2Rad), 0);
		Play("touch Hero Enemy_Motion", "touch Hero Enmy_HierachyOneByOne", "wait 0.5");
		// Touched groups move their parts one after the other: by 0.5 s only part0 has moved, and
		// by 1.0 s part1 has too. Switching a group off puts its parts back.
		Assert.Equal(new Vector3(-0.5f, 0, 0) + slide, motion.transform.Find("part0").localPosition);
		Assert.Equal(new Vector3(0.5f, 0, 0), motion.transform.Find("part1").localPosition);
		Assert.Equal(new Vector3(1f, 0, 0), hierachy.transform.Find("part0").localPosition);
		Assert.Equal(new Vector3(0.5f, 0, 0), hierachy.transform.Find("part1").localPosition);
		Play("wait 0.5");
		Assert.Equal(new Vector3(0.5f, 0, 0) + slide, motion.transform.Find("part1").localPosition);
		Assert.Equal(new Vector3(-1f, 0, 0), hierachy.transform.Find("part1").localPosition);
		motion.SetActive(false);
		hierachy.SetActive(false);
		Assert.Equal(new Vector3(-0.5f, 0, 0), motion.transform.Find("part0").localPosition);
		Assert.Equal(new Vector3(0.5f, 0, 0), hierachy.transform.Find("part1").localPosition);
	}

	[Fact]
	public void ATouchByTheWrongTagDoesNothing() {
		StartPlay();
		GameObject motion = Bring("Enemy_Motion");
		Bring("Enmy_04");
		string said = Play("touch Hero BtnMusic", "touch Enmy_04 1Grade", "touch Enmy_04 Enemy_Motion", "touch Hero Changer", "wait 0.5");
		// No output, no hit, no score and no slide shows that every pairing here was ignored.
		Assert.Equal("", said);
		Assert.Equal(1f, Get<tk2dSprite>("Hero").color.a);
		Assert.Equal("0", Text("CurrentGoal"));
		Assert.Equal(new Vector3(-0.5f, 0, 0), motion.transform.Find("part0").localPosition);
	}

	[Fact]
	public void TheBestScoreIsKeptOnlyWhenBeaten() {
		StartPlay();
		PlayerPrefs.SetInt(BEST_KEY, 1);
		CommUIController.SetCurrentGoal(1);
		Crash();
		Play("wait 1.4");
		Assert.Equal("1", Text("txtGoalsNum"));
		// A score equal to the saved 1 doesn't beat it, so the best label isn't updated and keeps
		// its launch value of 0.
		Assert.Equal("0", Text("TxtBestGoal"));
		Assert.Equal(1, PlayerPrefs.GetInt(BEST_KEY));
	}
}
