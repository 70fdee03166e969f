// Stand-in for the Unity engine (not an engine): camera, rendering, audio, animation and physics
// shells. Nothing is drawn, heard or simulated: they keep the state the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A plain orthographic camera centred on its position: the view is 2*orthographicSize
	/// high and aspect times that wide; screen (0,0) is the lower left corner.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 1f;
		public float aspect => (float)Screen.width / Screen.height;
		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera mainCamera => GameObject.FindWithTag("MainCamera") is GameObject go && go.camera is Camera c && c.enabled ? c : null;

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(0.5f + l.x / (2 * orthographicSize * aspect), 0.5f + l.y / (2 * orthographicSize), l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) => transform.position + transform.rotation *
			new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
	}

	public class GUILayer : Behaviour { }

	public class GUITexture : Behaviour { }

	public class Renderer : Component
	{
		/// <summary>A disabled renderer is not drawn.</summary>
		public bool enabled { get; set; } = true;
		/// <summary>One material slot, unless the scene sets more; material and sharedMaterial are the first.</summary>
		public Material[] materials { get; set; } = { new Material() };
		public Material material { get => materials[0]; set => materials[0] = value; }
		public Material sharedMaterial { get => materials[0]; set => materials[0] = value; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Matrix4x4> m_dMatrices = new Dictionary<string, Matrix4x4>();
		public Material() { }
		public Texture mainTexture { get; set; }
		public void SetMatrix(string propertyName, Matrix4x4 matrix) => m_dMatrices[propertyName] = matrix;
		public Matrix4x4 GetMatrix(string propertyName) => m_dMatrices.TryGetValue(propertyName, out Matrix4x4 m) ? m : Matrix4x4.identity;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		/// <summary>Each vertex's normal: the sum of its triangles' face normals, normalized.</summary>
		public void RecalculateNormals()
		{
			var a = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				int i0 = triangles[i], i1 = triangles[i + 1], i2 = triangles[i + 2];
				Vector3 n = Vector3.Cross(vertices[i1] - vertices[i0], vertices[i2] - vertices[i0]);
				a[i0] += n; a[i1] += n; a[i2] += n;
			}
			for (int i = 0; i < a.Length; i++) a[i] = a[i].normalized;
			normals = a;
		}
		/// <summary>Nothing reads the bounds here.</summary>
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
		public Mesh sharedMesh { get => mesh; set => mesh = value; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public Vector3 velocity { get; set; }
	}

	/// <summary>Plays nothing: records which clip was asked for; a state per clip name.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> m_dStates = new Dictionary<string, AnimationState>();
		/// <summary>The clip last played (the default clip is "").</summary>
		public string playing { get; private set; }
		public AnimationState this[string name] => m_dStates.TryGetValue(name, out AnimationState s) ? s : m_dStates[name] = new AnimationState();
		public bool Play() => Play("");
		public bool Play(string animation) { playing = animation; return true; }
	}

	public class AnimationState
	{
		public int layer { get; set; }
		public float weight { get; set; }
	}

	/// <summary>An audio source: its clip plays silently for the clip's length (on and on when looping);
	/// Play after Pause goes on from where it paused.</summary>
	public class AudioSource : Behaviour
	{
		float m_fStart, m_fPausedAt = -1f;
		bool m_bPlaying;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying => m_bPlaying && clip != null && (loop || Time.time - m_fStart < clip.length);
		public void Play() { m_fStart = m_fPausedAt >= 0f ? Time.time - m_fPausedAt : Time.time; m_fPausedAt = -1f; m_bPlaying = true; }
		public void Pause() { if (isPlaying) m_fPausedAt = Time.time - m_fStart; m_bPlaying = false; }
		public void Stop() { m_bPlaying = false; m_fPausedAt = -1f; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		/// <summary>A silent clip of lengthSamples / frequency seconds.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Texture : Object { }
	public class Font : Object { }

	public class TextAsset : Object
	{
		internal TextAsset(byte[] bytes) { this.bytes = bytes; }
		public byte[] bytes { get; }
		public string text => System.Text.Encoding.UTF8.GetString(bytes);
	}

	/// <summary>No geometry here: a ray hits nothing.</summary>
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = default; return false; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	/// <summary>A contact, as the engine passes it to OnCollisionEnter; the host makes one.</summary>
	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
	}
}
