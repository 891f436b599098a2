/*
 * Base of the test classes: loads one scene after resetting the static state an earlier test
 * leaves behind, and passes its helpers through to Program so tests drive frames, pointers and
 * collisions as the host does. Parallel runs are off because every scene shares static state, such
 * as the object list, time and touches.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the scenes of Example/ and drives them as the host does.</summary>
public abstract class SceneTest
{
	protected const float FrameLength = Program.FrameLength;

	protected SceneTest(int scene)
	{
		Scenes.Register();
		// Time.timeScale and Input.touches are static, so a pause or a touch from an earlier test
		// would otherwise carry over.
		Time.timeScale = 1;
		Input.touches = new Touch[0];
		SceneManager.LoadScene(scene);
	}

	protected static void Run(float seconds) => Program.Run(seconds);

	protected static T Find<T>() where T : Object => Program.Find<T>();

	protected static void Hit(Component target, string otherTag, Vector2 normal = default) =>
		Program.Hit(target.gameObject, GameObject.FindGameObjectWithTag(otherTag), normal);

	protected static PointerEventData Pointer(float x, float y) => Program.Pointer(x, y);

	protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
		Assert.True(Vector3.Distance(expected, actual) <= tolerance, $"expected {expected}, got {actual}");
}
