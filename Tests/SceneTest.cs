using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the scenes of Example/ and drives them as the host does.</summary>
public abstract class SceneTest
{
	protected const float FrameLength = 0.02f;

	protected SceneTest(int scene)
	{
		Scenes.Register();
		Time.timeScale = 1;
		Input.touches = new Touch[0];
		SceneManager.LoadScene(scene);
	}

	protected static void Run(float seconds)
	{
		for (int i = 0; i < System.Math.Round(seconds / FrameLength); ++i)
		{
			Host.Frame(FrameLength);
		}
	}

	protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

	protected static void Hit(Component target, string otherTag, Vector2 normal = default) =>
		target.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { transform = GameObject.FindGameObjectWithTag(otherTag).transform, contacts = new[] { new ContactPoint2D { normal = normal } } });

	protected static PointerEventData Pointer(float x, float y) => new PointerEventData { position = new Vector2(x, y) };

	protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
		Assert.True(Vector3.Distance(expected, actual) <= tolerance, $"expected {expected}, got {actual}");
}
