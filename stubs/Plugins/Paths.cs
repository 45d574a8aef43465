// Stand-ins for the iTween and Mega shapes plugins: paths as lists of points, followed in
// straight lines between them.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Moves an object along a path over "time" seconds, looping, facing along the path.
public class iTween : MonoBehaviour {
	public enum EaseType { linear }

	Vector3[] path;
	float time;
	float elapsed;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.path = (Vector3[])args["path"];
		tween.time = Convert.ToSingle(args["time"]);
	}

	void Update () {
		elapsed += Time.deltaTime;
		int segment = 0;
		Vector3 position = Polyline.At(path, elapsed % time / time, ref segment);
		transform.rotation = Quaternion.LookRotation(path[segment + 1] - path[segment]);
		transform.position = position;
	}
}

public class iTweenPath : MonoBehaviour {
	public string pathName = string.Empty;
	public List<Vector3> nodes = new List<Vector3>();

	public static Vector3[] GetPath (string requestedName) {
		foreach (iTweenPath path in (iTweenPath[])FindObjectsOfType(typeof(iTweenPath))) {
			if (path.pathName == requestedName) {
				return path.nodes.ToArray();
			}
		}
		return null;
	}
}

public class MegaShape : MonoBehaviour {
	public List<MegaSpline> splines = new List<MegaSpline>();

	// The nearest point of the first spline, in world space; alpha is its fraction of the length.
	public Vector3 FindNearestPointWorld (Vector3 position, int iterations, ref int segment, ref Vector3 tangent, ref float alpha) {
		Vector3 local = transform.InverseTransformPoint(position);
		IList<Vector3> points = splines[0].points;
		float best = float.MaxValue, walked = 0f, length = Polyline.Length(points);
		Vector3 nearest = points[0];
		for (int i = 0; i + 1 < points.Count; i++) {
			Vector3 along = points[i + 1] - points[i];
			float t = Mathf.Clamp01(Vector3.Dot(local - points[i], along) / Vector3.Dot(along, along));
			Vector3 p = points[i] + along * t;
			if ((p - local).magnitude < best) {
				best = (p - local).magnitude;
				nearest = p;
				segment = i;
				tangent = along.normalized;
				alpha = (walked + along.magnitude * t) / length;
			}
			walked += along.magnitude;
		}
		return transform.position + transform.rotation * nearest;
	}
}

public class MegaSpline {
	public List<Vector3> points = new List<Vector3>();

	public Vector3 InterpCurve3D (float alpha, bool type, ref int segment) { return Polyline.At(points, alpha, ref segment); }
}

// Moves its object along its shape while animate is on; distance is how far along it has gone.
public class MegaPathFollow : MonoBehaviour {
	public MegaShape path;
	public float distance;
	public float speed = 10f;
	public bool animate = true;

	void Update () {
		if (animate) {
			distance += speed * Time.deltaTime;
			int segment = 0;
			float length = Polyline.Length(path.splines[0].points);
			transform.position = path.transform.position + path.transform.rotation * path.splines[0].InterpCurve3D(distance % length / length, true, ref segment);
		}
	}
}

static class Polyline {
	public static float Length (IList<Vector3> points) {
		float length = 0f;
		for (int i = 0; i + 1 < points.Count; i++) {
			length += (points[i + 1] - points[i]).magnitude;
		}
		return length;
	}

	// The point at a fraction of the length, and the segment that holds it.
	public static Vector3 At (IList<Vector3> points, float alpha, ref int segment) {
		float left = Mathf.Clamp01(alpha) * Length(points);
		for (segment = 0; segment + 2 < points.Count; segment++) {
			float step = (points[segment + 1] - points[segment]).magnitude;
			if (left <= step) {
				break;
			}
			left -= step;
		}
		float last = (points[segment + 1] - points[segment]).magnitude;
		return Vector3.Lerp(points[segment], points[segment + 1], last > 0f ? left / last : 0f);
	}
}
