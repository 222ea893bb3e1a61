// A stand-in for the Unity engine: rendering, sound, cameras and picking. Nothing is drawn or heard:
// each component keeps the values the scripts set, and the picking is a plain ray and box test.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture (string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Material (string name) { this.name = name; }
		public Material (Material source) { name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool own;

		// As in Unity, reading the material gives this renderer its own copy of an assigned one.
		public Material material
		{
			get { if (!own && shared != null) { shared = new Material(shared); own = true; } return shared; }
			set { shared = value; own = false; }
		}

		internal override Component Clone () { Renderer r = (Renderer)base.Clone(); r.own = false; return r; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class FlareLayer : Behaviour { }

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying { get; private set; }
		public AnimationState this[string name]
		{
			get { if (!states.ContainsKey(name)) states[name] = new AnimationState(); return states[name]; }
		}
		/// <summary>
		/// Play only sets isPlaying, which then never goes false again; Unity plays a clip and
		/// clears isPlaying when it finishes.
		/// </summary>
		public bool Play () { isPlaying = true; return true; }
		internal override Component Clone () { Animation a = (Animation)base.Clone(); a.states = new Dictionary<string, AnimationState>(); return a; }
	}

	public class AudioClip : Object
	{
		public float length;
		/// <summary>
		/// Always ready in this stub.
		/// </summary>
		public bool isReadyToPlay = true;
		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		float playedAt = float.NaN;
		/// <summary>
		/// volume has no effect here; playing is only a time window from Play over clip.length
		/// seconds.
		/// </summary>
		public bool isPlaying { get { return clip != null && Time.time >= playedAt && Time.time < playedAt + clip.length; } }
		public void Play () { playedAt = Time.time; }
		public void Stop () { playedAt = float.NaN; }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which plays the clip at the point.
		/// </summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// No effect in this stub: picking ignores layers.
		/// </summary>
		public int cullingMask = -1;
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return Engine.objects.Where(o => o.live && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		// Orthographic, looking along the camera's forward (+z unturned).
		public Ray ScreenPointToRay (Vector3 p)
		{
			float h = orthographicSize * 2, w = h * Screen.width / Screen.height;
			Vector3 offset = new Vector3((p.x / Screen.width - 0.5f) * w, (p.y / Screen.height - 0.5f) * h, 0);
			Quaternion r = transform.rotation;
			return new Ray(transform.position + r * offset, r * new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			float h = orthographicSize * 2, w = h * Screen.width / Screen.height;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / w + 0.5f) * Screen.width, (local.y / h + 0.5f) * Screen.height, local.z);
		}
	}

	public static class Physics
	{
		// The nearest enabled collider box (position +/- scale/2) that the ray crosses within distance.
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (GameObject o in Engine.objects.Where(o => o.live))
			{
				Collider c = o.collider;
				if (c == null || !c.enabled) continue;
				Vector3 center = o.transform.position, half = o.transform.lossyScale / 2;
				float near = 0, far = best;
				float[] org = { ray.origin.x, ray.origin.y, ray.origin.z }, dir = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { center.x - Math.Abs(half.x), center.y - Math.Abs(half.y), center.z - Math.Abs(half.z) };
				float[] hi = { center.x + Math.Abs(half.x), center.y + Math.Abs(half.y), center.z + Math.Abs(half.z) };
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(dir[i]) < 1e-9f) { if (org[i] < lo[i] || org[i] > hi[i]) near = far + 1; continue; }
					float t1 = (lo[i] - org[i]) / dir[i], t2 = (hi[i] - org[i]) / dir[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > far) continue;
				best = near;
				hit.collider = c;
				hit.point = ray.origin + ray.direction * near;
			}
			return hit.collider != null;
		}
	}

	// Physics is not rebuilt: the host makes the collision and calls OnCollisionEnter.
	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyle
	{
		public string name = "";
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Ignores its arguments in this stub, unlike Unity, which rotates the GUI matrix.
		/// </summary>
		public static void RotateAroundPivot (float angle, Vector2 pivot) { }
	}

	// Records what was drawn this frame: the texture or style name, and the rect.
	public static class GUI
	{
		public class Drawn
		{
			public string name;
			public Rect rect;
			public bool button;
			public override string ToString () { return (button ? "button " : "texture ") + name + " " + rect; }
		}

		internal static readonly List<Drawn> drawn = new List<Drawn>();
		public static IEnumerable<Drawn> Last { get { return drawn; } }

		static void Draw (string name, Rect rect, bool button) { drawn.Add(new Drawn { name = name, rect = rect, button = button }); }
		public static void DrawTexture (Rect rect, Texture tex) { Draw(tex == null ? "null" : tex.name, rect, false); }
		public static void DrawTexture (Rect rect, Texture tex, ScaleMode mode, bool alphaBlend) { DrawTexture(rect, tex); }
		public static void DrawTexture (Rect rect, Texture tex, ScaleMode mode, bool alphaBlend, float aspect) { DrawTexture(rect, tex); }
		public static void DrawTextureWithTexCoords (Rect rect, Texture tex, Rect coords) { DrawTexture(rect, tex); }
		public static void DrawTextureWithTexCoords (Rect rect, Texture tex, Rect coords, bool alphaBlend) { DrawTexture(rect, tex); }

		// True when this frame's touch ended inside the rect (GUI y from the top, touch y from the bottom).
		public static bool Button (Rect rect, string text, GUIStyle style)
		{
			Draw(style.name, rect, true);
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch t = Input.GetTouch(i);
				// Only an Ended touch counts in this stub; mouse events play no part.
				if (t.phase == TouchPhase.Ended && rect.Contains(new Vector2(t.position.x, Screen.height - t.position.y))) return true;
			}
			return false;
		}
	}
}
