/*
 * The host's part: builds each scene in code, as its scene file would hold it, and registers it
 * with the stand-in's SceneManager under its build index (0 menu, 1 game, 2 swing mode).
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds one builder per scene, and each builder makes that scene's objects from nothing when
/// called.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The entries are builder methods rather than ready objects, so calling one again makes a new
	/// set of objects.
	/// </summary>
	public static void Register()
	{
		SceneManager.scenes[0] = Menu;
		SceneManager.scenes[1] = Game;
		SceneManager.scenes[2] = Swing;
	}

	static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
	{
		var gameObject = new GameObject(name) { tag = tag };
		// Parenting comes before the position is set, so position is taken as a world position
		// even under a parent and converted into the parent's frame.
		gameObject.transform.SetParent(parent);
		gameObject.transform.position = position;
		return gameObject;
	}

	static T Widget<T>(string name, Transform parent, Vector2 position, Vector2 size) where T : Graphic
	{
		// typeof(RectTransform) gives the object a RectTransform in place of a plain Transform.
		var gameObject = new GameObject(name, typeof(RectTransform));
		// false keeps the zero local position, so the anchoredPosition set below is relative to
		// the parent.
		gameObject.transform.SetParent(parent, false);
		var graphic = gameObject.AddComponent<T>();
		graphic.rectTransform.anchoredPosition = position;
		graphic.rectTransform.sizeDelta = size;
		return graphic;
	}

	/// <summary>
	/// The canvas sits at the origin, so a direct child's anchoredPosition is also its screen
	/// position in pixels; for example, Play shows at (540, 1100).
	/// </summary>
	static GameObject Canvas() => new GameObject("Canvas", typeof(RectTransform));

	static void Menu()
	{
		var canvas = Canvas().transform;
		Widget<Image>("Play", canvas, new Vector2(540, 1100), new Vector2(400, 150)).gameObject.AddComponent<Play_Button>();
		Widget<Image>("Quit", canvas, new Vector2(540, 800), new Vector2(400, 150)).gameObject.AddComponent<Quit_Button>();
	}

	static void Game()
	{
		var camera = Make("Main Camera", new Vector3(0, 0, -10), tag: "MainCamera");
		camera.AddComponent<Camera>();
		var player = Make("Player", Vector3.zero, tag: "Player");
		var movement = player.AddComponent<Player_Movement>();
		// The tests expect 2 units a second straight up, and a dash of 3 units at 12 a second,
		// which covers 1.2 units in the first 0.1 s.
		movement.speed = 2;
		movement.dashDistance = 3;
		movement.dashSpeed = 12;
		player.AddComponent<Player_Behaviour>();
		player.AddComponent<Acceleration_Detector>();
		// The trail is a child tagged PlayerTrail, and the trail script gives the edge object it
		// creates the same tag, which is the tag set as playerTrailTag on the lasers.
		var trail = Make("Player Trail", Vector3.zero, player.transform, "PlayerTrail");
		trail.AddComponent<TrailRendererWith2DCollider>();
		trail.AddComponent<Player_Trail_Collision>();
		// With speed 2 the camera closes 2 × 0.02 = 4% of the gap each frame: moving toward a
		// player at (5, 5) from (0, 0), it reaches (0.2, 0.2).
		var follow = camera.AddComponent<Camera_Movement>();
		follow.target = player.transform;
		follow.speed = 2;

		// Lasers bounce off objects tagged Wall; touching an Obstacle kills the player, while
		// touching a Wall does not.
		Make("Top Wall", new Vector3(0, 8), tag: "Wall");
		Make("Left Wall", new Vector3(-8, 0), tag: "Wall");
		Make("Obstacle", new Vector3(0, 9), tag: "Obstacle");
		var gun = Make("Gun", new Vector3(0, -4));
		// At 30 degrees a second the gun has turned 30.6 degrees after 51 frames.
		gun.AddComponent<Object_Rotator>().speed = 30;

		// A prefab is never updated or found, and Instantiate copies it along with its tag and
		// public fields.
		var laser = GameObject.Prefab("Laser");
		laser.tag = "Laser";
		laser.AddComponent<Rigidbody2D>();
		laser.AddComponent<Laser_Movement>();
		laser.GetComponent<Reflectio_Bounce_Calculation>().bounceTag = "Wall";
		laser.AddComponent<Enemy_behaviour>().playerTrailTag = "PlayerTrail";
		laser.AddComponent<TrailRendererWith2DCollider>();

		var manager = Make("Manager", Vector3.zero);
		var updater = manager.AddComponent<Updater>();
		updater.gun = gun.AddComponent<Spawn_Laser_Bullets>();
		updater.laserBulletPrefab = laser.transform;
		// Lasers travel 3 units a second along the gun's up, and a new one fires every 2 s of game
		// time.
		updater.bulletSpeed = 3;
		updater.timeIntervalBetweenShots = 2;
		updater.playerExplosionEffect = GameObject.Prefab("PlayerExplosion").transform;
		updater.enemyExplosionEffect = GameObject.Prefab("EnemyExplosion").transform;
		// Each explosion is tagged with its own name so the tests can find its copies by tag.
		updater.playerExplosionEffect.tag = updater.playerExplosionEffect.name;
		updater.enemyExplosionEffect.tag = updater.enemyExplosionEffect.name;
		updater.BroadcastGamePaused.AddListener(() => System.Console.WriteLine("  (game paused)"));
		updater.BroadcastGameResumed.AddListener(() => System.Console.WriteLine("  (game resumed)"));
		manager.AddComponent<Score_Calculator>();

		var canvas = Canvas();
		var score = canvas.AddComponent<Score_Manager>();
		score.scoreText = Widget<Text>("Score", canvas.transform, new Vector2(540, 1800), new Vector2(400, 100));
		score.IncreaseInScoreText = Widget<Text>("Increase", canvas.transform, new Vector2(540, 1700), new Vector2(200, 100));
		// The +N text fades in over 0.25 s and out over 0.75 s; 0.12 s after a kill the tests
		// expect its alpha to be between 0.4 and 0.6.
		score.fadeInTime = 0.25f;
		score.fadeOutTime = 0.75f;
		var ui = canvas.AddComponent<UI_Manager>();
		ui.GameOverPanel = Widget<Image>("Game Over Panel", canvas.transform, new Vector2(540, 960), new Vector2(800, 600)).rectTransform;
		// Both panels start hidden, and the tests read activeSelf to see when they are shown.
		ui.GameOverPanel.gameObject.SetActive(false);
		ui.BroadcastGameOver.AddListener(() => System.Console.WriteLine("  (game over)"));
		var pause = canvas.AddComponent<PauseAndPlayButton>();
		pause.PauseMenu = Widget<Image>("Pause Menu", canvas.transform, new Vector2(540, 960), new Vector2(800, 600)).gameObject;
		pause.PauseMenu.SetActive(false);
		canvas.AddComponent<Ad_Controller>();

		// The floating joystick: an area of the screen, the stick that moves to the touch, its knob.
		var area = Widget<Image>("Joystick Area", canvas.transform, new Vector2(540, 480), new Vector2(1080, 960));
		// The area covers the lower half of the screen, from x 0 to 1080 and y 0 to 960.
		area.gameObject.AddComponent<Joystick_Controller_Position>();
		// Set 500 up from the area's centre, the stick first shows at (540, 980), just above the
		// area.
		var stick = Widget<Image>("Joystick", area.transform, new Vector2(0, 500), new Vector2(200, 200));
		var knob = Widget<Image>("Knob", stick.transform, Vector2.zero, new Vector2(80, 80));
		var stickScript = stick.gameObject.AddComponent<JS_Image_Script>();
		stickScript.bgImg = stick;
		stickScript.jsImg = knob;

		// The tests expect the enemy to close in at 1 unit a second and to stay put once within
		// minDist, for example at 0.5 units.
		var enemy = Make("Enemy", new Vector3(6, 6)).AddComponent<Enemy_AI>();
		enemy.target = player.transform;
		enemy.minDist = 1;
		enemy.moveSpeed = 1;
		enemy.maxDist = 3;

		var chain = Make("Node Chain", Vector3.zero);
		chain.AddComponent<Ray_Chain_Creator>();
		for (int i = 0; i < 3; ++i)
		{
			// The nodes zigzag through (-4, 3), (-2, 4) and (0, 3).
			Make("Node " + i, new Vector3(-4 + 2 * i, 3 + i % 2), chain.transform).AddComponent<NodeInfo>();
		}
		// Only the first node is handed over, yet the tests expect links between all three nodes
		// and a line drawn through them.
		chain.AddComponent<Node_Creator>().node = chain.transform.GetChild(0).GetComponent<NodeInfo>();

		var beam = Make("Beam", new Vector3(4, -2));
		// Length 4 puts the line's ends 2 units either side of the beam along its up.
		beam.AddComponent<Straight_Line>().length = 4;
		beam.AddComponent<Object_Rotator>().speed = 60;
	}

	static void Swing()
	{
		var camera = Make("Main Camera", new Vector3(0, 0, -10), tag: "MainCamera");
		camera.AddComponent<Camera>();
		// The throwable starts 2 units right of the pivot, which sits at the origin.
		var throwable = Make("Throwable", new Vector3(2, 0));
		throwable.AddComponent<Rigidbody2D>();
		var follow = camera.AddComponent<Camera_Movement>();
		follow.target = throwable.transform;
		follow.speed = 2;

		var pivot = Make("Pivot", Vector3.zero);
		var whirler = pivot.AddComponent<Object_Whirler>();
		whirler.throwable = throwable.transform;
		whirler.speed = 90;
		pivot.AddComponent<Angle_Measure>();
		pivot.AddComponent<Laeser_At_Target>();
		var hold = pivot.AddComponent<Hold_Drag>();
		hold.range = 2;
		// The range sprite is a child of the pivot, and it is shown while no touch holds the
		// throwable.
		hold.rangeReferenceSprite = Make("Range Sprite", Vector3.zero, pivot.transform);

		var canvas = Canvas();
		hold.text = Widget<Text>("Angle", canvas.transform, new Vector2(540, 1800), new Vector2(400, 100));

		// The fixed joystick: its background's pivot is its lower left corner.
		var stick = Widget<Image>("Virtual Joystick", canvas.transform, new Vector2(100, 100), new Vector2(300, 300));
		stick.rectTransform.pivot = Vector2.zero;
		Widget<Image>("Knob", stick.transform, Vector2.zero, new Vector2(100, 100));
		var body = Make("Body", new Vector3(0, -4));
		// A 3D Rigidbody is moved each frame by velocity × deltaTime, with no other physics.
		body.AddComponent<Rigidbody>();
		// The joystick component goes on the background image and is handed to the body's
		// PlayerMovement.
		body.AddComponent<PlayerMovement>().joystick = stick.gameObject.AddComponent<VirtualJoystick>();
	}
}
