/*
 * Stand-in for the rest of the Unity engine that the scripts use: time, input, log, the camera,
 * lines, bodies and collisions (UnityEngine), events, scenes, UI graphics and pointer events. The
 * host sets the input, delivers collisions with SendMessage and calls the buttons' methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class Time
	{
		internal static double realtime;

		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Application
	{
		public static event Action quitting;
		public static void Quit() => quitting?.Invoke();
	}

	/// <summary>State that the host sets: the touches on the screen and the mouse, in pixels.</summary>
	public static class Input
	{
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static Vector3 mousePosition { get; set; }
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>An orthographic camera looking along z: the screen's centre shows the camera's x and
	/// y, and orthographicSize world units lie between the centre and the top edge.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;
		public int pixelWidth = 1080, pixelHeight = 1920;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = 2 * orthographicSize / pixelHeight;
			var centre = transform.position;
			return new Vector3(centre.x + (position.x - pixelWidth / 2f) * unit, centre.y + (position.y - pixelHeight / 2f) * unit, centre.z + position.z);
		}
	}

	/// <summary>Keeps the points of a line; draws nothing.</summary>
	public class LineRenderer : Component
	{
		Vector3[] points = new Vector3[2];

		public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
		public void SetPosition(int index, Vector3 position) => points[index] = position;
		public Vector3 GetPosition(int index) => points[index];
	}

	public class EdgeCollider2D : Component
	{
		public Vector2[] points = new Vector2[0];
	}

	public class Rigidbody2D : Component
	{
		public void MovePosition(Vector2 position) => transform.position = position;
	}

	/// <summary>A body of mass 1 whose velocity the frame loop applies.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
	}

	/// <summary>Made by the host when it delivers a collision.</summary>
	public class Collision2D
	{
		public Transform transform;
		public ContactPoint2D[] contacts = new ContactPoint2D[0];
	}

	public struct ContactPoint2D
	{
		public Vector2 normal;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public static class RectTransformUtility
	{
		/// <summary>On an overlay canvas a screen point needs no camera: the point beside the rect's pivot.</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Quaternion.Inverse(rect.rotation) * ((Vector3)screenPoint - rect.position);
			return true;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		event UnityAction calls;

		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>For the host: what builds each scene, by build index.</summary>
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

		/// <summary>Destroys the current scene's objects and builds the scene of that index.</summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			foreach (var root in GameObject.all.Where(g => g.transform.parent == null && !g.prefab).ToList())
				Object.DestroyNow(root);
			GameObject.all.Clear();
			Host.doomed.Clear();
			scenes[sceneBuildIndex]();
		}

		public static void LoadSceneAsync(int sceneBuildIndex) => LoadScene(sceneBuildIndex);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Component
	{
		public Color color = Color.white;
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Image : Graphic { }

	public class Text : Graphic
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>A pointer event as the host delivers it, in screen pixels.</summary>
	public class PointerEventData
	{
		public Vector2 position;
		public Camera pressEventCamera;
	}

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}
