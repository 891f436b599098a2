/*
 * Checks the menu and game scenes by their visible results: each test loads a scene as the host
 * does, drives the joystick, collisions, pause and retry, and asserts positions, texts, tags and
 * counts. xUnit makes a new instance for every test, so each constructor reloads its scene and
 * every test starts fresh. The game tests' constructor also runs one frame so that each Start has
 * run and the first laser exists. Hit delivers a collision against whichever live object carries
 * the tag, and Run advances whole 0.02 s frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	public MenuTests() : base(0) { }

	[Fact]
	public void Play_LoadsTheGame_OrTheSwingMode()
	{
		Find<Play_Button>().LoadScene(1);
		Assert.Null(Find<Play_Button>());
		Assert.NotNull(Find<Updater>());
		// Back on the menu, the new Play_Button opens the swing mode.
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		Find<Play_Button>().LoadScene(2);
		Assert.NotNull(Find<Hold_Drag>());
	}

	[Fact]
	public void Quit_EndsTheRun()
	{
		bool quit = false;
		Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		Find<Quit_Button>().Quit();
		// The handler is removed before the assert, because the event is static and would
		// otherwise outlive this test.
		Application.quitting -= onQuit;
		Assert.True(quit);
	}
}

public class GameTests : SceneTest
{
	public GameTests() : base(1) { Run(FrameLength); }

	static Player_Movement Player => Find<Player_Movement>();
	static Updater Updater => Find<Updater>();
	static Score_Manager Score => Find<Score_Manager>();

	static JS_Image_Script Drag(float x, float y)
	{
		var area = Find<Joystick_Controller_Position>();
		// Every drag starts from a press at (300, 400), where the floating stick goes.
		area.OnPointerDown(Pointer(300, 400));
		area.OnDrag(Pointer(x, y));
		return Find<JS_Image_Script>();
	}

	[Fact]
	public void Joystick_GoesWhereTouched_TurnsThePlayer_AndMovesAwayOnRelease()
	{
		var stick = Drag(400, 400);
		Near(new Vector3(300, 400), stick.transform.position);
		// A drag 100 pixels to the right gives angle 270 and a drag to the left gives 90, so the
		// angle runs counterclockwise from up.
		Assert.Equal(270, stick.angle, 3);
		Near(Vector3.right, Player.transform.up);
		stick.OnPointerDown(Pointer(320, 400));
		stick.OnDrag(Pointer(350, 400));
		// Pressing the stick at (320, 400) and dragging to (350, 400) puts the knob 350 − 320 = 30
		// pixels to the right.
		Near(new Vector3(30, 0), stick.jsImg.rectTransform.anchoredPosition);
		Find<Joystick_Controller_Position>().OnPointerUp(Pointer(400, 400));
		// After release the stick is expected at (0, 500) in screen pixels.
		Near(Vector3.up * 500, stick.transform.position);
	}

	[Fact]
	public void Joystick_AngleWithinAHalfTurnCounterclockwiseIsKept()
	{
		Assert.Equal(90, Drag(200, 400).angle, 3);
		Near(-Vector3.right, Player.transform.up);
	}

	[Fact]
	public void StickDirection_IsSentToThePlayerAgain()
	{
		var stick = Drag(400, 400);
		Player.transform.rotation = Quaternion.identity;
		stick.CalculateJSPositionUsingDirection();
		Near(Vector3.right, Player.transform.up);
		// Reflection reads the private field direction, so renaming that field breaks this test.
		Near(Vector3.right, (Vector2)typeof(Player_Movement).GetField("direction", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Player));
	}

	[Fact]
	public void Player_RunsForward_AndDashes()
	{
		var start = Player.transform.position;
		Run(1);
		// Speed 2 over 50 frames of 0.02 s moves the player 2 units up.
		Near(start + Vector3.up * 2, Player.transform.position);
		Player.speed = 0;
		start = Player.transform.position;
		Player.DashDummy();
		Run(0.1f);
		// At 12 units a second, 0.1 s of dash covers 1.2 units; by 0.5 s the dash has stopped at
		// its 3 units.
		Near(start + Vector3.up * 1.2f, Player.transform.position, 0.25f);
		Run(0.4f);
		Near(start + Vector3.up * 3, Player.transform.position);
	}

	[Fact]
	public void Camera_EasesTowardThePlayer()
	{
		Player.speed = 0;
		Player.transform.position = new Vector3(5, 5);
		var camera = Find<Camera_Movement>().transform;
		var from = camera.position;
		Run(FrameLength);
		// One frame moves the camera by speed × deltaTime = 0.04 of its gap to the player in x and
		// y, leaving z unchanged.
		float step = 2 * FrameLength;
		Near(new Vector3(from.x + (5 - from.x) * step, from.y + (5 - from.y) * step, from.z), camera.position, 0.001f);
	}

	[Fact]
	public void Gun_FiresALaserEachInterval_AlongItsUp_AndTurns()
	{
		var gun = Find<Spawn_Laser_Bullets>().transform;
		var laser = Find<Laser_Movement>();
		Assert.Equal(1, Updater.enemiesAlive);
		Run(1);
		// The first laser has flown at 3 units a second for 1 s.
		Near(gun.position + Vector3.up * 3, laser.transform.position);
		// The gun has turned at 30 degrees a second for 51 frames: the constructor's one frame and
		// Run(1)'s 50.
		Near(Quaternion.Euler(new Vector3(0, 0, 30 * 1.02f)) * Vector3.up, gun.up);
		Run(1.1f);
		// By 2.12 s the gun has fired again.
		Assert.Equal(2, Updater.enemiesAlive);
	}

	[Fact]
	public void Laser_BouncesOffAWall_ButNotOffOtherTags()
	{
		Run(FrameLength);
		var laser = Find<Laser_Movement>();
		// A wall normal of −up flips the laser downward, while an Obstacle leaves its direction,
		// the laser itself and the player alone.
		Hit(laser, "Wall", -Vector2.up);
		Near(-Vector3.up, laser.laserDirection);
		Hit(laser, "Obstacle", Vector2.up);
		Near(-Vector3.up, laser.laserDirection);
		Assert.Equal(1, Updater.enemiesAlive);
		Assert.True(Player.gameObject.activeSelf);
	}

	[Fact]
	public void LaserHittingTheTrail_Scores_Explodes_AndIsGone()
	{
		// After 2.1 s two lasers are alive.
		Run(2.1f);
		Hit(Find<Laser_Movement>(), "PlayerTrail");
		Assert.Equal(1, Updater.enemiesAlive);
		// The first trail kill scores 2 and shows "+2"; the second, made while +N still shows,
		// brings the score to 3 and +N to "+3".
		Assert.Equal("Score: 2", Score.scoreText.text);
		Assert.Equal("+2", Score.IncreaseInScoreText.text);
		// A frame passes between kills because Destroy only acts at the end of a frame, and until
		// then Find would return the same laser.
		Run(FrameLength);
		Hit(Find<Laser_Movement>(), "PlayerTrail");
		Assert.Equal("Score: 3", Score.scoreText.text);
		Assert.Equal("+3", Score.IncreaseInScoreText.text);
		Run(FrameLength);
		Assert.Null(GameObject.FindGameObjectWithTag("Laser"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("EnemyExplosion"));
		// The explosion copy is gone 5.2 s later.
		Run(5.2f);
		Assert.Null(GameObject.FindGameObjectWithTag("EnemyExplosion"));
	}

	[Fact]
	public void PlusN_AddsUpWhileItShows_AndStartsAfreshAfterItsFade()
	{
		Run(2.1f);
		var text = Score.IncreaseInScoreText;
		Hit(Find<Laser_Movement>(), "PlayerTrail");
		Run(0.12f);
		// At 0.12 s into a 0.25 s fade-in, the alpha is about halfway.
		Assert.InRange(text.color.a, 0.4f, 0.6f);
		Run(1);
		// By 1.12 s after the kill, the 1 s of fading in and out is over.
		Assert.InRange(text.color.a, 0, 0.05f);
		Hit(Find<Laser_Movement>(), "PlayerTrail");
		// After the fade, +N restarts at "+1"; a kill 0.9 s later, while the text still shows,
		// adds up to "+2".
		Assert.Equal("+1", text.text);
		Run(0.9f);
		Hit(Find<Laser_Movement>(), "PlayerTrail");
		Assert.Equal("+2", text.text);
	}

	[Fact]
	public void Trail_HoldsTheLastSecondOfThePath_UnderItsOwnerTag()
	{
		Run(2);
		var edge = Find<EdgeCollider2D>();
		Assert.Equal("PlayerTrail", edge.tag);
		Assert.Equal(edge.GetComponent<LineRenderer>().positionCount, edge.points.Length);
		// The trail keeps 1 s of path, so at speed 2 its first point lies 2 units behind the
		// player and its last point sits on the player.
		Near(Player.transform.position, edge.points.Last(), 0.1f);
		Near(Player.transform.position - Vector3.up * 2, edge.points[0], 0.1f);
	}

	[Fact]
	public void LaserHittingThePlayer_EndsTheGame()
	{
		bool over = false;
		Find<UI_Manager>().BroadcastGameOver.AddListener(() => over = true);
		var player = Player;
		Hit(Find<Laser_Movement>(), "Player");
		Assert.False(player.gameObject.activeSelf);
		// No live object carries PlayerTrail once the player is hit: the child trail lies inside
		// the inactive player, and the separate edge object must no longer be live either.
		Assert.Null(GameObject.FindGameObjectWithTag("PlayerTrail"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("PlayerExplosion"));
		Assert.True(Find<UI_Manager>().GameOverPanel.gameObject.activeSelf);
		Assert.True(over);
	}

	[Fact]
	public void Player_DiesOnAnObstacle_NotOnAWall()
	{
		var player = Player;
		Hit(player, "Wall");
		Assert.True(player.gameObject.activeSelf);
		Hit(player, "Obstacle");
		Assert.False(player.gameObject.activeSelf);
		Assert.True(Find<UI_Manager>().GameOverPanel.gameObject.activeSelf);
	}

	[Fact]
	public void Retry_LoadsTheGameAfresh()
	{
		Run(2.1f);
		Hit(Find<Laser_Movement>(), "PlayerTrail");
		var old = Player;
		Hit(Find<Laser_Movement>(), "Player");
		Find<UI_Manager>().OnRetryButtonClicked();
		// Retry reloads the scene, so the laser is gone, the player is a new object and the panel
		// is hidden.
		Assert.Null(Find<Laser_Movement>());
		Assert.NotSame(old, Player);
		Assert.False(Find<UI_Manager>().GameOverPanel.gameObject.activeSelf);
		// One frame lets the new scene's Start methods run before the drag.
		Run(FrameLength);
		Drag(400, 400);
		Near(Vector3.right, Player.transform.up);
		Hit(Find<Laser_Movement>(), "PlayerTrail");
		// The score starts over, so one kill reads 1.
		Assert.Equal("Score: 1", Score.scoreText.text);
	}

	[Fact]
	public void Pause_StopsGameTime_NotTheGun_AndResumes()
	{
		bool paused = false, resumed = false;
		Updater.BroadcastGamePaused.AddListener(() => paused = true);
		Updater.BroadcastGameResumed.AddListener(() => resumed = true);
		var pause = Find<PauseAndPlayButton>();
		var laser = Find<Laser_Movement>().transform;
		pause.PauseButtonClicked();
		// Pausing sets Time.timeScale to 0.
		Assert.True(paused && pause.PauseMenu.activeSelf && Time.timeScale == 0);
		var at = laser.position;
		Run(2.1f);
		// With timeScale 0 game time stands still, so the laser doesn't move at all, yet after 2.1
		// s of real time a second laser is alive.
		Near(at, laser.position, 0);
		Assert.Equal(2, Updater.enemiesAlive);
		pause.PlayButtonClicked();
		Assert.True(resumed && !pause.PauseMenu.activeSelf && Time.timeScale == 1);
	}

	[Fact]
	public void ShowAd_ShowsTheBanner()
	{
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		Find<Ad_Controller>().ShowAd();
		// The console is restored before the assert, so a failure does not leave the output
		// captured.
		Console.SetOut(console);
		Assert.Contains("Ad shown: bannerAd", output.ToString());
	}

	[Fact]
	public void NodeChain_LinksTheNodesBothWays_AndDrawsThroughThem()
	{
		var chain = Find<Node_Creator>().transform;
		var nodes = chain.GetComponentsInChildren<NodeInfo>();
		// The three nodes link both ways with null at the ends, and the line passes through their
		// positions in order.
		Assert.Equal(new[] { null, nodes[0], nodes[1] }, nodes.Select(n => n.previousNode));
		Assert.Equal(new[] { nodes[1], nodes[2], null }, nodes.Select(n => n.nextNode));
		var line = chain.GetComponent<LineRenderer>();
		Assert.Equal(nodes.Select(n => n.transform.position), Enumerable.Range(0, line.positionCount).Select(line.GetPosition));
	}

	[Fact]
	public void NodeChain_OfTwoNodes()
	{
		var chain = new GameObject("Chain");
		for (int i = 0; i < 2; ++i)
		{
			new GameObject("Node", typeof(NodeInfo)).transform.SetParent(chain.transform);
		}
		chain.AddComponent<Ray_Chain_Creator>();
		var nodes = chain.GetComponentsInChildren<NodeInfo>();
		chain.AddComponent<Node_Creator>().node = nodes[0];
		// Components added to a live object get OnEnable at once, but their Start waits for the
		// next frame, which this Run provides.
		Run(FrameLength);
		Assert.Same(nodes[1], nodes[0].nextNode);
		Assert.Same(nodes[0], nodes[1].previousNode);
		Assert.Equal(2, chain.GetComponent<LineRenderer>().positionCount);
	}

	[Fact]
	public void StraightLine_IsCentredOnTheObjectAlongItsUp()
	{
		var beam = Find<Straight_Line>().transform;
		// Speed is set to 0 so that the beam's up read below matches the direction the line was
		// drawn from.
		beam.GetComponent<Object_Rotator>().speed = 0;
		Run(FrameLength);
		var line = beam.GetComponent<LineRenderer>();
		Near(beam.position + beam.up * 2, line.GetPosition(0));
		Near(beam.position - beam.up * 2, line.GetPosition(1));
	}

	[Fact]
	public void Enemy_ClosesInOnItsTarget_UntilMinDist()
	{
		Player.speed = 0;
		var enemy = Find<Enemy_AI>().transform;
		float distance = Vector3.Distance(enemy.position, Player.transform.position);
		Run(1);
		// At moveSpeed 1 the distance drops by 1 in 1 s, and the enemy's right points at the
		// player.
		Assert.Equal(distance - 1, Vector3.Distance(enemy.position, Player.transform.position), 3);
		Near(((Vector2)(Player.transform.position - enemy.position)).normalized, enemy.right);
		enemy.position = Player.transform.position + new Vector3(0.5f, 0);
		Run(FrameLength);
		// Being 0.5 units off is within minDist 1, so the enemy must not move at all.
		Near(Player.transform.position + new Vector3(0.5f, 0), enemy.position, 0);
	}

	[Fact]
	public void Detectors_MeasureSpeed_AndItsChangePerSecond()
	{
		Run(0.1f);
		Assert.Equal(2, Find<Velocity_Detector>().velocity, 3);
		Assert.Equal(0, Find<Acceleration_Detector>().acceleration, 1);
		Player.speed = 3;
		Run(FrameLength);
		Assert.Equal(3, Find<Velocity_Detector>().velocity, 3);
		// Going from speed 2 to 3 in one 0.02 s frame is an acceleration of 1 / 0.02 = 50.
		Assert.Equal(50, Find<Acceleration_Detector>().acceleration, 1);
	}
}
