// Stand-in for the Unity engine's built-in components and assets: Camera, colliders and Physics.Raycast,
// renderers, materials, textures, audio, lights and skybox. They keep their state; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		// The enabled camera tagged MainCamera on an active object.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Screen point (pixels, origin bottom left) to a ray from a perspective camera.
		public Ray ScreenPointToRay(Vector3 p)
		{
			float nx = 2f * p.x / Screen.width - 1f;
			float ny = 2f * p.y / Screen.height - 1f;
			float t = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			Vector3 local = new Vector3(nx * t * aspect, ny * t, 1f);
			// The ray starts at the camera's position in this stub, whereas Unity starts it on the
			// near clip plane and uses the camera's pixel rectangle rather than the whole screen.
			return new Ray(transform.position, transform.rotation * local);
		}

		// World point to screen pixels (z = distance along the view), the inverse of ScreenPointToRay.
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = transform.rotation.inverse * (w - transform.position);
			float t = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			// A point behind the camera, or less than 1e-5 in front of it, gives (-1, -1, z) in
			// this stub, whereas Unity still projects it to screen coordinates.
			if (l.z <= 1e-5f) return new Vector3(-1, -1, l.z);
			float nx = l.x / (l.z * t * aspect), ny = l.y / (l.z * t);
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, l.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;

		internal virtual bool Hit(Ray ray, out float distance) { distance = 0; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// Slab test in the collider's local space.
		internal override bool Hit(Ray ray, out float distance)
		{
			distance = 0;
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(ray.origin);
			Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] oo = { o.x - center.x, o.y - center.y, o.z - center.z }, dd = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dd[i]) < 1e-8f) { if (oo[i] < -hs[i] || oo[i] > hs[i]) return false; continue; }
				float a = (-hs[i] - oo[i]) / dd[i], b = (hs[i] - oo[i]) / dd[i];
				if (a > b) { float x = a; a = b; b = x; }
				tmin = Math.Max(tmin, a); tmax = Math.Min(tmax, b);
			}
			// A ray whose origin lies inside the box hits it at distance 0 here, whereas Unity's
			// Physics.Raycast does not report a collider that contains the ray's origin.
			if (tmax < Math.Max(tmin, 0)) return false;
			Vector3 hit = t.TransformPoint(o + d * Math.Max(tmin, 0));
			distance = (hit - ray.origin).magnitude;
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override bool Hit(Ray ray, out float distance)
		{
			distance = 0;
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Vector3 oc = ray.origin - transform.TransformPoint(center);
			float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
			if (disc < 0) return false;
			float t = -b - (float)Math.Sqrt(disc);
			if (t < 0) t = -b + (float)Math.Sqrt(disc);
			if (t < 0) return false;
			distance = t;
			return true;
		}
	}

	public static class Physics
	{
		// The nearest enabled collider on an active object that the ray meets.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					float d;
					if (c.enabled && c.Hit(ray, out d) && d <= best)
					{
						best = d; found = true;
						hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
					}
				}
			}
			return found;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(new Ray(origin, direction), out hitInfo);
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public float range = 10f;
	}

	public class Skybox : Behaviour { public Material material; }

	public class AudioClip : Object { public float length = 1f; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		float startedAt;

		// A clip plays for its length, or until stopped when it loops.
		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); } }
		public void Play() { playing = true; startedAt = Time.time; }
		public void Stop() { playing = false; }
	}
}
