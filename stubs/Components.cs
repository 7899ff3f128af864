// Stand-in for the game engine's built-in components and assets (UnityEngine): camera, colliders
// and physics, meshes, text, audio, textures and styles. Renderer, sound and assets are blank
// placeholders: they hold state and show nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Component
	{
		// The active camera tagged MainCamera.
		public static Camera main { get { return Array.Find((Camera[])FindObjectsOfType(typeof(Camera)), c => c.gameObject.tag == "MainCamera"); } }

		public static Camera mainCamera { get { return main; } }

		// Orthographic: the screen's centre is the camera's position, half the screen height is 5
		// world units, and the ray runs along the camera's forward axis.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float unit = 5f / (Screen.height / 2f);
			Quaternion r = transform.rotation;
			Vector3 offset = new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, 0);
			return new Ray(transform.position + r * offset, r * new Vector3(0, 0, 1));
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	// A box around the object's position, size wide, not turned with it.
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 min { get { return transform.position - size / 2; } }
		internal Vector3 max { get { return transform.position + size / 2; } }

		internal bool Overlaps(BoxCollider o)
		{
			Vector3 a = min, b = max, c = o.min, d = o.max;
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}
	}

	public class Rigidbody : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct Ray
	{
		internal Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	public static class Physics
	{
		static HashSet<KeyValuePair<BoxCollider, BoxCollider>> touching = new HashSet<KeyValuePair<BoxCollider, BoxCollider>>();

		static BoxCollider[] Boxes() { return (BoxCollider[])Object.FindObjectsOfType(typeof(BoxCollider)); }

		// The nearest box on the ray.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (BoxCollider box in Boxes())
			{
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { box.min.x, box.min.y, box.min.z }, hi = { box.max.x, box.max.y, box.max.z };
				for (int i = 0; i < 3; i++)
				{
					if (d[i] == 0)
					{
						if (o[i] < lo[i] || o[i] > hi[i])
							far = float.NegativeInfinity;
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && far >= 0 && Math.Max(near, 0) < best)
				{
					best = Math.Max(near, 0);
					hitInfo.transform = box.transform;
				}
			}
			return best < float.PositiveInfinity;
		}

		// One fixed step: boxes that overlap now and did not at the previous step, one of them with a
		// Rigidbody, tell both objects' scripts: OnTriggerEnter when either is a trigger, else
		// OnCollisionEnter.
		internal static void Step()
		{
			BoxCollider[] boxes = Boxes();
			bool[] moving = Array.ConvertAll(boxes, b => b.rigidbody != null);
			HashSet<KeyValuePair<BoxCollider, BoxCollider>> now = new HashSet<KeyValuePair<BoxCollider, BoxCollider>>();
			List<KeyValuePair<BoxCollider, BoxCollider>> entered = new List<KeyValuePair<BoxCollider, BoxCollider>>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
				{
					KeyValuePair<BoxCollider, BoxCollider> pair = new KeyValuePair<BoxCollider, BoxCollider>(boxes[i], boxes[j]);
					if (!(moving[i] || moving[j]) || !boxes[i].Overlaps(boxes[j]))
						continue;
					now.Add(pair);
					if (!touching.Contains(pair))
						entered.Add(pair);
				}
			touching = now;
			foreach (KeyValuePair<BoxCollider, BoxCollider> pair in entered)
			{
				bool trigger = pair.Key.isTrigger || pair.Value.isTrigger;
				Tell(pair.Key, pair.Value, trigger);
				Tell(pair.Value, pair.Key, trigger);
			}
		}

		static void Tell(Collider to, Collider other, bool trigger)
		{
			if (!to.gameObject.live)
				return;
			if (trigger)
				to.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
			else
				to.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject }, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Reset() { touching.Clear(); }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];

		// Joins the meshes' vertices, each moved by its matrix.
		public void CombineMeshes(CombineInstance[] combine)
		{
			List<Vector3> joined = new List<Vector3>();
			foreach (CombineInstance part in combine)
				if (part.mesh != null)
					foreach (Vector3 v in part.mesh.vertices)
						joined.Add(part.transform.MultiplyPoint(v));
			vertices = joined.ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	// A place and a turn, the only transforms the stand-in's objects have.
	public struct Matrix4x4
	{
		Vector3 position;
		Quaternion rotation;

		internal Matrix4x4(Vector3 position, Quaternion rotation) { this.position = position; this.rotation = rotation; }

		internal Vector3 MultiplyPoint(Vector3 v) { return position + rotation * v; }

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) { return new Matrix4x4(a.MultiplyPoint(b.position), a.rotation * b.rotation); }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop, mute;
		internal bool playing;

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class GUIStyle
	{
	}
}
