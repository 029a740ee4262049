/*
 * Plays each feature of the game from a fresh first launch through the host's text actions, then
 * checks the visible result: sprite names and colours, positions, texts, saved PlayerPrefs and
 * what the game prints. Time only moves through "wait", so each check is placed at a chosen moment
 * of an animation, and most tests first call StartPlay so that the obstacles exist. Distances are
 * measured with Fall, and Crash ends a game.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game.</summary>
public class JobTests : GameTest {

	[Fact]
	public void Job01_LaunchShowsTheTitleAndItsAnimations() {
		Assert.Contains("EasySDK.CallInitAds(1)", launch);
		// The launch must already have set the frame rate, and HasKey shows it stored the best
		// score as 0, not just that reading an absent key gives 0.
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(0, PlayerPrefs.GetInt(BEST_KEY));
		Assert.True(PlayerPrefs.HasKey(BEST_KEY));
		Assert.Equal("0", Text("TxtBestGoal"));
		Assert.Equal("0", Text("CurrentGoal"));
		Vector3 guideAt = T("Guide").localPosition, tipsAt = T("Tips").position;
		Play("wait 2");
		// Two seconds in, the start button has grown to 1.2 while the colour buttons have shrunk
		// to 0.8; by 4 s all three are back at 1.
		Assert.Equal(1.2f, T("BtnStartGame").localScale.x, 3);
		Assert.Equal(0.8f, T("BtnLeftChange").localScale.x, 3);
		Transform[] colourButtons = { T("BtnLeftChange"), T("BtnRightChange") };
		// Switching the colour buttons off and on in the middle of their animation must not leave
		// them stuck: the check at 4 s still wants scale 1.
		foreach (Transform button in colourButtons) {
			button.gameObject.SetActive(false);
			button.gameObject.SetActive(true);
		}
		Assert.Equal(0.22f, T("Grid").position.y, 2);
		Assert.NotEqual(guideAt, T("Guide").localPosition);
		Assert.NotEqual(tipsAt, T("Tips").position);
		Play("wait 1.5");
		Assert.NotEqual(0f, T("Trail").localRotation.eulerAngles.z);
		Assert.Equal(5.67f, T("Grid").position.y, 2);
		Play("wait 0.5");
		Assert.Equal(1f, T("BtnStartGame").localScale.x, 3);
		Assert.All(colourButtons, b => Assert.Equal(1f, b.localScale.x, 3));
	}

	[Fact]
	public void Job02_StartFadesTheTitleSlidesGoAndBeginsPlay() {
		Transform title = T("Title"), go = T("Go"), guide = T("Guide"), button = T("BtnStartGame");
		BGController bg = Get<BGController>("BG");
		Play("wait 0.2", "click BtnStartGame", "wait 0.5");
		// Half a second after the tap, every title sprite has faded to alpha 0.1.
		Assert.All(title.GetComponentsInChildren<tk2dSprite>(), s => Assert.Equal(0.1f, s.color.a, 3));
		Vector3 guideAt = guide.localPosition;
		Play("wait 0.5");
		Assert.Equal(guideAt, guide.localPosition);
		Assert.Equal(5.3f, go.position.x, 3);
		Play("wait 0.95");
		// Go slides from x 5.3 at 1.0 s to -5.3 at 1.95 s, and the obstacles' controller must not
		// exist yet.
		Assert.Equal(-5.3f, go.position.x, 3);
		Assert.Null(GameObject.Find("EnmyController"));
		Play("wait 0.05");
		// At 2.0 s the title has moved to x -8 and is switched off, the background has changed
		// away from type 2 and the obstacles' controller now exists.
		Assert.Equal(-8f, title.position.x, 3);
		Assert.False(title.gameObject.activeSelf);
		Assert.NotEqual(2, bg.currentBgType);
		Assert.NotNull(GameObject.Find("EnmyController"));
		float breath = button.localScale.x;
		Play("wait 0.5");
		// The start button's breathing has stopped, so its scale holds for the next half second.
		Assert.Equal(breath, button.localScale.x);
	}

	[Fact]
	public void Job03_DragMovesTheHeroOnlyOnceStartedWithinItsBounds() {
		Transform hero = T("Hero");
		// Before play starts, a drag leaves the hero where it is.
		Play("drag 100 50");
		Assert.Equal(new Vector3(0, -1, 0), hero.position);
		StartPlay();
		Play("drag 100 50");
		// Each 100 of drag moves the hero 1 unit: (0, -1) plus (100, 50) / 100 gives (1, -0.5).
		Assert.Equal(new Vector3(1, -0.5f, 0), hero.position);
		Play("drag 1000 -1000");
		// The drag would reach (11, -10.5), so the hero stops at its bounds, (2.2, -3.8).
		Assert.Equal(new Vector3(2.2f, -3.8f, 0), hero.position);
		// Drags one after another: whichever frames their presses and releases fall in, each counts.
		for (int i = 0; i < 6; i++) Play("drag -10 10");
		// Each drag moves (-0.1, 0.1), so six of them give 2.2 - 0.6 = 1.6 and -3.8 + 0.6 = -3.2.
		Assert.Equal(new Vector3(1.6f, -3.2f, 0), hero.position);
	}

	[Fact]
	public void Job04_ColourButtonsStepTheHeroColourBothWays() {
		tk2dSprite hero = Get<tk2dSprite>("Hero");
		ParticleSystem trail = Get<ParticleSystem>("HeroTrail");
		// Four colours step round in a ring: right goes from the starting yellow to red and wraps
		// back to red, and left wraps from red to yellow. The trail's material follows the sprite
		// each time.
		foreach (string colour in new[] { "red", "blue", "purple", "yellow", "red" }) {
			Play("click BtnRightChange");
			Assert.Equal("hero_" + colour, hero.spriteName);
			Assert.Equal("trail_" + colour, trail.renderer.material.name);
		}
		foreach (string colour in new[] { "yellow", "purple", "blue", "red", "yellow" }) {
			Play("click BtnLeftChange");
			Assert.Equal("hero_" + colour, hero.spriteName);
			Assert.Equal("trail_" + colour, trail.renderer.material.name);
		}
	}

	[Fact]
	public void Job05_ShakingThePhoneChangesTheBackgroundOrTheColour() {
		BGController bg = Get<BGController>("BG");
		// A sharp change in the y reading picks another background type; after the first step the
		// type is 2, after the second it is not.
		Play("wait 0.1", "tilt 0 1.4", "wait 0.1");
		Assert.Equal(2, bg.currentBgType);
		Play("tilt 0 -0.2", "wait 0.1");
		Assert.NotEqual(2, bg.currentBgType);
		Assert.Equal(bg.leftSprites[bg.currentBgType], Get<SpriteRenderer>("left").sprite);
		Assert.Equal(bg.rightSprites[bg.currentBgType], Get<SpriteRenderer>("right").sprite);
		Assert.Equal(bg.bgTextures[bg.currentBgType], Get<tk2dSpriteFromTexture>("BG").texture);
		// Changes on the y axis leave the hero at its starting yellow, and a jump on x then steps
		// it to red, as the right button does.
		Assert.Equal("hero_yellow", Get<tk2dSprite>("Hero").spriteName);
		Play("tilt 1.4 -0.2", "wait 0.1");
		Assert.Equal("hero_red", Get<tk2dSprite>("Hero").spriteName);
	}

	[Fact]
	public void Job06_ObstaclesComeDownFromThePoolAndGoBack() {
		StartPlay();
		GameObject first = Pool().Single(g => g.activeSelf);
		// Obstacles fall 3 units per second.
		Assert.Equal(3f, Fall(1), 2);
		Play("wait 2.8");
		Assert.True(first.activeSelf);
		Play("wait 0.2");
		// Back in the pool, or already sent again from the top.
		Assert.True(!first.activeSelf || first.transform.position.y > 5);
	}

	[Fact]
	public void Job07_TheLastObstacleAtTheChangerSpeedsTheNextWaveUp() {
		StartPlay();
		Play("wait 14");
		Assert.NotNull(GameObject.Find("LastEnmy"));
		string said = Play("touch LastEnmy Changer", "wait 0.5");
		Assert.Contains("一次结束！！", said);
		Assert.Null(GameObject.FindGameObjectWithTag("LastEnmy"));
		// The speed-up banner is on screen and the next wave falls 10 to 20 percent faster than 3
		// per second; after Play Again the speed is back to 3.
		Assert.InRange(T("SpeedUp").position.x, -5.29f, 5.29f);
		Assert.InRange(Fall(1), 3.3f - 0.01f, 3.6f + 0.01f);
		Crash();
		Play("wait 1.4", "click BtnPlayAgain", "wait 0.1");
		Assert.Equal(3f, Fall(1), 2);
	}

	[Fact]
	public void Job08_PassingAGateScoresItsPointsOnce() {
		StartPlay();
		GameObject enmy = Bring("Enmy_04");
		Bring("Enmy_lunzi");
		// One gate passed twice scores 1 once, and 2Grade adds 2, giving 3. Switching the obstacle
		// off and on, as the pool does when it sends it again, makes its gate count again.
		Play("touch Hero 1Grade", "touch Hero 1Grade", "touch Hero 2Grade");
		Assert.Equal("3", Text("CurrentGoal"));
		enmy.SetActive(false);
		enmy.SetActive(true);
		Play("touch Hero 1Grade");
		Assert.Equal("4", Text("CurrentGoal"));
	}

	[Fact]
	public void Job09_CrashingEndsTheGameAndSavesABetterScore() {
		StartPlay();
		Bring("Enmy_04");
		Play("touch Hero 1Grade");
		string said = Play("touch Hero part0", "wait 0.3");
		Assert.Contains("Game Over!!!!!!!!!!", said);
		Assert.Equal(0f, Get<tk2dSprite>("Hero").color.a, 3);
		Assert.False(Get<MeshCollider>("Hero").enabled);
		Assert.False(Get<ParticleSystem>("HeroTrail").enableEmission);
		Assert.True(Get<Rigidbody>("Hero").isKinematic);
		Assert.NotNull(GameObject.Find("Explosion"));
		// After a crash the obstacles almost stop, falling only 0.01 units per second.
		Assert.Equal(0.009f, Fall(0.9f), 3);
		// The game view is still there 1.2 s after the crash and gone by 1.3 s, when the final and
		// best scores show 1 and the best is saved.
		Assert.NotNull(GameObject.Find("MainView"));
		Play("wait 0.1");
		Assert.Null(GameObject.Find("MainView"));
		Assert.Equal("1", Text("txtGoalsNum"));
		Assert.Equal("1", Text("TxtBestGoal"));
		Assert.Equal(1, PlayerPrefs.GetInt(BEST_KEY));
	}

	[Fact]
	public void Job10_PlayAgainResetsTheScoreTheHeroAndTheObstacles() {
		StartPlay();
		Bring("Enmy_04");
		// The drag moves the hero away from its start, so the check that it is back at (0, -1)
		// means something.
		Play("touch Hero 1Grade", "drag 100 0", "touch Hero part0", "wait 1.4", "click BtnPlayAgain");
		Assert.Equal("0", Text("CurrentGoal"));
		Assert.Null(GameObject.Find("Ending"));
		Assert.NotNull(GameObject.Find("MainView"));
		Assert.Equal(new Vector3(0, -1, 0), T("Hero").position);
		Assert.Equal(1f, Get<tk2dSprite>("Hero").color.a);
		Assert.True(Get<MeshCollider>("Hero").enabled);
		Assert.True(Get<ParticleSystem>("HeroTrail").enableEmission);
		Assert.False(Get<Rigidbody>("Hero").isKinematic);
		Assert.Null(GameObject.Find("Explosion"));
		Play("wait 0.1");
		// One tenth of a second after Play Again, just one new obstacle has been sent, at the base
		// speed.
		Assert.Single(Pool(), g => g.activeSelf);
		Assert.Equal(3f, Fall(1), 2);
	}

	[Fact]
	public void Job11_ShareSendsTheSavedBestScore() {
		StartPlay();
		// A score of 7 beats the empty best, so the crash saves 7, and Share reads it back.
		CommUIController.SetCurrentGoal(7);
		Crash();
		string said = Play("wait 1.4", "click BtnShare");
		Assert.Contains("EasySDK.CallShare: 小伙伴们，我在急速前进中，达到了最高分7，求超越！！！", said);
	}

	[Fact]
	public void Job12_TheMusicButtonPausesAndPlays() {
		AudioSource music = Get<AudioSource>("GameController");
		Play("wait 0.1", "click BtnMusic");
		Assert.False(music.isPlaying);
		Play("click BtnMusic");
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void Job13_EscapeOrHomeQuitsAndTheHostStops() {
		foreach (string key in new[] { "Escape", "Home" }) {
			TextReader keyboard = Console.In;
			// Host.Main reads its actions from the console; the "show" after the quit key must
			// never run, which proves the host stopped.
			Console.SetIn(new StringReader("wait 0.1\nkey " + key + "\nshow\n"));
			string said = Said(Host.Main);
			Console.SetIn(keyboard);
			Assert.Contains("Application.Quit: the host stops", said);
			Assert.DoesNotContain("Main Camera", said);
		}
	}

	[Fact]
	public void Job14_TheMenuRunsEachContextMenuItem() {
		// Each "menu" action runs the named context-menu item on the named object, and the checks
		// that follow show its effect.
		Play("menu Guide stop");
		Vector3 guideAt = T("Guide").localPosition;
		Play("wait 0.5");
		Assert.Equal(guideAt, T("Guide").localPosition);
		Play("menu Guide Continue", "wait 0.1");
		Assert.NotEqual(guideAt, T("Guide").localPosition);
		float breath = T("BtnStartGame").localScale.x;
		Play("menu BtnStartGame Continue Breath", "wait 0.5");
		Assert.True(T("BtnStartGame").localScale.x > breath);
		Play("menu Title FadeTo", "wait 0.5");
		Assert.Equal(0.1f, Get<tk2dSprite>("TitleSprite0").color.a, 3);
		Play("menu Go StartAni");
		Assert.Equal(5.3f, T("Go").position.x);
		foreach (string colour in new[] { "Blue", "Purple", "Red" }) {
			Play("menu BG ChangeTo" + colour);
			Assert.Equal("bg_top_" + colour.ToLower(), Get<tk2dSpriteFromTexture>("BG").texture.name);
		}
		StartPlay();
		Crash();
		Play("wait 0.3", "menu Hero Recovery Hero");
		Assert.Equal(1f, Get<tk2dSprite>("Hero").color.a);
		Bring("Enmy_lunzi");
		Play("menu Enmy_lunzi ChangeColorCommit");
		// ChangeColorCommit paints every ring the fixed colour 197, 150, 90.
		Assert.All(Get<Enmy_lunzi>("Enmy_lunzi").GetComponentsInChildren<tk2dSprite>(), s => Assert.Equal(new Color(197 / 255f, 150 / 255f, 90 / 255f, 1), s.color));
		Bring("Enemy_Motion");
		Bring("Enmy_HierachyOneByOne");
		// The printout lists part1 at its resting local position, (0.5, 0, 0).
		Assert.Contains("---1---(0.50, 0.00, 0.00)", Play("menu Enemy_Motion print allLocalPositon"));
		Assert.Contains("---1---(0.50, 0.00, 0.00)", Play("menu Enmy_HierachyOneByOne print allLocalPositon"));
	}
}
