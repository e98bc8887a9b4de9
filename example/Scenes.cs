/*
 * Builds the object trees of the title scene and of a level scene from the game's own components,
 * for Program to drive and read back. Each root is made inactive by make, its components' fields
 * are wired, and only then is it switched on, so the components wake with their references already
 * set; children follow their root. Prefabs (music tracks, ramp, construction effect, marble, score
 * row) are built the same way, handed to Host.Prefab and not switched on here. buildTitle and
 * buildLevel return holders of the objects Program clicks and inspects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds, with the game's own scripts, the objects that the title scene and a level scene hold,
/// as Unity loads a scene: each object is made inactive, its fields are set, then it is switched
/// on. Art is blank: plain materials and silent clips.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Holder of the title objects Program needs: it reads stats and controlTitle's camera and ramp
	/// builder, and invokes play's onClick.
	/// </summary>
	public class title {
		public ControllerTitle controlTitle;
		public titleActions actions;
		public musicController music;
		public controllerStats stats;
		public Camera cam1, cam2;
		public Button play, scores, info, back;
	}

	/// <summary>
	/// Holder of the level objects Program watches: builder's rampIndex, score, speed text, the
	/// jump button, gameover.completed, the final counter text and the stats table.
	/// </summary>
	public class level {
		public controllerController control;
		public controllerStats stats;
		public ControllerGraphics graphics;
		public musicController music;
		public GameObject camera;
		public GameObject pool;
		public rampBuilder builder;
		public track track;
		public Score score;
		public GameoverController gameover;
		public smoothCounter counter;
		public scoreListerGO lister;
		public environment environment;
		public messageController messenger;
		public scoreOnPlayerController popup;
		public stopper speed;
		public Button stop, jump;
		public GameObject sun, sunLow;
	}

	/// <summary>An object holding the given parts: inactive at the top, or under its parent.</summary>
	public static GameObject make (string name, GameObject parent, params Type[] parts) {
		GameObject g = new GameObject(name);
		// A root starts inactive so added components don't wake before their fields are set; a
		// child needs no such step, since it inherits its parent's activity.
		if (parent == null) {
			g.SetActive(false);
		} else {
			g.transform.parent = parent.transform;
		}
		foreach (Type t in parts) {
			g.AddComponent(t);
		}
		return g;
	}

	public static AudioClip clip (string name, float seconds) {
		// The clip holds seconds × 8000 mono samples at 8000 Hz, so its length comes back as the
		// seconds given: 0.5 gives 4000 samples and a 0.5 s clip. The int cast truncates
		// fractional samples.
		return AudioClip.Create(name, (int)(seconds * 8000), 1, 8000, false);
	}

	public static Material mat (string name) {
		// The parameterless constructor names it "Material"; the initializer then replaces that
		// name.
		return new Material { name = name };
	}

	public static AudioSource sound (GameObject g, float seconds, bool loop = false, bool playOnAwake = false) {
		AudioSource a = g.AddComponent<AudioSource>();
		a.clip = clip(g.name, seconds);
		a.loop = loop;
		// The default here is false, overriding AudioSource's own default of true, so most sources
		// stay silent until a script calls Play.
		a.playOnAwake = playOnAwake;
		return a;
	}

	public static ParticleSystem particles (GameObject g, bool playOnAwake = false, bool loop = true) {
		ParticleSystem p = g.AddComponent<ParticleSystem>();
		// With loop false, isPlaying turns false once duration has passed on Host.now, so a
		// one-shot effect ends by itself.
		p.playOnAwake = playOnAwake;
		p.loop = loop;
		return p;
	}

	/// <summary>A music prefab: one AudioSource per track, in play order.</summary>
	public static GameObject tracks (string name, params float[] seconds) {
		// The music object is an inactive root whose sources are silent on activation; the order
		// of the seconds list is the order of the AudioSources.
		GameObject g = make(name, null);
		foreach (float s in seconds) {
			sound(g, s);
		}
		Host.Prefab(g);
		return g;
	}

	/// <summary>
	/// The ramp prefab: every obstacle piece of rampList, tagged "platform", offset long and 10 wide.
	/// </summary>
	public static GameObject ramp (Material floor, float offset) {
		GameObject r = make("Ramp", null, typeof(rampList));
		rampList list = r.GetComponent<rampList>();
		list.rampType = RampRater.rampType;
		list.floor = floor;
		// Each piece is a child of the ramp, scaled to offset along x and 10 along z, with one
		// material per slot named after the piece and slot index, e.g. "Hole0" and "Hole1".
		Func<string, int, GameObject> piece = (name, slots) => {
			GameObject p = make(name, r, typeof(MeshRenderer));
			p.tag = "platform";
			p.transform.localScale = new Vector3(offset, 1, 10);
			Material[] m = new Material[slots];
			for (int i = 0; i < slots; i++) {
				m[i] = mat(name + i);
			}
			p.GetComponent<MeshRenderer>().materials = m;
			// Pieces start hidden, so a ramp shows none of them until rampList's code switches one
			// on.
			p.SetActive(false);
			return p;
		};
		list.closed = piece("Closed", 1);
		list.hole = new GameObject[] { piece("Hole", 2), piece("Hole 2", 2) };
		list.mine = new GameObject[] { piece("Mine", 1), piece("Mine 2", 1) };
		list.sink = new GameObject[] { piece("Sink", 1), piece("Sink 2", 1) };
		list.pusher = piece("Pusher", 1);
		list.glauncher = piece("Grenade Launcher", 1);
		list.canon = piece("Canon", 1);
		list.wind = piece("Wind", 1);
		list.teleport = piece("Teleporter", 1);
		list.elevator = piece("Elevator", 1);
		list.firewall = piece("Firewall", 1);
		list.openFense = piece("Moon Doors", 1);
		list.spike = piece("Spikes", 1);
		list.twirler = piece("Twirler", 1);
		Host.Prefab(r);
		return r;
	}

	/// <summary>The ramp pool object: rampPool, rotateRamp, rampBuilder and isolateRamp.</summary>
	public static GameObject rampPool (string name, Transform cameraRef, int size, float offset, Material floor) {
		GameObject g = make(name, null, typeof(rampPool), typeof(rotateRamp), typeof(rampBuilder), typeof(isolateRamp));
		rampPool pool = g.GetComponent<rampPool>();
		pool.ramp = ramp(floor, offset);
		pool.size = size;
		pool.ramps = new List<GameObject>();
		GameObject effect = make("Construction Effect", null, typeof(killAfterEmit));
		// Plays once on activation for 1 second (loop off), and its 1-second sound also plays on
		// awake.
		particles(effect, true, false).duration = 1;
		sound(effect, 1, false, true);
		Host.Prefab(effect);
		rampBuilder b = g.GetComponent<rampBuilder>();
		b.rampPool = g;
		b.cameraRef = cameraRef;
		// Limits scale with the ramp length: the level's pool (size 30, offset 20) gets backLimit
		// 40 and frontLimit 600; the title pools (20, 20) get 40 and 400.
		b.backLimit = 2 * offset;
		b.frontLimit = size * offset;
		b.offset = offset;
		b.constructionEffect = effect;
		b.activeObj = new List<GameObject>();
		return g;
	}

	public static Button button (string name, GameObject parent, Action click) {
		GameObject g = make(name, parent, typeof(Image), typeof(Button));
		Button b = g.GetComponent<Button>();
		// onClick takes a UnityAction, not an Action, so the Action is wrapped in a lambda that
		// calls it at click time.
		b.onClick.AddListener(() => click());
		return b;
	}

	/// <summary>The title scene (build index 0).</summary>
	public static title buildTitle () {
		title t = new title();
		Material floor = mat("Floor");

		GameObject control = make("Title Controller", null, typeof(ControllerTitle));
		t.controlTitle = control.GetComponent<ControllerTitle>();

		// Settings and the music player share one object, so the musicController's object also
		// carries the saved settings.
		GameObject music = make("Music", null, typeof(controllerStats), typeof(musicController));
		t.stats = music.GetComponent<controllerStats>();
		t.music = music.GetComponent<musicController>();
		t.music.IntroMode = true;
		t.music.musicIntroGO = tracks("Intro Music", 40, 50);
		t.music.musicGameGO = tracks("Game Music", 60, 70, 80);

		GameObject cam = make("Main Camera", null, typeof(Camera), typeof(BlurOptimized), typeof(Rigidbody), typeof(titleCamera));
		cam.transform.position = new Vector3(0, 15, -30);
		cam.GetComponent<BlurOptimized>().enabled = false;
		cam.GetComponent<Rigidbody>().useGravity = false;
		titleCamera pan = cam.GetComponent<titleCamera>();
		pan.speed = 250;
		pan.limit = -1;
		pan.reset = new Vector3(0, 15, -30);
		GameObject cam2 = make("Info Camera", null, typeof(Camera));
		t.cam1 = cam.GetComponent<Camera>();
		t.cam2 = cam2.GetComponent<Camera>();

		GameObject marble = make("Title Marble", null, typeof(Animator), typeof(marbleTitle), typeof(rotateAround));
		marble.GetComponent<Animator>().AddTransition("jump", "MarbleJump");
		marble.GetComponent<Animator>().AddExitTransition("MarbleJump");
		GameObject ships = make("Ships", null, typeof(randomAnimationTitle));
		randomAnimationTitle shipLoop = ships.GetComponent<randomAnimationTitle>();
		shipLoop.ship1 = make("Ship 1", ships, typeof(Animator));
		shipLoop.ship2 = make("Ship 2", ships, typeof(Animator));

		ControllerTitle ct = t.controlTitle;
		ct.rampPool1 = rampPool("Ramp Pool", cam.transform, 20, 20, floor);
		ct.rampPool2 = rampPool("Info Ramp Pool", cam2.transform, 20, 20, floor);
		ct.drone = make("Drone", null);
		ct.botCtrl = make("Bot", null);
		ct.cameraMain = cam;
		ct.cam1 = t.cam1;
		ct.cam2 = t.cam2;

		// The canvas's own Animator fades through black ("isBlack") on the way to and from info.
		GameObject canvas = make("Canvas", null, typeof(Animator), typeof(titleActions), typeof(canvasController));
		Animator fade = canvas.GetComponent<Animator>();
		fade.AddStateBehaviour("UIFadeDark", new UIFadeDarkDetector());
		fade.AddTransition("fade", "UIFadeDark");
		fade.AddTransition("menu", "UIFadeDark");
		fade.AddTransition("score", "Score");
		fade.AddTransition("fadeOut", "FadeOut");
		GameObject fadeIn = make("Fade In", canvas, typeof(Animator));
		// Played before the object is ever enabled, so this state becomes the layer's default and
		// Rebind enters it on activation.
		fadeIn.GetComponent<Animator>().Play("UIFadeIn2", 0);
		canvas.GetComponent<canvasController>().fadeIn = fadeIn;
		titleActions ta = canvas.GetComponent<titleActions>();
		t.actions = ta;
		ta.title = make("Title", canvas);
		ta.score1 = make("Scores", canvas);
		ta.help = make("Help", canvas);
		ta.canvas = canvas;
		ta.cameraBlur = cam.GetComponent<BlurOptimized>();
		ta.controlTitle = ct;
		ta.referenceMusic = t.music;
		// Clicking Play runs titleActions.LoadPlay; Program waits for the level scene this starts.
		t.play = button("Play", ta.title, ta.LoadPlay);
		t.play.gameObject.AddComponent<Animator>();
		sound(t.play.gameObject, 0.5f);
		ta.button1 = t.play.gameObject;
		t.scores = button("Score", ta.title, ta.score);
		t.info = button("Info", ta.title, ta.infoEnter);
		t.back = button("Back", ta.help, ta.infoExit);

		// Only roots are switched on, after every field above is wired; the music tracks, ramps
		// and construction effects stay inactive prefabs.
		foreach (GameObject g in new GameObject[] { control, music, cam, cam2, ct.rampPool1, ct.rampPool2, ct.drone, ct.botCtrl, marble, ships, canvas }) {
			g.SetActive(true);
		}
		return t;
	}

	/// <summary>A level scene (build index 1 to 9).</summary>
	public static level buildLevel () {
		level l = new level();
		Material floor = mat("Floor");

		// controllerController's Awake publishes this object's settings and the wired scene
		// objects through the shared controller, and controllerStats' Awake loads the saved
		// settings and scores.
		GameObject control = make("Controller", null, typeof(controllerController), typeof(controllerStats), typeof(ControllerGraphics), typeof(musicController));
		l.control = control.GetComponent<controllerController>();
		l.stats = control.GetComponent<controllerStats>();
		l.graphics = control.GetComponent<ControllerGraphics>();
		l.music = control.GetComponent<musicController>();
		l.music.musicIntroGO = tracks("Intro Music", 40, 50);
		l.music.musicGameGO = tracks("Game Music", 60, 70, 80);

		l.camera = make("Main Camera", null, typeof(Camera), typeof(BlurOptimized), typeof(BloomOptimized), typeof(followPlayer));
		l.camera.GetComponent<BlurOptimized>().enabled = false;

		l.pool = rampPool("Ramp Pool", l.camera.transform, 30, 20, floor);
		l.pool.transform.position = new Vector3(0, 40, 0);
		l.builder = l.pool.GetComponent<rampBuilder>();

		GameObject trackGO = make("Track", null, typeof(track));
		trackGO.transform.position = new Vector3(40, 70, 0);
		l.track = trackGO.GetComponent<track>();
		// The marble is a prefab, not a live object; what spawns it from track is outside this
		// file.
		l.track.marble = marble();
		l.track.rampPool = l.pool;
		l.track.checkStageSet = l.builder;

		// Daylight sun; weather and floor colour.
		l.sun = make("Sun", null, typeof(Light));
		l.sun.transform.rotation = Quaternion.Euler(50, 30, 0);
		l.sunLow = make("Sun Low", null, typeof(Light));
		GameObject env = make("Environment", null, typeof(environment));
		l.environment = env.GetComponent<environment>();
		l.environment.enableColorChange = true;
		l.environment.rain = make("Rain", env, typeof(rainSnow));
		particles(l.environment.rain, true);
		l.environment.snow = make("Snow", env, typeof(rainSnow));
		particles(l.environment.snow, true);
		l.environment.sun = l.sun.transform;
		l.environment.marble = new PhysicMaterial();
		l.environment.floor = floor;

		// Score must sit on the object given as cc.gameCanvas, because controllerStats.Update
		// fetches Score from controller.gameCanvas to record the final score.
		GameObject canvas = make("Game Canvas", null, typeof(Score));
		l.score = canvas.GetComponent<Score>();
		l.score.score = make("Score Text", canvas, typeof(Text));
		l.score.scoreBar = make("Score Bar", canvas, typeof(Animator)).GetComponent<Animator>();
		GameObject ship = make("Ship", canvas, typeof(Animator));
		ship.SetActive(false);
		l.score.shipReference = ship.GetComponent<Animator>();
		l.score.referenceStats = l.stats;
		l.score.scoreOffset = 20;
		l.score.rampBuilder = l.builder;

		GameObject speed = make("Speed Display", canvas, typeof(Animator), typeof(stopper));
		l.speed = speed.GetComponent<stopper>();
		l.speed.numberDisplayer = make("Speed Number", speed, typeof(Text));
		l.speed.textBlink = make("Speed Blink", speed, typeof(Animator)).GetComponent<Animator>();

		// controller.player is looked up at click time, so the buttons act on whichever marble is
		// current, not one fixed at build time.
		l.stop = button("Stop", canvas, () => controller.player.GetComponent<ballstop>().slowDown());
		l.jump = button("Jump", canvas, () => controller.player.GetComponent<rollBall>().jumping());

		GameObject message = make("Message", canvas, typeof(Text), typeof(Animator), typeof(messageController));
		message.GetComponent<Animator>().AddStateBehaviour("messagerActive", new MessageCompleteDetect());
		message.GetComponent<Animator>().AddStateBehaviour("messager 0", new MessageCompleteDetect());
		l.messenger = message.GetComponent<messageController>();

		GameObject gameover = make("Game Over", canvas, typeof(Animator), typeof(AudioSource), typeof(GameoverController), typeof(smoothCounter));
		// Kept inactive so the game-over screen stays hidden when the canvas is switched on;
		// Program waits on its completed flag.
		gameover.SetActive(false);
		l.score.gameover = gameover;
		l.gameover = gameover.GetComponent<GameoverController>();
		l.counter = gameover.GetComponent<smoothCounter>();
		l.counter.UIText = make("Final Score", gameover, typeof(Text));
		GameoverController go = l.gameover;
		go.cameraBlur = l.camera.GetComponent<BlurOptimized>();
		// controllerStats.record sets the flags these banners follow: with a table of 500, 300, 0,
		// 0, 0, a score of 400 ranks 1, so newScore is set, 300 moves down to third and 400 is
		// dated today; a score above 500 ranks 0 and sets highScore.
		go.highnew = l.stats;
		go.highScore = make("High Score", gameover, typeof(Animator));
		// Both banners start hidden; Program prints which one is active after the game-over screen
		// completes.
		go.highScore.SetActive(false);
		go.newScore = make("New Score", gameover, typeof(Animator));
		go.newScore.SetActive(false);
		go.scoreList = make("Score List", gameover, typeof(scoreListerGO));
		go.scoreList.SetActive(false);
		go.getScore = l.score;
		go.disableScoreScript = l.score;
		go.setScore = l.counter;
		// The stop and jump buttons and the speed display are handed over as the objects to switch
		// off at game over.
		go.disable = new GameObject[] { l.stop.gameObject, l.jump.gameObject, speed };
		l.lister = go.scoreList.GetComponent<scoreListerGO>();
		l.lister.reference = l.stats;
		l.lister.getState = l.stats;
		// A score-row prefab for the lister; each row has its own score and date Text objects.
		l.lister.score = scoreRow();

		GameObject popup = make("Score Popup", null, typeof(TextMesh), typeof(Animator), typeof(scoreOnPlayerController));
		l.popup = popup.GetComponent<scoreOnPlayerController>();
		l.popup.textMesh = popup.GetComponent<TextMesh>();
		l.popup.textAudio = sound(popup, 0.5f);

		controllerController cc = l.control;
		cc.gameCanvas = canvas;
		cc.stopButton = l.stop.gameObject;
		cc.jumpButton = l.jump.gameObject;
		cc.levelCamera = l.camera;
		cc.messenger = l.messenger;
		ControllerGraphics gfx = l.graphics;
		gfx.Sun = l.sun;
		gfx.sunLow = l.sunLow;
		gfx.environmentGO = env;
		gfx.scoreUI = l.score.scoreBar;
		gfx.speedSpinnerUI = speed.GetComponent<Animator>();

		// Activation comes last, after the controller, canvas and game-over wiring; the marble and
		// score-row prefabs stay inactive.
		foreach (GameObject g in new GameObject[] { control, l.camera, l.pool, trackGO, l.sun, l.sunLow, env, canvas, popup }) {
			g.SetActive(true);
		}
		return l;
	}

	/// <summary>
	/// The marble prefab. Its AudioSources, in order: [0] rolling, [1] fence pickup, [2] ramp
	/// pickup, [3] damage.
	/// </summary>
	public static GameObject marble () {
		GameObject m = make("Marble", null, typeof(rollBall), typeof(damangeFX), typeof(marbleMode), typeof(PUpickup), typeof(ballstop), typeof(restartMarble), typeof(Rigidbody), typeof(BoxCollider), typeof(Animator));
		m.tag = "Player";
		m.layer = 14;
		// Adding or reordering a sound call shifts the AudioSource indices listed above; only the
		// first loops and plays on awake.
		sound(m, 1, true, true);
		sound(m, 0.5f);
		sound(m, 0.5f);
		sound(m, 1);
		m.GetComponent<Rigidbody>().mass = 10;
		m.GetComponent<Animator>().AddTransition("jump", "MarbleJump");
		// The jump plays once, then the marble rolls on in its first state.
		m.GetComponent<Animator>().AddExitTransition("MarbleJump");
		make("Point light", m, typeof(Light));
		make("Point light jump", m, typeof(Light));
		GameObject brake = make("ballStop", m);
		GameObject jump = make("Jump", m);
		particles(jump);
		sound(jump, 0.5f);
		GameObject damage = make("Damage", m);
		particles(damage);
		GameObject flame = make("Flame", m);
		// The flame's particles play as soon as the marble is active; the jump, damage and brake
		// particles wait for Play.
		particles(flame, true);
		sound(flame, 2);
		GameObject lights = make("Lights", m);
		GameObject invisible = make("Invisible", m);
		// Inactive from the start; PUpickup holds it to switch on.
		invisible.SetActive(false);

		rollBall roll = m.GetComponent<rollBall>();
		roll.jumpPS = jump;
		roll.jumpEnabled = true;
		roll.jumpRate = 1;
		damangeFX fx = m.GetComponent<damangeFX>();
		fx.lights = lights;
		fx.damageFX = damage;
		fx.damageFlame = flame;
		marbleMode mode = m.GetComponent<marbleMode>();
		mode.lights = lights;
		mode.matBody = make("Body", m, typeof(MeshRenderer));
		// Four slots, assigned as one array; reading materials later gives this renderer its own
		// copies, and edits count only when assigned back.
		mode.matBody.GetComponent<MeshRenderer>().materials = new Material[] { mat("Rear"), mat("Body"), mat("White Light"), mat("Red Light") };
		mode.core = make("Core", m, typeof(MeshRenderer));
		mode.core.GetComponent<MeshRenderer>().material = mat("Core");
		mode.virusOn = mat("Virus");
		mode.whiteLightOn = mat("White Light On");
		mode.whiteLightOff = mat("White Light Off");
		mode.redLightOn = mat("Red Light On");
		mode.redLightOff = mat("Red Light Off");
		mode.grayBody = mat("Gray Body");
		mode.darkBody = mat("Dark Body");
		mode.redbodyOn = mat("Red Body On");
		mode.redBodyoff = mat("Red Body Off");
		mode.orangeStreak = mat("Orange Streak");
		mode.coreNight = mat("Core Night");
		mode.coreDay = mat("Core Day");
		m.GetComponent<PUpickup>().invisible = invisible;
		ballstop stop = m.GetComponent<ballstop>();
		stop.slowPS = particles(brake);
		stop.decelerate = 20000;
		Host.Prefab(m);
		return m;
	}

	/// <summary>One row of a score list: score and date texts.</summary>
	public static GameObject scoreRow () {
		// The row is an inactive root handed to Host.Prefab, like the other prefabs here, so it is
		// not live until something copies or activates it.
		GameObject row = make("Score Row", null, typeof(scoreXController));
		scoreXController x = row.GetComponent<scoreXController>();
		x.scoreGO = make("Score", row, typeof(Text));
		x.dateGO = make("Date", row, typeof(Text));
		Host.Prefab(row);
		return row;
	}
}
