/*
 * Builds a playable level without a scene file and drives it from the host. build resets the
 * engine and sets the platform, scene number, sound and ad statics and the physics layer names.
 * make then creates every object, fills the scripts' fields and records button screen points in
 * buttons as it goes. frames, hold, click, touch and background set Input or send pause messages
 * and step Engine.Frame. status reads the hero, music, camera, villains, score screen and loading
 * screen back into one line, and every member works on the objects make stored in the fields.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds one level in code, wired as the engine's scene would be (art and sound are blank
/// placeholders), and plays it frame by frame from held keys, clicks and touches.
/// </summary>
public class level {

	public GameObject cam, hero, villianA, villianB, scoreScreen, loadingScreen, music, checkPoint, pit, destroyer, wall;
	public gameManager gM;
	public charachterController charC;
	public finalScore score;
	public GameObject[] panels, buttonSets;
	public GameObject loadingShows;
	public TextMesh coinsTxt, timeTxt;
	// Screen points of the on-screen and score-screen buttons.
	public Dictionary<string, Vector2> buttons = new Dictionary<string, Vector2>();

	/// <summary>
	/// Engine.Reset clears the scene, time, input, saved settings and the asked level, but not
	/// musicScript's statics, so sound and the ad flags are set back here before make adds any
	/// behaviour.
	/// </summary>
	public static level build (RuntimePlatform platform, int scene) {
		Engine.Reset();
		Application.platform = platform;
		Application.loadedLevel = scene;
		musicScript.soundOn = true;
		musicScript.loadingAd = musicScript.recviedAd = false;
		// These are the layer numbers make passes to thing: ground 8, ledge 9, hero 10, villains
		// 11.
		LayerMask.names[8] = "Platforms";
		LayerMask.names[9] = "ghasarGundi";
		LayerMask.names[10] = "hero";
		LayerMask.names[11] = "villian";
		level l = new level();
		l.make();
		return l;
	}

	/// <summary>
	/// Tag and layer are set before parenting, and the position is local: groundChk at (0, -1.2)
	/// under the hero at (0, 1) ends at world y -0.2. A null or destroyed parent tests false and
	/// leaves the object at the root.
	/// </summary>
	static GameObject thing (string name, float x, float y, GameObject parent = null, string tag = "Untagged", int layer = 0) {
		GameObject go = new GameObject(name) { tag = tag, layer = layer };
		go.transform.parent = parent ? parent.transform : null;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Returns the same object so it can wrap thing; the pit parts, ladder, checkpoint, wall,
	/// destroyer and trishul are triggers, while the hero, villains, ground, ledge and score-screen
	/// buttons are solid.
	/// </summary>
	static GameObject box (GameObject go, float w, float h, bool trigger = false) {
		BoxCollider2D c = go.AddComponent<BoxCollider2D>();
		c.size = new Vector2(w, h);
		c.isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// Names run from name0 up, so clips("scared", 9) gives scared0 to scared8; status prints these
	/// names for the last sound each hero source played.
	/// </summary>
	static AudioClip[] clips (string name, int count) {
		AudioClip[] all = new AudioClip[count];
		for (int i = 0; i < count; i++) all[i] = new AudioClip { name = name + i };
		return all;
	}

	// Serialized private fields are filled as the engine does when it loads the scene.
	static void serialize (object o, string field, object value) {
		// GetField looks only at non-public instance fields, so the name must match a private
		// field of the object's class exactly, spelling included; if none does it returns null and
		// SetValue throws.
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
	}

	GUITexture button (string name, float x, float y, GameObject parent) {
		GUITexture t = thing(name, 0, 0, parent).AddComponent<GUITexture>();
		// The inset is an 80-pixel square centred on (x, y): left at (60, 60) covers 20 to 100 on
		// both axes, so HitTest accepts the point kept in buttons.
		t.pixelInset = new Rect(x - 40, y - 40, 80, 80);
		buttons[name] = new Vector2(x, y);
		return t;
	}

	// A thrown thing, kept out of the scene until copied.
	static GameObject shot (string name, bulletScript.bulletType whose) {
		// The second argument keeps it out of the scene, so it never runs until Instantiate copies
		// it; with gravity off, a copy keeps the velocity a push gives it.
		GameObject go = new GameObject(name, true);
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		body.gravityScale = 0;
		body.mass = 4;
		CircleCollider2D c = go.AddComponent<CircleCollider2D>();
		c.radius = 0.25f;
		c.isTrigger = true;
		go.AddComponent<bulletScript>().whoseBullet = whose;
		return go;
	}

	GameObject villian (string name, float x, GameObject weapon) {
		// Each villain stands at y 1 with a 1 by 2 box like the hero; the weapon prefab is what
		// newVillianScript copies and throws once the hero is within nearDistance.
		GameObject go = box(thing(name, x, 1, null, "villian", 11), 1, 2);
		go.AddComponent<newVillianScript>().weapon = weapon;
		return go;
	}

	/// <summary>
	/// AddComponent runs Awake and OnEnable at once on these active objects, before the fields
	/// after it are set, while Start waits for the first Engine.Frame, so anything a script reads
	/// from Start on is in place by then.
	/// </summary>
	void make () {
		cam = thing("Main Camera", 0, 0, null, "MainCamera");
		cam.transform.localPosition = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		gM = cam.AddComponent<gameManager>();

		hero = box(thing("hero", 0, 1, null, "hero", 10), 1, 2);
		Rigidbody2D body = hero.AddComponent<Rigidbody2D>();
		body.mass = 2;
		body.gravityScale = 3;
		hero.AddComponent<Animator>();
		hero.AddComponent<AudioSource>();
		charC = hero.AddComponent<charachterController>();
		// The hero's box is 2 high at y 1, so its feet are at y 0, the ground's top; this point
		// sits 0.2 below, inside the ground.
		charC.groundChk = thing("groundChk", 0, -1.2f, hero).transform;
		// One transform serves as both the shot's start and the gun, 1 unit ahead of the hero.
		charC.bulletPosition = charC.heroGun = thing("bulletPosition", 1, 0, hero).transform;
		charC.healthBarFrame = thing("healthBarFrame", 0, 1.5f, hero).transform;
		charC.greenHealthBar = thing("greenHealthBar", 0, 0, charC.healthBarFrame.gameObject).transform;
		charC.scaredAudioClips = clips("scared", 9);
		charC.happySoundClips = clips("happy", 7);
		charC.snowBall = shot("snowBall", bulletScript.bulletType.hero);
		GameObject sprite = thing("sprite", 0, 0, hero);
		sprite.AddComponent<SpriteRenderer>();
		hero.AddComponent<giftScript>().objectsToMakeOnOff = new GameObject[] { sprite };
		cam.AddComponent<cameraFollowPlayer>().player = hero.transform;

		// Ground from x -20 on; a pit from -24 to -20; a lower-layer ledge beyond it.
		box(thing("ground", 90, -0.5f, null, "Untagged", 8), 220, 1);
		box(thing("ledge", -42, -0.5f, null, "Untagged", 9), 36, 1);
		pit = thing("nicheGiring", -22, -3);
		for (int i = 0; i < 2; i++) {
			// Parts at local x -1 and 1 under the pit at -22, each 2 wide, tile x -24 to -20 with
			// no gap; at y -3 and 4 high they reach from -5 to -1, under the ground top at 0.
			GameObject part = box(thing("pit" + i, 2 * i - 1, 0, pit), 2, 4, true);
			part.AddComponent<AudioSource>();
			part.AddComponent<dyingByNicheGiring>();
		}
		box(thing("ladder", 5, 5, null, "bridge"), 1, 10, true);
		checkPoint = box(thing("checkPoint", 10, 1), 1, 2, true);
		checkPoint.AddComponent<AudioSource>();
		GameObject particles = thing("particles", 0, 1, checkPoint);
		particles.AddComponent<ParticleSystem>();
		checkPoint.AddComponent<checkPointScript>().myParticleEmitter = particles;
		wall = box(thing("wall", -10, 2, null, "BlockBullets"), 0.5f, 4, true);
		destroyer = box(thing("destroyer", 150, 1), 2, 4, true);
		destroyer.AddComponent<destroyerScript>();

		GameObject trishul = box(new GameObject("trishul", true), 0.5f, 0.5f, true);
		trishul.AddComponent<Rigidbody2D>().gravityScale = 0;
		trishul.AddComponent<newTrishulScript>();
		villianA = villian("villianA", 25, trishul);
		villianB = villian("villianB", 60, shot("villianBullet", bulletScript.bulletType.villian));

		music = thing("music", 0, 0, null, "NelsonPlayMusic");
		music.AddComponent<AudioSource>();
		musicScript ms = music.AddComponent<musicScript>();
		ms.musicClips = clips("music", 3);
		ms.soundBtn = button("sound", 1100, 660, music);
		loadingScreen = thing("loading", 0, 0, null, "loading");
		// loadingShows keeps the child that LoadingScreen.show and hide switch, which status
		// reports.
		loadingShows = loadingScreen.AddComponent<LoadingScreen>().screen = thing("loadingScreen", 0, 0, loadingScreen);

		gM.myAllBtns = thing("buttons", 0, 0);
		gM.leftBtn = button("left", 60, 60, gM.myAllBtns);
		gM.rightBtn = button("right", 180, 60, gM.myAllBtns);
		gM.DownBtn = button("down", 300, 60, gM.myAllBtns);
		gM.upBtn = button("up", 300, 180, gM.myAllBtns);
		gM.hitBtn = button("hit", 1100, 60, gM.myAllBtns);
		gM.jumpBtn = button("jump", 1220, 60, gM.myAllBtns);
		gM.homeTexture = button("home", 60, 660, gM.myAllBtns);
		gM.pauseTexture = button("pause", 1220, 660, gM.myAllBtns);
		gM.myStyle = new GUIStyle();
		gM.nicheGiring = pit.transform;
		gM.numberOfCoins = 10;
		gM.livesGameObject = new GameObject[5];
		for (int i = 0; i < 5; i++) gM.livesGameObject[i] = thing("life" + i, i, 0, gM.myAllBtns);
		gM.thingsToHide = new GameObject[] { thing("hills", 0, 5), thing("clouds", 0, 8) };
		GameObject group = thing("decorations", 0, 0);
		thing("tree", 50, 1, group);
		thing("rock", 120, 1, group);
		gM.thingsToActiveDeactive = new GameObject[] { group };
		gM.timingPlatforms = thing("timingPlatforms", 0, 0).transform;
		thing("timingPlatform", 60, 30, gM.timingPlatforms.gameObject);
		thing("timingPlatform", 120, 1, gM.timingPlatforms.gameObject);

		// The score screen sits at (1000, 1000), away from the level, and its camera is moved to
		// the same x and y at z -10, so the points below map around it and not around the main
		// camera.
		scoreScreen = gM.finalScoareGO = thing("finalScore", 1000, 1000);
		score = scoreScreen.AddComponent<finalScore>();
		Camera scoreCam = thing("scoreCamera", 0, 0, scoreScreen).AddComponent<Camera>();
		scoreCam.transform.position = new Vector3(1000, 1000, -10);
		panels = new GameObject[] { thing("levelCompleted", 0, 0, scoreScreen), thing("gameOver", 0, 0, scoreScreen), thing("paused", 0, 0, scoreScreen) };
		// sets[2] has all four names and fixes their columns: a name's index there gives x = 400 +
		// 160 * index at y 360, so Home is at 400, Restart 560, Next Level 720 and Resume 880 in
		// whichever set it appears.
		string[][] sets = { new[] { "Home", "Restart", "Next Level" }, new[] { "Home", "Restart" }, new[] { "Home", "Restart", "Next Level", "Resume" }, new[] { "Home", "Restart", "Resume" } };
		string[] all = sets[2];
		buttonSets = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			buttonSets[i] = thing("buttons" + i, 0, 0, scoreScreen);
			foreach (string name in sets[i]) {
				Vector2 at = new Vector2(400 + 160 * System.Array.IndexOf(all, name), 360);
				// A name in several sets is written again with the same point, so buttons holds
				// one entry per name.
				buttons[name] = at;
				// With orthographicSize 5 over 720 pixels, one pixel is 10/720 units: Home at
				// (400, 360) goes to (996.7, 1000, -5), so a click at the stored point lines up
				// with this box.
				box(thing(name, 0, 0, buttonSets[i]), 1, 1).transform.position = scoreCam.ScreenToWorldPoint(new Vector3(at.x, at.y, 5));
			}
		}
		// Panel order follows the panels array: 0 level completed, 1 game over, 2 paused.
		serialize(score, "levelCompltedGO", panels[0]);
		serialize(score, "gameOverGO", panels[1]);
		serialize(score, "pausedGO", panels[2]);
		serialize(score, "buttonsGO", buttonSets);
		coinsTxt = thing("coins", 0, 1, scoreScreen).AddComponent<TextMesh>();
		timeTxt = thing("bestTime", 0, 0, scoreScreen).AddComponent<TextMesh>();
		// These take the GameObjects, not the TextMesh components; coinsTxt and timeTxt keep the
		// components so status can read the text.
		serialize(score, "scoreTxt", coinsTxt.gameObject);
		serialize(score, "timeTxt", timeTxt.gameObject);
		serialize(score, "myCam", scoreCam);
	}

	/// <summary>
	/// Each frame adds fixedDeltaTime times timeScale to game time, 0.02 s at scale 1, so 50 frames
	/// make one second; at timeScale 0 time stands still and FixedUpdate and physics are skipped.
	/// </summary>
	public void frames (int count) {
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	// Holds the keys for a number of frames, then lets go for one frame.
	public void hold (int count, params KeyCode[] keys) {
		// Keys join whatever is already held and are then removed, even if they were held before.
		// With hold(3, Space), GetKeyDown is true on frame 1 only, GetKey on frames 1 to 3 and
		// GetKeyUp on the extra fourth frame.
		Input.held.UnionWith(keys);
		frames(count);
		Input.held.ExceptWith(keys);
		frames(1);
	}

	// The mouse button down for one frame at a screen point, then up for one.
	public void click (Vector2 at) {
		// Down on the first frame and up on the second gives GetMouseButtonDown, then
		// GetMouseButtonUp, which musicScript reads on desktop platforms; mousePosition stays at
		// the point afterwards.
		Input.mousePosition = at;
		Input.mouseHeld = true;
		frames(1);
		Input.mouseHeld = false;
		frames(1);
	}

	// A finger down at a screen point, held still, and lifted on the last of the frames.
	public void touch (Vector2 at, int count = 2) {
		for (int i = 0; i < count; i++) {
			// Began is tested first, so count 1 gives only Began and never Ended; count 2 gives
			// Began, Ended, and count 4 gives Began, Stationary, Stationary, Ended. Count 0 runs
			// no frame, and the touches are cleared after the loop without a frame.
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == count - 1 ? TouchPhase.Ended : TouchPhase.Stationary;
			Input.touches = new Touch[] { new Touch { position = at, phase = phase } };
			frames(1);
		}
		Input.touches = new Touch[0];
	}

	public void background () {
		// Pause is sent, one frame runs, then resume is sent with no frame after it, so its
		// effects show on the next step.
		Engine.ApplicationPause(true);
		frames(1);
		Engine.ApplicationPause(false);
	}

	// What a player would see, on one line.
	public string status () {
		Animator a = hero.GetComponent<Animator>();
		string sound = "";
		// lastPlayed is the clip of the last Play or PlayOneShot on each of the hero's sources.
		foreach (AudioSource s in hero.GetComponents<AudioSource>()) if (s.lastPlayed) sound += " " + s.lastPlayed.name;
		AudioSource song = music.GetComponent<AudioSource>();
		// Animator bools that were never set read false, and positions print x and y only.
		string line = "hero " + hero.transform.position + (hero.activeSelf ? "" : " off") + " speed " + charC.speedInc + " health " + charC.HeroHealth + " lives " + gM.lives
			+ " walk " + a.GetBool("walk") + " jump " + a.GetBool("jumpAnim") + " dying " + a.GetBool("dying") + " sounds" + sound
			+ " | music " + (song.clip ? song.clip.name : "-") + (song.isPlaying ? " playing" : " stopped")
			+ " | camera " + cam.transform.position + " | villians";
		foreach (GameObject v in new[] { villianA, villianB }) line += " " + v.GetComponent<newVillianScript>().health + (v.activeSelf ? " on" : " off");
		line += " | score screen";
		if (scoreScreen.activeSelf) {
			foreach (GameObject p in panels) if (p.activeSelf) line += " " + p.name;
			// Only active panels and sets are listed, each set's buttons in the order they were
			// made.
			foreach (GameObject set in buttonSets) if (set.activeSelf) foreach (Transform b in set.transform) line += ", " + b.name;
			line += ", " + coinsTxt.text + (timeTxt.gameObject.activeSelf ? ", " + timeTxt.text : "");
		} else line += " hidden";
		// levelAsked stays -1 until a level load is asked for, and program stops reading commands
		// then.
		return line + " | loading " + (loadingShows.activeSelf ? "shown" : "hidden")
			+ " | time scale " + Time.timeScale + " | level asked " + Application.levelAsked;
	}
}
