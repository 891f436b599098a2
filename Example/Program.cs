/*
 * The host's part: loads the menu and plays one short fixed session as a player, and the physics,
 * would, printing after each step what the screen would show. Quit ends the run. The tests drive
 * the scenes through the same helpers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.Console;

public static class Program
{
	public const float FrameLength = 0.02f;

	public static void Main()
	{
		bool running = true;
		// Quitting clears the flag, so the last line can tell whether Quit_Button ended the run.
		Application.quitting += () => running = false;
		// Registration must come first, because LoadScene looks up the builders that Register puts
		// into SceneManager.scenes.
		Scenes.Register();
		SceneManager.LoadScene(0);
		WriteLine("menu: Play, Quit");

		Find<Play_Button>().LoadScene(1);
		// 0.1 s is five frames, and the first of them runs each new component's Start before its
		// Update.
		Run(0.1f);
		ShowGame("play");
		WriteLine($"  node chain line: {Line(Find<Ray_Chain_Creator>().GetComponent<LineRenderer>())}");

		var joystick = Find<Joystick_Controller_Position>();
		// The press at (300, 400) places the floating stick there, and the drag 100 pixels to the
		// right turns the player to face right, as the joystick test expects.
		joystick.OnPointerDown(Pointer(300, 400));
		joystick.OnDrag(Pointer(400, 400));
		Run(0.1f);
		ShowGame("drag the joystick to the right");
		Find<JS_Image_Script>().CalculateJSPositionUsingDirection();
		// On release the stick leaves the touch point, and the printed position shows where it
		// went.
		joystick.OnPointerUp(Pointer(400, 400));
		WriteLine($"let go: stick moved to {Find<JS_Image_Script>().transform.position}");
		Run(3);
		ShowGame("3 s later");
		WriteLine($"  beam line: {Line(Find<Straight_Line>().GetComponent<LineRenderer>())}");
		// With dashDistance 3 and dashSpeed 12 the dash lasts 0.25 s, which fits well within the
		// next 0.5 s run.
		Find<Player_Movement>().DashDummy();
		Run(0.5f);
		ShowGame("dash");

		var laser = Find<Laser_Movement>();
		var before = laser.laserDirection;
		// A normal of −up, as from the wall above, sends the laser's direction back down in the
		// bounce test.
		Hit(laser.gameObject, GameObject.FindGameObjectWithTag("Wall"), -Vector2.up);
		WriteLine($"a laser hits a wall: its direction {before} becomes {laser.laserDirection}");
		Hit(laser.gameObject, PlayerTrail(), Vector2.up);
		Run(0.2f);
		ShowGame("a laser hits the trail");
		// Destroy takes effect only at the end of a frame, so the 0.2 s run above is what lets
		// Find skip the first laser, now gone, and pick up another.
		Hit(Find<Laser_Movement>().gameObject, PlayerTrail(), Vector2.up);
		Run(0.2f);
		ShowGame("another, while the first +N shows");
		// fadeIn 0.25 s plus fadeOut 0.75 s comes to 1 s, so after 2 s the +N text should have
		// faded out.
		Run(2);
		ShowGame("2 s later");

		var pause = Find<PauseAndPlayButton>();
		// Pausing sets Time.timeScale to 0, so frames still add real time but game time and
		// deltaTime stay put, and moving objects freeze.
		pause.PauseButtonClicked();
		Run(2);
		ShowGame("pause, 2 s");
		pause.PlayButtonClicked();
		Run(0.1f);
		ShowGame("play");
		Find<Ad_Controller>().ShowAd();

		Hit(Find<Laser_Movement>().gameObject, GameObject.FindGameObjectWithTag("Player"), Vector2.up);
		Run(0.1f);
		ShowGame("a laser hits the player");
		Find<UI_Manager>().OnRetryButtonClicked();
		// Run(2.1f) is 105 frames, past the 2 s firing interval of the freshly built gun.
		Run(2.1f);
		Hit(Find<Laser_Movement>().gameObject, PlayerTrail(), Vector2.up);
		Run(0.1f);
		ShowGame("retry, and a kill");

		// Loading the menu again brings back a Play_Button, which this time opens the swing mode.
		SceneManager.LoadScene(0);
		Find<Play_Button>().LoadScene(2);
		Run(0.1f);
		ShowSwing("swing mode");
		var throwable = Find<Object_Whirler>().throwable;
		// The touch goes 1 world unit to the +x side of the throwable, turned into pixels by
		// ScreenPoint.
		var touch = ScreenPoint(throwable.position + new Vector3(1, 0));
		Touch(touch, TouchPhase.Began);
		Run(FrameLength);
		// Holding the touch Stationary for 1 s means 50 frames.
		Touch(touch, TouchPhase.Stationary);
		Run(1);
		ShowSwing("hold a touch beside the throwable for 1 s");
		Touch(touch, TouchPhase.Ended);
		Run(FrameLength);
		// Input.touches keeps whatever was last set, so without clearing it the Ended touch would
		// be read again on every following frame.
		Input.touches = new Touch[0];
		Run(0.5f);
		ShowSwing("let go, 0.5 s");

		var stick = Find<VirtualJoystick>();
		// On the fixed joystick a press at (400, 250) alone sets the direction to the right, so
		// the 1 s run already pushes the body.
		stick.OnPointerDown(Pointer(400, 250));
		Run(1);
		WriteLine($"drag the fixed joystick: direction {stick.InputDirection}, knob {stick.jsImg.rectTransform.anchoredPosition}, body {Find<PlayerMovement>().transform.position}");
		stick.OnPointerUp(Pointer(400, 250));

		SceneManager.LoadScene(0);
		Find<Quit_Button>().Quit();
		WriteLine(running ? "quit: still running" : "quit: the run ends");
	}

	/// <summary>
	/// Returns null when no live object has the component, since destroyed, inactive and prefab
	/// objects are skipped; a destroyed object is still found until the end of the frame in which
	/// its Destroy falls due.
	/// </summary>
	public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

	public static void Run(float seconds)
	{
		// Rounding the frame count keeps an inexact float quotient from losing a frame: 0.1 / 0.02
		// gives 5 frames and 2.1 / 0.02 gives 105.
		for (int i = 0; i < System.Math.Round(seconds / FrameLength); ++i)
		{
			// Each frame is a fixed 0.02 s of real time, while game time advances by that amount
			// times Time.timeScale.
			Host.Frame(FrameLength);
		}
	}

	/// <summary>
	/// Only the position is filled in.
	/// </summary>
	public static PointerEventData Pointer(float x, float y) => new PointerEventData { position = new Vector2(x, y) };

	/// <summary>
	/// Replaces every touch with this single one.
	/// </summary>
	public static void Touch(Vector2 position, TouchPhase phase) => Input.touches = new[] { new Touch { position = position, phase = phase } };

	/// <summary>The object that the player's trail collides as.</summary>
	static GameObject PlayerTrail() => Find<EdgeCollider2D>().gameObject;

	/// <summary>Delivers a collision to both objects, as the physics would.</summary>
	public static void Hit(GameObject a, GameObject b, Vector2 normal)
	{
		// Each side's handler gets the other side's transform and a normal pointing the opposite
		// way; SendMessage reaches handlers of any access, and a component without
		// OnCollisionEnter2D is passed over.
		a.SendMessage("OnCollisionEnter2D", new Collision2D { transform = b.transform, contacts = new[] { new ContactPoint2D { normal = normal } } });
		b.SendMessage("OnCollisionEnter2D", new Collision2D { transform = a.transform, contacts = new[] { new ContactPoint2D { normal = -normal } } });
	}

	/// <summary>Where the main camera shows a world point, in pixels.</summary>
	public static Vector2 ScreenPoint(Vector3 world)
	{
		var camera = Camera.main;
		// unit is world units per pixel for an orthographic camera: with orthographicSize 5 and
		// pixelHeight 1000 it is 0.01, so a point 1 unit right of the camera lands 100 pixels
		// right of the screen's centre, and the Vector2 cast drops z.
		float unit = 2 * camera.orthographicSize / camera.pixelHeight;
		return new Vector2(camera.pixelWidth / 2f, camera.pixelHeight / 2f) + (Vector2)(world - camera.transform.position) / unit;
	}

	static string Line(LineRenderer line)
	{
		var points = new string[line.positionCount];
		for (int i = 0; i < points.Length; ++i)
		{
			// The cast to Vector2 drops z from each point.
			points[i] = ((Vector2)line.GetPosition(i)).ToString();
		}
		return string.Join(" - ", points);
	}

	static void ShowGame(string step)
	{
		var score = Find<Score_Manager>();
		var player = Find<Player_Movement>();
		// A dead player's object is inactive and Find skips inactive objects, so this reads
		// "player gone"; heading is in degrees counterclockwise from up.
		string playerText = player == null ? "player gone" : $"player at {(Vector2)player.transform.position}, heading {Vector2.SignedAngle(Vector2.up, player.transform.up):F0}, speed {player.GetComponent<Velocity_Detector>().velocity:F2}";
		WriteLine($"{step}: {score.scoreText.text} | \"{score.IncreaseInScoreText.text}\" alpha {score.IncreaseInScoreText.color.a:F2} | {playerText}"
			+ $" | lasers alive {Find<Updater>().enemiesAlive} | camera at {(Vector2)Camera.main.transform.position} | enemy at {(Vector2)Find<Enemy_AI>().transform.position}"
			+ $" | game over panel {Shown(Find<UI_Manager>().GameOverPanel.gameObject)} | pause menu {Shown(Find<PauseAndPlayButton>().PauseMenu)}");
	}

	static void ShowSwing(string step)
	{
		var pivot = Find<Hold_Drag>();
		WriteLine($"{step}: angle text \"{pivot.text.text}\" | pivot at {(Vector2)pivot.transform.position} | throwable at {(Vector2)Find<Object_Whirler>().throwable.position}"
			+ $" | line {Line(pivot.GetComponent<LineRenderer>())} | range sprite {Shown(pivot.rangeReferenceSprite)} | camera follows {Find<Camera_Movement>().target.name}");
	}

	/// <summary>
	/// activeSelf reads the object's own flag, not whether a parent hides it.
	/// </summary>
	static string Shown(GameObject gameObject) => gameObject.activeSelf ? "shown" : "hidden";
}
