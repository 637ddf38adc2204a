// Stand-in for the Unity engine: renderers, colliders, the camera and audio. Nothing is drawn or heard:
// materials and clips are names, playing a clip prints "sound NAME".
using System;

namespace UnityEngine
{
	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class Texture2D : Object
	{
		public static readonly Texture2D whiteTexture = new Texture2D();
	}

	public class Renderer : Component
	{
	}

	public class MeshRenderer : Renderer
	{
		public Material material;
		// Unity's material getter makes the renderer's own copy; the stand-in keeps the one material for both.
		public Material sharedMaterial { get { return material; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public float width;
		public Vector3[] positions = new Vector3[0];

		/// <summary>
		/// Only the start width is kept; Unity's SetWidth sets both the start and the end width.
		/// </summary>
		public void SetWidth(float start, float end) { width = start; }
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
				Console.WriteLine("sound " + clip.name);
		}

		public void Play()
		{
			PlayOneShot(clip);
		}
	}

	// An orthographic camera at its transform, looking along +z.
	public class Camera : Component
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		float Unit { get { return orthographicSize * 2f / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (w.x - c.x) / Unit, Screen.height / 2f + (w.y - c.y) / Unit, w.z - c.z);
		}
	}

	public static class Physics
	{
		// The nearest collider whose box (position +- localScale / 2 in x and y) a ray along +z passes.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (GameObject g in Engine.objects)
			{
				Collider c = g.GetComponent<Collider>();
				Vector3 p = g.transform.position, s = g.transform.localScale;
				if (c == null || Mathf.Abs(p.x - origin.x) > s.x / 2f || Mathf.Abs(p.y - origin.y) > s.y / 2f)
					continue;
				float d = (p.z - origin.z) * direction.z;
				if (d >= 0f && d <= best)
				{
					best = d;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}
}
