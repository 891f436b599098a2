/*
 * Checks the swing mode through screen touches: Touch turns a world point into pixels, holds that
 * touch for one frame and returns the world point the pixels map back to. The constructor stops
 * the camera from following, so a world point keeps its pixels from one frame to the next, and
 * runs one frame so each Start has run.
 */
using UnityEngine;
using Xunit;

public class SwingTests : SceneTest
{
	public SwingTests() : base(2)
	{
		Find<Camera_Movement>().speed = 0;
		Run(FrameLength);
	}

	static Hold_Drag Pivot => Find<Hold_Drag>();
	static Object_Whirler Whirler => Find<Object_Whirler>();
	static Transform Throwable => Find<Object_Whirler>().throwable;

	/// <summary>Touches the screen where the world point shows, for one frame.</summary>
	static Vector3 Touch(Vector3 world, TouchPhase phase)
	{
		var screen = Program.ScreenPoint(world);
		Program.Touch(screen, phase);
		Run(FrameLength);
		return Camera.main.ScreenToWorldPoint(screen);
	}

	[Fact]
	public void TouchInRange_HoldsTheThrowable_AndItsEndFlingsIt()
	{
		var touched = Touch(Throwable.position - Throwable.right, TouchPhase.Began);
		// The pivot moves to the touch point, and a touch on the throwable's left gives direction
		// −1, hides the range sprite and sends the camera to the pivot.
		Near((Vector2)touched, Pivot.transform.position);
		Assert.Equal(-1, Whirler.direction);
		Assert.False(Pivot.rangeReferenceSprite.activeSelf);
		Assert.Same(Pivot.transform, Find<Camera_Movement>().target);
		float angle = Vector2.SignedAngle(touched - Throwable.position, Throwable.up);
		// The angle text is the signed angle from touch − throwable to the throwable's up, rounded
		// to 2 places.
		Assert.Equal(angle, float.Parse(Pivot.text.text), 2);
		float radius = Vector3.Distance(Pivot.transform.position, Throwable.position);
		var held = Throwable.position;
		Touch(touched, TouchPhase.Stationary);
		// While held, the throwable circles the pivot at a fixed radius.
		Assert.Equal(radius, Vector3.Distance(Pivot.transform.position, Throwable.position), 3);
		Assert.NotEqual(held, Throwable.position);

		Touch(touched, TouchPhase.Ended);
		Assert.Equal(0, Whirler.direction);
		Assert.Same(Throwable, Find<Camera_Movement>().target);
		Assert.True(Pivot.rangeReferenceSprite.activeSelf);
		// The touches are cleared so the Ended touch is not read again.
		Input.touches = new UnityEngine.Touch[0];
		var from = Throwable.position;
		var heading = Throwable.up;
		Run(0.5f);
		// Once released, the throwable flies straight along its last up at linearSpeed.
		Near(from + heading * Whirler.linearSpeed * 0.5f, Throwable.position);
		var line = Pivot.GetComponent<LineRenderer>();
		Near(Pivot.transform.position, line.GetPosition(0));
		Near(Throwable.position, line.GetPosition(1));
	}

	[Fact]
	public void TouchOnTheThrowablesRight_SpinsTheOtherWay()
	{
		Whirler.direction = 0;
		Touch(Throwable.position + Throwable.right, TouchPhase.Began);
		Assert.Equal(1, Whirler.direction);
	}

	[Fact]
	public void TouchOutOfRange_MovesNothing_ButItsEndStillReleases()
	{
		// The test treats this offset as out of range: the pivot stays at the origin and the
		// whirler keeps its starting direction of 1.
		Touch(Throwable.position + new Vector3(3, 3), TouchPhase.Began);
		Near(Vector3.zero, Pivot.transform.position);
		Assert.True(Pivot.rangeReferenceSprite.activeSelf);
		Assert.Equal(1, Whirler.direction);
		Touch(Throwable.position + new Vector3(3, 3), TouchPhase.Ended);
		Assert.Equal(0, Whirler.direction);
	}

	[Fact]
	public void MeasureAngle_IsSigned_AndTheAlternativeIsNot()
	{
		var measure = Find<Angle_Measure>();
		// From (1, 1), the vector to (3, 1) is (2, 0) and the vector to (1, 3) is (0, 2), a
		// quarter turn: +90 one way and −90 the other, while the alternative gives 90 either way.
		Assert.Equal(90, measure.MeasureAngle(new Vector2(3, 1), new Vector2(1, 3), new Vector2(1, 1)), 3);
		Assert.Equal(-90, measure.MeasureAngle(new Vector2(1, 3), new Vector2(3, 1), new Vector2(1, 1)), 3);
		Assert.Equal(90, measure.MeasureAnglev2(new Vector2(1, 3), new Vector2(3, 1), new Vector2(1, 1)), 3);
	}

	[Fact]
	public void FixedJoystick_GivesADirection_PushesTheBody_AndResets()
	{
		var stick = Find<VirtualJoystick>();
		var body = Find<PlayerMovement>().GetComponent<Rigidbody>();
		stick.OnPointerDown(Pointer(400, 250));
		// A press at (400, 250) gives a direction to the right and puts the knob at (100, 0).
		Near(Vector3.right, stick.InputDirection);
		Near(new Vector3(100, 0), stick.jsImg.rectTransform.anchoredPosition);
		stick.OnDrag(Pointer(1000, 1000));
		// A far drag gives (1, 0, 1) normalized, so the screen's up appears in z.
		Near(new Vector3(1, 0, 1).normalized, stick.InputDirection);
		var from = body.transform.position;
		Run(1);
		Near(stick.InputDirection, body.velocity.normalized);
		Near(stick.InputDirection, (body.transform.position - from).normalized);
		stick.OnPointerUp(Pointer(400, 250));
		Near(Vector3.zero, stick.InputDirection);
		Near(Vector3.zero, stick.jsImg.rectTransform.anchoredPosition);
	}
}
