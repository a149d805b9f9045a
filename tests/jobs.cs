/*
 * Covers each feature of the game in turn, one test per feature: starting a level, walking,
 * jumping, climbing, throwing, villians and their missiles, health, death and respawn, pits,
 * checkpoints, the camera, the end and pause screens with their buttons, going home, extra lives,
 * music, gifts, culling, loading and ads. Each test builds a level with start or level.build and
 * advances it frame by frame with simulated keys, clicks and touches. It then reads back component
 * fields, animator flags, panel states, PlayerPrefs and the log, so a failing assertion points at
 * the feature that changed.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job the game offers, in the order of the jobs list.
/// </summary>
public class jobs : play {

	[Fact]
	public void level_start () {
		start();
		Assert.Equal(5, l.gM.lives);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("music0", l.music.audio.clip.name);
		Assert.True(l.music.audio.isPlaying);
		Assert.False(l.gM.jumpBtn.enabled);
		Assert.False(l.scoreScreen.activeSelf);
		// The hero starts at (0, 1) and the follow offset checked in camera_follow is (+2, -5),
		// which puts the camera at (2, -4) at depth -10.
		near(new Vector3(2, -4, -10), l.cam.transform.position);
		Assert.Equal(60, l.cam.GetComponent<Camera>().fieldOfView);

		// An Android build of scene 5 on a 400 dpi screen shows what differs from the desktop
		// start: field of view 70, an enabled jump button and a "Playing 2" analytics line.
		l = level.build(RuntimePlatform.Android, 5);
		Screen.dpi = 400;
		l.frames(1);
		Assert.Equal(70, l.cam.GetComponent<Camera>().fieldOfView);
		Assert.True(l.gM.jumpBtn.enabled);
		Assert.Contains("Analytics: Playing 2", log.ToString());
		Assert.True(musicScript.recviedAd);
	}

	[Fact]
	public void walk () {
		start();
		Input.held.Add(KeyCode.D);
		l.frames(15);
		// After 15 frames holding D, speedInc has reached 10 and the walk animation is on.
		Assert.Equal(10, l.charC.speedInc);
		Assert.True(l.hero.GetComponent<Animator>().GetBool("walk"));
		Assert.True(hero.x > 3);
		Input.held.Clear();
		l.hold(12, KeyCode.LeftArrow);
		// Walking left flips both the hero and its health bar frame to a negative x scale.
		Assert.True(l.hero.transform.localScale.x < 0 && l.charC.healthBarFrame.localScale.x < 0);
		Input.held.Clear();
		l.frames(2);
		// Two frames after release, speed and the walk flag are back to rest.
		Assert.Equal(0, l.charC.speedInc);
		Assert.False(l.hero.GetComponent<Animator>().GetBool("walk"));
	}

	[Fact]
	public void jump () {
		start();
		at(-8);
		Input.held.Add(KeyCode.D);
		l.frames(10);
		l.hold(1, KeyCode.Space);
		Assert.True(l.hero.GetComponent<Animator>().GetBool("jumpAnim"));
		Assert.Equal("happy5", l.hero.GetComponents<AudioSource>()[1].lastPlayed.name);
		// Jumping while walking sets speedMultiplyer to 1.7.
		Assert.Equal(1.7f, l.charC.speedMultiplyer);
		Input.held.Clear();
		Assert.True(until(() => hero.y > 3, 30));
		Assert.True(until(() => !l.charC.inJumpingState, 60));
		// Once the hero has landed with no key held, x must not change over five frames, so the
		// jump's extra speed does not carry over after landing.
		float landed = hero.x;
		l.frames(5);
		Assert.Equal(landed, hero.x);
		Assert.False(l.hero.GetComponent<Animator>().GetBool("jumpAnim"));
	}

	[Fact]
	public void climb_a_ladder () {
		start();
		at(5);
		l.hold(20, KeyCode.W);
		float top = hero.y;
		Assert.True(top > 3);
		// Gravity is off while climbing, so the hero holds its height after W is released.
		Assert.Equal(0, l.hero.rigidbody2D.gravityScale);
		l.frames(10);
		Assert.Equal(top, hero.y);
		l.hold(8, KeyCode.S);
		Assert.True(hero.y < top - 1);
		l.hold(10, KeyCode.D);
		// Walking off the ladder with D restores gravityScale 3.
		Assert.Equal(3, l.hero.rigidbody2D.gravityScale);
	}

	[Fact]
	public void throw_a_snowball () {
		start();
		at(19);
		// A click at screen point (640, 200) from x 19 throws a ball that spawns past x 19.5. It
		// then hits villian A, whose health drops from 3 to 2, and is gone within 5 more frames.
		l.click(new Vector2(640, 200));
		Assert.Equal(1, count<bulletScript>());
		Assert.True(Object.FindObjectsOfType<bulletScript>()[0].transform.position.x > 19.5f);
		Assert.Equal("happy6", l.hero.GetComponents<AudioSource>()[1].lastPlayed.name);
		Assert.True(until(() => l.villianA.GetComponent<newVillianScript>().health == 2, 30));
		Assert.True(until(() => count<bulletScript>() == 0, 5));

		at(-8);
		l.hold(1, KeyCode.A);
		l.click(new Vector2(640, 200));
		// Facing left after A, the ball spawns on the other side, past x -8.5.
		Assert.True(Object.FindObjectsOfType<bulletScript>()[0].transform.position.x < -8.5f);
		Assert.True(until(() => count<bulletScript>() == 0, 10));
	}

	[Fact]
	public void villians_throw_and_fall () {
		start();
		at(15);
		// Near x 15 a villian throws a trishul, and near x 50 a villian shoots a bullet.
		Assert.True(until(() => count<newTrishulScript>() == 1, 150));
		at(50);
		Assert.True(until(() => count<bulletScript>() == 1, 150));
		l.villianB.GetComponent<newVillianScript>().health = 0;
		l.frames(1);
		// Zero health switches villian B off by the next frame.
		Assert.False(l.villianB.activeSelf);
	}

	[Fact]
	public void enemy_bullet () {
		start();
		at(50);
		Assert.True(until(() => l.charC.HeroHealth == 4, 200));
		// The hit takes health from 5 to 4 and plays scared7 or scared8 on the hero's AudioSource.
		Assert.Matches("scared[78]", l.hero.audio.lastPlayed.name);

		l.frames(50);
		Assert.True(until(() => count<bulletScript>() == 1, 150));
		// After the hero moves to x -5, the bullet still exists 90 frames later and is gone 15
		// frames after that, which bounds its lifetime.
		at(-5);
		l.frames(90);
		Assert.Equal(1, count<bulletScript>());
		l.frames(15);
		Assert.Equal(0, count<bulletScript>());
	}

	[Fact]
	public void trishul () {
		start();
		at(15);
		Assert.True(until(() => count<newTrishulScript>() == 1, 150));
		newTrishulScript trishul = Object.FindObjectsOfType<newTrishulScript>()[0];
		Assert.True(trishul.isOpposite);
		l.frames(30);
		Assert.True(trishul.transform.position.y > 10);
		Assert.NotEqual(0, trishul.transform.eulerAngles.z);
		// The trishul flies upward past y 10 and spins. It hits once for exactly one point, and
		// two frames later it is destroyed, so the Unity object compares false.
		Assert.True(until(() => l.charC.HeroHealth < 5, 80));
		Assert.Equal(4, l.charC.HeroHealth);
		l.frames(2);
		Assert.False(trishul);
	}

	[Fact]
	public void health_bar () {
		start();
		l.charC.HeroHealth = 3;
		l.frames(1);
		// Three of five health points scale the green bar to 3 / 5 = 0.6.
		Assert.Equal(0.6f, l.charC.greenHealthBar.localScale.x, 3);
	}

	[Fact]
	public void death_and_respawn () {
		start();
		// Within two frames of death the hero is back at the checkpoint (10, 1, 0) with health 5.
		// Lives go from 5 to 4 and the first life icon hides. Villian A heals to 3, invisibility
		// ends, the hidden things show again and scared6 plays.
		l.gM.checkPointPoistion = new Vector3(10, 1, 0);
		at(30);
		l.villianA.GetComponent<newVillianScript>().health = 1;
		l.hero.GetComponent<giftScript>().makeInvisible = true;
		l.gM.HideEverything();
		l.charC.HeroHealth = 0;
		l.frames(2);
		near(new Vector3(10, 1, 0), hero);
		Assert.Equal(5, l.charC.HeroHealth);
		Assert.Equal(4, l.gM.lives);
		Assert.False(l.gM.livesGameObject[0].activeSelf);
		Assert.Equal(3, l.villianA.GetComponent<newVillianScript>().health);
		Assert.False(l.hero.GetComponent<giftScript>().makeInvisible);
		Assert.True(l.gM.thingsToHide[0].activeSelf);
		Assert.Equal("scared6", l.hero.audio.lastPlayed.name);
	}

	[Fact]
	public void pit_fall () {
		start();
		at(-22);
		// Walking into the pit at x -22 starts the dying animation. For 30 frames the camera stays
		// put, things are hidden and lives are unchanged. By 45 frames a life is lost, the hero is
		// back at (0, 1, 0) and the pit animation is reset.
		Assert.True(until(() => l.charC.isDying, 30));
		Vector3 camera = l.cam.transform.position;
		Assert.True(l.hero.GetComponent<Animator>().GetBool("dying"));
		l.frames(30);
		Assert.False(l.gM.thingsToHide[0].activeSelf);
		Assert.True(l.villianB.activeSelf);
		Assert.Equal(camera, l.cam.transform.position);
		Assert.Equal(5, l.gM.lives);
		l.frames(15);
		Assert.Equal(4, l.gM.lives);
		near(new Vector3(0, 1, 0), hero);
		Assert.True(l.gM.thingsToHide[0].activeSelf);
		Assert.False(child(l.pit.transform, 0).GetComponent<dyingByNicheGiring>().animStarted);
	}

	[Fact]
	public void destroyer_zone () {
		start();
		at(149);
		l.frames(2);
		// Placing the hero at x 149 costs a life within two frames and respawns it at the start.
		Assert.Equal(4, l.gM.lives);
		near(new Vector3(0, 1, 0), hero);
	}

	[Fact]
	public void checkpoint () {
		start();
		at(8);
		l.hold(10, KeyCode.D);
		// Crossing the checkpoint from x 8 logs the first crossing, plays its sound, sets particle
		// emission to 3 and stores (10, 1, 0) as the respawn point.
		Assert.Contains("Analytics: CheckPoints [Level0, Crossed_CheckPoint_1]", log.ToString());
		Assert.True(l.checkPoint.audio.isPlaying);
		Assert.Equal(3, l.checkPoint.GetComponent<checkPointScript>().myParticleEmitter.GetComponent<ParticleSystem>().emissionRate);
		near(new Vector3(10, 1, 0), l.gM.checkPointPoistion);
		at(8);
		l.hold(10, KeyCode.D);
		// Crossing the same checkpoint again must not log a second crossing.
		Assert.DoesNotContain("Crossed_CheckPoint_2", log.ToString());
	}

	[Fact]
	public void camera_follow () {
		start();
		l.hold(20, KeyCode.D);
		// After 20 frames of walking, the camera trails the hero by +2 in x and -5 in y, to three
		// decimals.
		Assert.Equal(hero.x + 2, l.cam.transform.position.x, 3);
		Assert.Equal(hero.y - 5, l.cam.transform.position.y, 3);
	}

	[Fact]
	public void game_over () {
		start();
		l.gM.lives = 1;
		l.charC.HeroHealth = 0;
		l.frames(2);
		// Losing the last life freezes time, shows an ad, switches to music2 and shows only the
		// game-over panel with the coin count. The hero is hidden.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Ad: interstitial shown", log.ToString());
		Assert.Equal("music2", l.music.audio.clip.name);
		Assert.True(l.panels[1].activeSelf && !l.panels[0].activeSelf && !l.panels[2].activeSelf);
		Assert.Equal("Coins: 0/10", l.coinsTxt.text);
		Assert.False(l.hero.activeSelf);
	}

	[Fact]
	public void pause () {
		start();
		l.hold(1, KeyCode.P);
		Assert.Equal(0, Time.timeScale);
		Assert.True(l.panels[2].activeSelf);
		l.frames(1);
		// One frame after pausing, the on-screen buttons and the home texture are hidden.
		Assert.False(l.gM.myAllBtns.activeSelf);
		Assert.False(l.gM.homeTexture.gameObject.activeInHierarchy);
	}

	[Fact]
	public void score_screen () {
		start();
		PlayerPrefs.SetInt("level3", 1);
		PlayerPrefs.SetFloat("time1", 125);
		l.charC.Score = 4;
		l.hold(1, KeyCode.P);
		// With level3 unlocked, button set 2 shows instead of set 3.
		Assert.True(l.buttonSets[2].activeSelf && !l.buttonSets[3].activeSelf);
		Assert.Equal("Coins: 4/10", l.coinsTxt.text);
		// A saved best of 125 seconds prints as 125 / 60 = 2 min and 125 - 120 = 5 sec.
		Assert.Equal("Best Time: 2 min 5 sec", l.timeTxt.text);
	}

	[Fact]
	public void score_screen_buttons () {
		start();
		l.hold(1, KeyCode.P);
		l.click(l.buttons["Resume"]);
		Assert.False(l.scoreScreen.activeSelf);
		l.frames(1);
		// Resume hides the screen at once, but timeScale returns to 1 only after a frame.
		Assert.Equal(1, Time.timeScale);
		l.hold(1, KeyCode.P);
		l.click(l.buttons["Restart"]);
		Assert.Equal(1, Application.levelAsked);

		start();
		l.hold(1, KeyCode.P);
		l.click(l.buttons["Home"]);
		Assert.Equal(0, Application.levelAsked);

		start(RuntimePlatform.WindowsEditor, 3);
		l.gM.LevelComplted();
		l.click(l.buttons["Next Level"]);
		// Next Level from scene 3 asks for scene 5 and shows the loading screen.
		Assert.Equal(5, Application.levelAsked);
		Assert.True(l.loadingShows.activeSelf);
	}

	[Fact]
	public void home_from_play () {
		start();
		Input.held.Add(KeyCode.Escape);
		l.frames(1);
		// Escape during play goes home: scene 0 is asked, the hero is hidden, and the camera,
		// music and loading screen stay active.
		Assert.Equal(0, Application.levelAsked);
		Assert.False(l.hero.activeSelf);
		Assert.True(l.cam.activeSelf && l.music.activeSelf && l.loadingScreen.activeSelf);
		Assert.True(l.loadingShows.activeSelf);
		Assert.False(l.gM.myAllBtns.activeSelf);
	}

	[Fact]
	public void level_complete () {
		start();
		l.frames(49);
		l.gM.LevelComplted();
		Assert.Contains("Ad: interstitial shown", log.ToString());
		Assert.True(l.panels[0].activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("level3"));
		// After 49 frames the saved time is about one second, compared to one decimal place, and
		// level3 is unlocked.
		Assert.Equal(1, PlayerPrefs.GetFloat("time1"), 1);
		Assert.True(l.buttonSets[0].activeSelf);
	}

	[Fact]
	public void extra_life () {
		start();
		l.charC.HeroHealth = 0;
		l.frames(2);
		// After a death drops lives to 4, addLives restores 5 and shows the first icon again. A
		// second call stays capped at 5.
		l.gM.addLives();
		Assert.Equal(5, l.gM.lives);
		Assert.True(l.gM.livesGameObject[0].activeSelf);
		l.gM.addLives();
		Assert.Equal(5, l.gM.lives);
	}

	[Fact]
	public void music_and_sound () {
		start();
		l.hero.GetComponent<giftScript>().makeInvisible = true;
		l.gM.BossMusic();
		// Boss music ends invisibility, and normalMusic switches back to music0.
		Assert.Equal("music1", l.music.audio.clip.name);
		Assert.False(l.hero.GetComponent<giftScript>().makeInvisible);
		l.gM.normalMusic();
		Assert.Equal("music0", l.music.audio.clip.name);

		l.click(l.buttons["sound"]);
		// The sound button stops the music and silences the jump sound. Pressing it again resumes
		// the music after one frame and sets canPlayMusic.
		Assert.False(l.music.audio.isPlaying);
		AudioSource shots = l.hero.GetComponents<AudioSource>()[1];
		shots.lastPlayed = null;
		l.hold(1, KeyCode.Space);
		Assert.True(l.charC.inJumpingState);
		Assert.Null(shots.lastPlayed);
		l.click(l.buttons["sound"]);
		l.frames(1);
		Assert.True(l.music.audio.isPlaying);
		Assert.True(l.gM.canPlayMusic);
	}

	[Fact]
	public void gift () {
		start();
		l.hero.GetComponent<giftScript>().giftTaken = true;
		l.frames(60);
		SpriteRenderer sprite = l.hero.GetComponent<giftScript>().objectsToMakeOnOff[0].GetComponent<SpriteRenderer>();
		// Sixty frames after the gift is taken, the sprite has faded below full alpha.
		Assert.True(sprite.color.a < 1);
		at(50);
		// At x 50 the hero takes no damage for 300 frames. After 1200 more frames invisibility has
		// ended and alpha is back to 1.
		Assert.False(until(() => l.charC.HeroHealth < 5, 300));
		l.frames(1200);
		Assert.False(l.hero.GetComponent<giftScript>().makeInvisible);
		Assert.Equal(1, sprite.color.a);
	}

	[Fact]
	public void culling () {
		start();
		l.frames(30);
		// Near the start, the first culling group has its first child on and its second off.
		GameObject[] group = { child(l.gM.thingsToActiveDeactive[0].transform, 0), child(l.gM.thingsToActiveDeactive[0].transform, 1) };
		Assert.True(group[0].activeSelf);
		Assert.False(group[1].activeSelf);
		at(-30);
		l.frames(30);
		// At x -30, villian B and the first timing platform are off while villian A stays on. At x
		// 40 all of these are on again.
		Assert.False(l.villianB.activeSelf);
		Assert.True(l.villianA.activeSelf);
		Assert.False(child(l.gM.timingPlatforms, 0).activeSelf);
		at(40);
		l.frames(30);
		Assert.True(l.villianB.activeSelf && group[1].activeSelf && child(l.gM.timingPlatforms, 1).activeSelf);
	}

	[Fact]
	public void loading_screen () {
		l = level.build(RuntimePlatform.WindowsEditor, 1);
		Assert.True(l.loadingShows.activeSelf);
		l.frames(1);
		// The loading screen shown at build hides after the first frame. After Restart it stays
		// shown while the next scene is asked for.
		Assert.False(l.loadingShows.activeSelf);
		l.hold(1, KeyCode.P);
		l.click(l.buttons["Restart"]);
		Assert.True(l.loadingShows.activeSelf);
		l.frames(1);
		Assert.True(l.loadingShows.activeSelf);
	}

	[Fact]
	public void ads () {
		start();
		Assert.True(musicScript.recviedAd);
		l.click(l.buttons["pause"]);
		// Pressing pause also shows an interstitial, then opens the pause panel with time stopped.
		Assert.Contains("Ad: interstitial shown", log.ToString());
		Assert.True(l.panels[2].activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void coins () {
		start();
		l.charC.Score = 10;
		l.gM.LevelComplted();
		// Collecting all 10 coins shows 10/10 and logs the all-coins analytics event.
		Assert.Equal("Coins: 10/10", l.coinsTxt.text);
		Assert.Contains("Analytics: All Coins Collected In 0", log.ToString());
	}
}
