// Stand-in for the Unity engine: assets and built-in components that keep state (the renderer
// and the sound device are not rebuilt): textures, sprites, audio, animator, particles,
// materials, camera, canvas and 2D colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	/// <summary>A texture of known size only; no pixels are kept.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		/// <summary>Size from a PNG or JPEG header; an empty texture for other data.</summary>
		internal static Texture2D FromBytes(byte[] b)
		{
			int w = 0, h = 0;
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
			{
				w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
				h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
			}
			else if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
			{
				for (int i = 2; i + 9 < b.Length;)
				{
					if (b[i] != 0xFF) break;
					int marker = b[i + 1], len = (b[i + 2] << 8) | b[i + 3];
					if (marker >= 0xC0 && marker <= 0xC2) { h = (b[i + 5] << 8) | b[i + 6]; w = (b[i + 7] << 8) | b[i + 8]; break; }
					i += 2 + len;
				}
			}
			return new Texture2D(w, h);
		}
	}

	/// <summary>Only its name is kept (the texture's): nothing is drawn.</summary>
	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture != null ? texture.name : "" }; }
	}

	public class AudioClip : Object { }

	/// <summary>Keeps the playing state; no sound is made.</summary>
	public class AudioSource : Behaviour
	{
		[SerializeField] public AudioClip clip;
		[SerializeField] public bool loop;
		[SerializeField] public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>The clips given to PlayOneShot, oldest first.</summary>
		public List<AudioClip> OneShots { get; } = new List<AudioClip>();
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { if (c != null) OneShots.Add(c); }
	}

	/// <summary>Keeps its parameters (a trigger stays set until reset); nothing is animated.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetTrigger(string name) { bools[name] = true; }
		public void ResetTrigger(string name) { bools[name] = false; }
	}

	/// <summary>Emits nothing: there is no renderer.</summary>
	public class ParticleSystem : Component
	{
		public void Play() { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
	}

	public class Renderer : Component
	{
		[SerializeField] public Material[] m_Materials = new Material[0];
		public Material[] materials { get { return m_Materials; } set { m_Materials = value ?? new Material[0]; } }
	}

	public class ParticleSystemRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		[SerializeField] public Sprite sprite;
	}

	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Behaviour
	{
		[SerializeField] public float orthographicSize = 5f;
		/// <summary>Screen pixels to world units; screen.z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float unit = 2f * orthographicSize / Screen.height;
			var p = transform.position;
			return new Vector3(p.x + (screen.x - Screen.width / 2f) * unit, p.y + (screen.y - Screen.height / 2f) * unit, p.z + screen.z);
		}
	}

	public class Canvas : Behaviour { }

	public class Collider2D : Behaviour
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public bool OverlapPoint(Vector2 point) { return bounds.Contains(new Vector3(point.x, point.y, 0)); }
	}

	public class BoxCollider2D : Collider2D
	{
		[SerializeField] public Vector2 size = Vector2.one;
		[SerializeField] public Vector2 offset;
		public override Bounds bounds
		{
			get
			{
				var s = transform.lossyScale;
				var c = transform.position + Vector3.Scale(s, offset);
				return new Bounds(new Vector3(c.x, c.y, 0), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}
	}

	public static class Physics2D
	{
		/// <summary>The first active, enabled collider containing the point.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.isActiveAndEnabled && c.OverlapPoint(point));
		}
	}
}
