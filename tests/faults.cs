/*
 * Checks the edge rules of the game. Each test starts a level, drives it through held keys,
 * clicks, touches and frame steps on the level helper l, and asserts on the hero, the game manager
 * gM, the UI panels, saved PlayerPrefs and the captured log. Several tests call start again so
 * that one method covers two branches of the same rule.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class faults : play {

	[Fact]
	public void no_jump_in_the_air_or_on_a_ladder () {
		start();
		l.hold(1, KeyCode.Space);
		l.frames(10);
		// Ten frames after a jump the hero is still rising. A second Space must add no lift, so
		// the only check is that vertical velocity has dropped since then.
		float rising = l.hero.rigidbody2D.velocity.y;
		l.hold(1, KeyCode.Space);
		Assert.True(l.hero.rigidbody2D.velocity.y < rising);

		start();
		at(5);
		// Holding S at x 5 puts the hero on the ladder. A jump there must neither set the jump
		// state nor play anything on the second AudioSource.
		l.hold(5, KeyCode.S);
		l.hold(1, KeyCode.Space);
		Assert.False(l.charC.inJumpingState);
		Assert.Null(l.hero.GetComponents<AudioSource>()[1].lastPlayed);
	}

	[Fact]
	public void no_damage_while_invisible () {
		start();
		l.hero.GetComponent<giftScript>().makeInvisible = true;
		at(15);
		// The trishul must appear and then vanish, yet health stays at 5 because the hero is
		// invisible. The bullet at x 50 is checked the same way.
		Assert.True(until(() => count<newTrishulScript>() == 1, 150));
		Assert.True(until(() => count<newTrishulScript>() == 0, 120));
		at(50);
		Assert.True(until(() => count<bulletScript>() == 1, 150));
		Assert.True(until(() => count<bulletScript>() == 0, 50));
		Assert.Equal(5, l.charC.HeroHealth);
	}

	[Fact]
	public void trishul_is_stopped_by_walls_and_by_the_heros_death () {
		start();
		at(15);
		Assert.True(until(() => count<newTrishulScript>() == 1, 150));
		l.frames(10);
		// Killing the hero while the trishul is in flight must remove it by the next frame.
		l.charC.HeroHealth = 0;
		l.frames(1);
		Assert.Equal(0, count<newTrishulScript>());

		l.frames(1);
		// The wall is moved to (24, 10). The trishul must then disappear without hurting the hero,
		// so health stays at 5.
		l.wall.transform.position = new Vector3(24, 10, 0);
		at(15);
		Assert.True(until(() => count<newTrishulScript>() == 1, 150));
		Assert.True(until(() => count<newTrishulScript>() == 0, 60));
		Assert.Equal(5, l.charC.HeroHealth);
	}

	[Fact]
	public void no_pause_over_the_game_over_or_level_complete_screen () {
		start();
		l.gM.lives = 1;
		l.charC.HeroHealth = 0;
		l.frames(2);
		// Going to the background over the game-over panel (panels[1]) must not also open the
		// pause panel (panels[2]).
		l.background();
		Assert.True(l.panels[1].activeSelf && !l.panels[2].activeSelf);

		start();
		l.gM.LevelComplted();
		l.background();
		// Showing an interstitial after level complete must not open the pause panel over
		// panels[0] either.
		AdmobAdAgent.ShowInterstitialAd();
		Assert.True(l.panels[0].activeSelf && !l.panels[2].activeSelf);
	}

	[Fact]
	public void pause_by_background_and_by_a_touch_released_on_the_pause_button () {
		start();
		l.background();
		Assert.True(l.panels[2].activeSelf);
		Assert.Equal(0, Time.timeScale);

		start(RuntimePlatform.Android);
		// A touch that only begins on the pause button leaves timeScale at 1. Pausing happens on
		// the touch that l.touch completes.
		Input.touches = new Touch[] { new Touch { position = l.buttons["pause"], phase = TouchPhase.Began } };
		l.frames(1);
		Assert.Equal(1, Time.timeScale);
		l.touch(l.buttons["pause"]);
		Assert.Equal(0, Time.timeScale);
		Assert.True(l.panels[2].activeSelf);
	}

	[Fact]
	public void no_next_level_on_scenes_9_and_10 () {
		start(RuntimePlatform.WindowsEditor, 9);
		l.gM.LevelComplted();
		// Scenes 9 and 10 have no following level. On 9 nothing is unlocked and button set 1 shows
		// in place of set 0. On 10 Next Level asks for no load, so levelAsked stays -1 even though
		// level12 is saved.
		Assert.Equal(0, PlayerPrefs.GetInt("level11"));
		Assert.True(l.buttonSets[1].activeSelf && !l.buttonSets[0].activeSelf);

		start(RuntimePlatform.WindowsEditor, 10);
		PlayerPrefs.SetInt("level12", 1);
		l.gM.LevelComplted();
		l.click(l.buttons["Next Level"]);
		Assert.Equal(-1, Application.levelAsked);
	}

	[Fact]
	public void a_defeated_villian_stays_off_until_a_respawn_heals_it () {
		start();
		l.villianB.GetComponent<newVillianScript>().health = 0;
		l.frames(30);
		// With zero health, villian B is switched off and stays off across 30 frames.
		Assert.False(l.villianB.activeSelf);
		l.charC.HeroHealth = 0;
		l.frames(2);
		Assert.True(l.villianB.activeSelf);
		// The hero's death respawns the villian and heals it back to 3.
		Assert.Equal(3, l.villianB.GetComponent<newVillianScript>().health);
	}

	[Fact]
	public void checkpoint_ignored_during_a_fall_and_pits_count_the_heros_box_only () {
		start();
		l.cam.GetComponent<cameraFollowPlayer>().shouldMoveCamera = false;
		at(10);
		l.frames(2);
		// With the camera frozen, the hero is placed at the checkpoint's x 10 while falling.
		// Nothing may be logged and the saved position must stay at the start point (0, 1, 0).
		Assert.DoesNotContain("CheckPoints", log.ToString());
		near(new Vector3(0, 1, 0), l.gM.checkPointPoistion);

		start();
		// This second object is tagged hero, is a gravity-free trigger circle, and sits over the
		// pit. It must neither kill the hero nor start the pit animation, because only the hero's
		// own box counts.
		GameObject other = new GameObject("shield") { tag = "hero" };
		other.AddComponent<CircleCollider2D>().isTrigger = true;
		other.AddComponent<Rigidbody2D>().gravityScale = 0;
		other.transform.position = new Vector3(-22, -3, 0);
		l.frames(5);
		Assert.False(l.charC.isDying);
		Assert.False(child(l.pit.transform, 0).GetComponent<dyingByNicheGiring>().animStarted);
	}

	[Fact]
	public void touch_controls_walk_jump_throw_and_climb () {
		start(RuntimePlatform.Android);
		// Each on-screen control is pressed at its position from l.buttons.
		l.touch(l.buttons["right"], 12);
		Assert.True(hero.x > 1);
		l.touch(l.buttons["jump"]);
		Assert.True(l.charC.inJumpingState);
		l.frames(60);
		l.touch(l.buttons["hit"]);
		Assert.Equal(1, count<bulletScript>());
		at(5);
		l.touch(l.buttons["up"], 20);
		Assert.True(hero.y > 2);
	}

	[Fact]
	public void home_button_on_desktop_and_phone () {
		start();
		// Home asks for scene 0 and hides the hero.
		l.click(l.buttons["home"]);
		Assert.Equal(0, Application.levelAsked);
		Assert.False(l.hero.activeSelf);

		start(RuntimePlatform.Android);
		l.touch(l.buttons["home"], 2);
		Assert.Equal(0, Application.levelAsked);
	}

	[Fact]
	public void the_best_time_is_the_smallest () {
		start();
		PlayerPrefs.SetFloat("time1", 100);
		l.frames(149);
		l.gM.LevelComplted();
		// This run ends well under the saved 100 seconds, so its own time becomes the best and is
		// shown.
		Assert.Equal("Best Time: 0 min 3 sec", l.timeTxt.text);

		start();
		PlayerPrefs.SetFloat("time1", 2);
		l.frames(149);
		l.gM.LevelComplted();
		// A saved best of 2 seconds beats this run, so the saved value is left unchanged.
		Assert.Equal(2, PlayerPrefs.GetFloat("time1"));
	}

	[Fact]
	public void leaving_by_the_score_screen_keeps_the_music () {
		start();
		l.hold(1, KeyCode.P);
		l.click(l.buttons["Restart"]);
		Assert.True(l.music.activeSelf);
		// Restart from the pause screen leaves the music object active and still playing.
		Assert.True(l.music.audio.isPlaying);
		Assert.False(l.hero.activeSelf);
	}

	[Fact]
	public void level_complete_on_an_iphone_reports_to_game_center () {
		start(RuntimePlatform.IPhonePlayer);
		l.charC.Score = 10;
		l.frames(124);
		l.gM.LevelComplted();
		// On iPhone, level complete logs three things: a Game Center score on board lvl0BT, a
		// best-time report, and an all-coins report. The last appears because Score equals the
		// level's 10 coins.
		Assert.Contains("Game Center: score 2 on lvl0BT", log.ToString());
		Assert.Contains("Reported Best time for 0", log.ToString());
		Assert.Contains("all coins collected for lvl 0", log.ToString());
	}
}
