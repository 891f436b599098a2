/*
 * Draws the path that this object has moved along in the last `time` seconds as a trail, with a 2D
 * edge collider along the same points, so that touching the trail is a collision. The trail stands
 * on an object of its own that carries this object's tag.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrailRendererWith2DCollider : MonoBehaviour
{
	public float time = 1f;
	public float minVertexDistance = 0.1f;

	GameObject trail;
	LineRenderer line;
	EdgeCollider2D edge;
	List<Vector2> points = new List<Vector2>();
	List<float> pointTimes = new List<float>();

	// Start is called before the first frame update
	void Start()
	{
		trail = new GameObject(name + " Trail");
		trail.tag = tag;
		line = trail.AddComponent<LineRenderer>();
		edge = trail.AddComponent<EdgeCollider2D>();
	}

	// Update is called once per frame
	void Update()
	{
		while (pointTimes.Count > 0 && Time.time - pointTimes[0] > time)
		{
			points.RemoveAt(0);
			pointTimes.RemoveAt(0);
		}
		if (points.Count == 0 || Vector2.Distance(points[points.Count - 1], transform.position) >= minVertexDistance)
		{
			points.Add(transform.position);
			pointTimes.Add(Time.time);
		}
		line.positionCount = points.Count;
		for (int i = 0; i < points.Count; ++i)
		{
			line.SetPosition(i, points[i]);
		}
		edge.points = points.ToArray();
	}

	public void DestroyTrail()
	{
		Destroy(trail);
	}
}
