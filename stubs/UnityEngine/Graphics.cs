// Stand-in for the Unity engine (UnityEngine): camera, renderers, materials, textures, particles, audio, GUI and gizmos (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	// Perspective camera looking down +z with no rotation; fieldOfView is vertical, in degrees.
	public class Camera : Behaviour
	{
		static readonly List<Camera> s_cameras = new List<Camera>();

		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;

		internal override void OnAdded() { s_cameras.Add(this); }

		public static Camera main {
			get {
				s_cameras.RemoveAll(c => c.m_destroyed);
				foreach (var c in s_cameras)
					if (c.m_enabled && c.gameObject.tag == "MainCamera" && c.gameObject.activeInHierarchy)
						return c;
				return null;
			}
		}
		public static Camera current { get { return main; } }
		public int pixelWidth { get { return Screen.width; } }

		// Half extents of the view at distance 1 (perspective) or of the view (orthographic).
		Vector2 HalfView(float depth)
		{
			float h = orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector2(h * Screen.width / Screen.height, h);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfView(position.z);
			Vector3 cam = transform.position;
			return new Vector3(cam.x + (position.x / Screen.width * 2 - 1) * half.x,
				cam.y + (position.y / Screen.height * 2 - 1) * half.y, cam.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			Vector2 half = HalfView(d.z);
			return new Vector3((d.x / half.x + 1) / 2 * Screen.width, (d.y / half.y + 1) / 2 * Screen.height, d.z);
		}
	}

	public class Material : Object
	{
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Renderer : Component
	{
		public Material material;
	}
	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public float rotation;
		}

		public int maxParticles = 1000;
		public float startRotation;

		public void Play() { }
		/// <summary>
		/// IsAlive always gives true and GetParticles always gives 0 here, leaving the array
		/// untouched; in Unity they report whether particles remain and copy the live particles
		/// into the array, returning their count.
		/// </summary>
		public bool IsAlive() { return true; }
		public int GetParticles(Particle[] particles) { return 0; }
		public void SetParticles(Particle[] particles, int size) { }
	}

	public class AudioSource : Behaviour { }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// SetPixel stores nothing and Apply uploads nothing in this stub, so the texture keeps no
		/// pixel data, unlike Unity.
		/// </summary>
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public class GUIStyleState { public Texture2D background; }
	public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); }
	public class GUISkin : ScriptableObject { public GUIStyle box = new GUIStyle(); }

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}
}
