using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using UnityEngine.XR.Interaction.Toolkit;

/// <summary>
/// The two scenes as Unity's scene files would hold them: the objects with their names, tags,
/// layers and child order, the components, the values an inspector would set and the references
/// the scene wires. Scene 0 is the intro, scene 1 the game.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene(0, BuildIntro);
		Engine.RegisterScene(1, BuildGame);
	}

	static void BuildIntro()
	{
		GameObject persistent = Make("PersistentGM", null, "Persistent");
		persistent.AddComponent<PersistentFunctions>().psScript = persistent.AddComponent<persistentDataScript>();
		MusicController music = persistent.AddComponent<MusicController>();
		music.audioSource = persistent.AddComponent<AudioSource>();
		music.songClips = new[] { new AudioClip("song_01", 30), new AudioClip("song_02", 40), new AudioClip("song_03", 50) };

		GameObject introGM = Make("IntroGM");
		GM_IntroScene intro = introGM.AddComponent<GM_IntroScene>();
		MakeCamera(out intro.fadeScreen);

		GameObject grid = Make("HighScoreGrid", introGM.transform);
		grid.AddComponent<RectTransform>().rect = new Rect(0, 0, 400, 500);
		FlexibleGridLayout layout = grid.AddComponent<FlexibleGridLayout>();
		layout.fitType = FlexibleGridLayout.FitType.FixedColumns;
		layout.columns = 2;
		layout.spacing = new Vector2(10, 10);
		layout.fitX = layout.fitY = true;
		intro.HighScores = new TextMeshProUGUI[10];
		for (int i = 0; i < 10; i++)
		{
			intro.HighScores[i] = Text("HighScore" + (i + 1), grid.transform);
			intro.HighScores[i].gameObject.AddComponent<RectTransform>();
		}
		intro.ScoreAttackUI = Text("ScoreAttackText", introGM.transform);
		MusicSlider(introGM.transform);
	}

	static void BuildGame()
	{
		// Before the GM, so that its saved data is loaded when the GM starts.
		GameObject shadow = Make("ShadowGO");
		shadow.AddComponent<PersistentFunctions>().psScript = shadow.AddComponent<persistentDataScript>();

		Transform camera = MakeCamera(out FadeScreen fader);
		MeshRenderer tint = Quad("SlowdownFX", camera, Mat("SlowdownTint", "_Color", new Color(0, 0.5f, 0.5f, 0)));
		SlowdownFXScript slowdownFX = tint.gameObject.AddComponent<SlowdownFXScript>();
		slowdownFX.fadeDuration = 0.5f;
		slowdownFX.fadeColor = new Color(0, 0.5f, 0.5f, 0.3f);

		GameObject gmObject = Make("GM", null, "GM");
		GM_Script gm = gmObject.AddComponent<GM_Script>();
		UI_Manager ui = gmObject.AddComponent<UI_Manager>();
		Scene_Material_Handler lines = gmObject.AddComponent<Scene_Material_Handler>();
		gm.health = 5;
		gm.ballSpawnInterval = new[] { 2, 2, 3 };
		gm.slowJuiceDrainRate = 0.5f;
		gm.autoHitBalls = true;
		gm.UIMan = ui;
		gm.sceneMatHandler = lines;
		gm.fsSCript = fader;
		gm.slowdownFX = slowdownFX;
		gm.impactFXPool = Make("ImpactFXPool");
		ui.gm = gm;
		lines.glowPurple = Mat("GlowPurple", "_EmissionColor", new Color(0.6f, 0, 1));
		lines.glowTeal = Mat("GlowTeal", "_EmissionColor", new Color(0, 1, 0.8f));
		lines.flashColor = new Color(1, 0, 0);
		lines.darkTeal = new Color(0, 0.2f, 0.15f);
		Quad("PurpleLines", null, lines.glowPurple);
		Quad("TealLines", null, lines.glowTeal);

		ui.basicStartScreen = Text("StartScreen", null, "Hit the ball to start").gameObject;
		ui.basicGameOverScreen = Make("GameOverScreen");
		SlowWriterScript writer = Text("GameOverText", ui.basicGameOverScreen.transform).gameObject.AddComponent<SlowWriterScript>();
		writer.textToWrite = "GAME OVER - SCORE (SCORE)";
		writer.writeSpeed = 0.05f;
		writer.gm = gm;
		ui.basicGameOverScreen.SetActive(false);
		ui.basicGameMenu = Make("GameMenu");
		ui.toggleLeftButton = Text("ToggleLeftButton", ui.basicGameMenu.transform, "Racket to the left hand").gameObject;
		ui.toggleRightButton = Text("ToggleRightButton", ui.basicGameMenu.transform, "Racket to the right hand").gameObject;
		MusicSlider(ui.basicGameMenu.transform);
		ui.basicGameMenu.SetActive(false);

		ui.leftHandCont = Controller("Left", -0.3f);
		ui.rightHandCont = Controller("Right", 0.3f);
		ui.racketGO = Make("Racket", null, "Racket");
		ui.racketGO.AddComponent<Rigidbody>();
		ui.racketGO.AddComponent<Collider>();
		ui.racketGO.AddComponent<RacketColliderHandler>();
		RacketScript racket = ui.racketGO.AddComponent<RacketScript>();
		racket.leftAttachLink = ui.leftHandCont.transform.GetChild(0);
		racket.rightAttachLink = ui.rightHandCont.transform.GetChild(0);
		racket.rotationOffset = new Vector3(90, 0, 0);
		racket.FXPool = Make("RacketFXPool").transform;
		racket.ImpactFX = Make("RacketImpactFX");
		ParticleSystem burst = racket.ImpactFX.AddComponent<ParticleSystem>();
		ParticleSystem.MainModule main = burst.main;
		main.duration = 0.5f;
		ParticleSystem.EmissionModule emission = burst.emission;
		emission.enabled = false;
		Engine.MakeAsset(racket.ImpactFX);

		GameObject pool = Make("BallPool");
		pool.transform.position = new Vector3(0, 1.5f, 2);
		Ball_Handler handler = pool.AddComponent<Ball_Handler>();
		handler.balls = new List<GameObject>();
		handler.slowButtonPress = new InputActionReference();
		handler.sheildButtonPress = new InputActionReference();
		handler.gm = gm;
		handler.slowdownFXAudio = pool.AddComponent<AudioSource>();
		handler.slowdownFXAudio.clip = new AudioClip("slowdown_hum", 10);
		Ball_Spawner spawner = gm.ballSpawner = pool.AddComponent<Ball_Spawner>();
		spawner.Ball = BallPrefab();
		spawner.BallPool = pool.transform;
		spawner.bs = handler;
		spawner.maxBallCount = 5;

		gm.scoreText = Text("ScoreText", null, "0000000000").gameObject.AddComponent<UI_ScoreText>();
		Material lit = Mat("HealthLit", "_Color", new Color(0, 1, 0)), dark = Mat("HealthDark", "_Color", new Color(0.1f, 0.1f, 0.1f));
		for (int i = 1; i <= gm.health; i++)
		{
			healthTagScript pip = Quad("Health" + i, null, lit).gameObject.AddComponent<healthTagScript>();
			pip.healthNumber = i;
			pip.gm = gm;
			pip.healthMat = lit;
			pip.noHealthMat = dark;
			pip.gameObject.AddComponent<AudioSource>().clip = new AudioClip("health_lost", 1);
		}

		SlowdownMeterScript meter = ui.slowdownMeterScript = Make("SlowdownMeter").AddComponent<SlowdownMeterScript>();
		meter.meterTransform = Make("MeterFill", meter.transform).transform;
		meter.startScale = new Vector3(1, 0.1f, 0.1f);
		meter.endLoc = new Vector3(-0.5f, 0, 0);
		meter.endScale = new Vector3(0, 0.1f, 0.1f);

		Wall("BackWall", new Vector3(0, 1.5f, 8), "BackWall");
		Wall("LeftWall", new Vector3(-3, 1.5f, 4));
		Wall("RightWall", new Vector3(3, 1.5f, 4));
		foreach (string goal in new[] { "OuterGoal", "InnerGoal", "CenterGoal" })
			Wall(goal, new Vector3(0, 1.5f, 7.9f));
		Wall("DangerZone", new Vector3(0, 1, -1));

		GameObject log = Make("LogPanel");
		LogPrinter printer = log.AddComponent<LogPrinter>();
		Set(printer, "logText", log.AddComponent<TextMeshProUGUI>());
		Set(printer, "logLineLength", 8);

		for (int i = 1; i <= 2; i++)
		{
			GameObject dancer = Make("Dancer" + i);
			dancer.AddComponent<Animator>();
			CyberAnimController anim = dancer.AddComponent<CyberAnimController>();
			anim.changeAnimTimer = 4;
			Set(anim, "thisAnimType", i);
		}
	}

	static GameObject BallPrefab()
	{
		GameObject ball = Make("Ball", null, "Ball");
		ball.layer = LayerMask.NameToLayer("Ball");
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Collider>();
		BallPhysics physics = ball.AddComponent<BallPhysics>();
		BallSoundManager sound = ball.AddComponent<BallSoundManager>();
		Set(physics, "BallSM", sound);
		Set(physics, "impactFX", ImpactPrefab());
		Set(sound, "audSource", ball.AddComponent<AudioSource>());
		Set(sound, "RacketBounceAudioClips", new List<AudioClip> { new AudioClip("racket_bounce_1", 0.3f), new AudioClip("racket_bounce_2", 0.3f) });
		Set(sound, "WallBounceAudioClips", new List<AudioClip> { new AudioClip("wall_bounce_1", 0.3f), new AudioClip("wall_bounce_2", 0.3f) });
		Engine.MakeAsset(ball);
		return ball;
	}

	static GameObject ImpactPrefab()
	{
		MeshRenderer ring = Quad("ImpactRing", null, Mat("Ring", "_Color", new Color(1, 1, 1)));
		ring.gameObject.AddComponent<MaterialFader>().materialColor = new Color(0, 1, 1, 0.8f);
		Engine.MakeAsset(ring.gameObject);
		GameObject impact = Make("ImpactFX");
		ImpactSpawner spawner = impact.AddComponent<ImpactSpawner>();
		spawner.impactPrefab = ring.gameObject;
		spawner.numberOfSpawns = 3;
		spawner.ringSpawnInterval = 0.2f;
		Engine.MakeAsset(impact);
		return impact;
	}

	/// <summary>The main camera with the fader quad in front of it, dark at first.</summary>
	static Transform MakeCamera(out FadeScreen fader)
	{
		GameObject camera = Make("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 1.6f, 0);
		MeshRenderer quad = Quad("FaderQuad", camera.transform, Mat("Fader", "_Color", new Color(0, 0, 0)));
		quad.gameObject.tag = "FaderQuad";
		fader = quad.gameObject.AddComponent<FadeScreen>();
		fader.fadeDuration = 1;
		fader.fadeColor = new Color(0, 0, 0);
		return camera.transform;
	}

	/// <summary>Child 0 holds the racket, child 1 is the hand's menu UI.</summary>
	static GameObject Controller(string side, float x)
	{
		GameObject controller = Make(side + "Controller");
		controller.transform.position = new Vector3(x, 1.2f, 0.3f);
		controller.AddComponent<XRInteractorLineVisual>().enabled = false;
		Make(side + "Attach", controller.transform);
		Text(side + "HandUI", controller.transform, side + " hand menu").gameObject.SetActive(false);
		return controller;
	}

	static void Wall(string name, Vector3 position, string tag = "Untagged")
	{
		GameObject wall = Make(name, null, tag);
		wall.transform.position = position;
		wall.AddComponent<Collider>();
	}

	static void MusicSlider(Transform parent)
	{
		GameObject slider = Make("MusicSlider", parent);
		slider.AddComponent<Slider>();
		slider.AddComponent<MusicSliderFinder>();
	}

	static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
	{
		var made = new GameObject(name) { tag = tag };
		if (parent is not null)
		{
			made.transform.SetParent(parent);
			made.transform.localPosition = Vector3.zero;
		}
		return made;
	}

	static TextMeshProUGUI Text(string name, Transform parent, string text = "")
	{
		TextMeshProUGUI made = Make(name, parent).AddComponent<TextMeshProUGUI>();
		made.text = text;
		return made;
	}

	static MeshRenderer Quad(string name, Transform parent, Material material)
	{
		MeshRenderer made = Make(name, parent).AddComponent<MeshRenderer>();
		made.sharedMaterial = material;
		return made;
	}

	static Material Mat(string name, string property, Color color)
	{
		var made = new Material(name);
		made.SetColor(property, color);
		return made;
	}

	/// <summary>The inspector also sets private [SerializeField] fields.</summary>
	static void Set(object component, string field, object value)
	{
		FieldInfo info = component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		info.SetValue(component, info.FieldType.IsEnum ? Enum.ToObject(info.FieldType, value) : value);
	}
}
