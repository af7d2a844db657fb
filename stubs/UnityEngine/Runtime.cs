// Stands in for the rest of the Unity engine that the game's scripts call (UnityEngine,
// UnityEngine.SceneManagement): time, prefs, scenes, input, a plain physics of boxes, and the
// components that only keep their state (animation, audio, rendering), with no player, renderer
// or sound device behind them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time => (float)Engine.now;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		/// <summary>
		/// Draws nothing, where Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>Kept in memory; Save writes them to a file in the working folder, read at first use.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		/// <summary>For the host's listing.</summary>
		public static IEnumerable<KeyValuePair<string, int>> All => Values.OrderBy(p => p.Key);

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var value) ? value : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));

		internal static void Reset() => values = new Dictionary<string, int>();
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Engine.sceneToLoad = name;
		public static void Quit() => Engine.HasQuit = true;
		/// <summary>
		/// Prints the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
	}

	public class AsyncOperation
	{
		internal readonly string scene;
		internal AsyncOperation(string scene) => this.scene = scene;

		/// <summary>Stops at 0.9 while allowSceneActivation is false.</summary>
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var value) ? value : 0;
		public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	/// <summary>A box around its object; triggers report new overlaps once a frame.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// Every collider, MeshColliders included, is a box aligned to the axes around this centre,
		/// with no rotation or scale, where Unity uses the collider's real shape.
		/// </summary>
		internal virtual Vector3 Center => transform.position;
		internal virtual Vector3 Half => Vector3.one * 0.5f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center => transform.position + center;
		internal override Vector3 Half => size * 0.5f;
	}

	public class MeshCollider : Collider { }

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>()).Where(c => c.enabled).ToList();

		/// <summary>The nearest collider that the ray meets within maxDistance; one around the origin is passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float nearest = maxDistance;
			foreach (var c in Colliders())
			{
				Vector3 low = c.Center - c.Half, high = c.Center + c.Half;
				float enter = 0, exit = float.MaxValue;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					inside &= origin[i] >= low[i] && origin[i] <= high[i];
					if (MathF.Abs(direction[i]) < 1e-6f)
					{
						if (origin[i] < low[i] || origin[i] > high[i])
							exit = -1;
						continue;
					}
					float a = (low[i] - origin[i]) / direction[i], b = (high[i] - origin[i]) / direction[i];
					enter = MathF.Max(enter, MathF.Min(a, b));
					exit = MathF.Min(exit, MathF.Max(a, b));
				}
				if (!inside && enter <= exit && enter <= nearest)
				{
					nearest = enter;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// Unlike Unity, no Rigidbody is needed on either object for OnTriggerEnter to be sent.
		/// </summary>
		internal static void Triggers()
		{
			var all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			foreach (var trigger in all.Where(c => c.isTrigger))
				foreach (var other in all)
					if (other.gameObject != trigger.gameObject && !now.Contains((other, trigger)) && Overlap(trigger, other))
						now.Add((trigger, other));
			foreach (var (a, b) in now)
				if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
				{
					foreach (var behaviour in a.gameObject.GetComponents<MonoBehaviour>())
						behaviour.Message("OnTriggerEnter", b);
					foreach (var behaviour in b.gameObject.GetComponents<MonoBehaviour>())
						behaviour.Message("OnTriggerEnter", a);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 distance = a.Center - b.Center, reach = a.Half + b.Half;
			return MathF.Abs(distance.x) <= reach.x && MathF.Abs(distance.y) <= reach.y && MathF.Abs(distance.z) <= reach.z;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		/// <summary>
		/// Empty: no force is applied, where Unity pushes the body away from the explosion point.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
	}

	public class Animator : Behaviour
	{
		internal readonly List<string> triggers = new List<string>();
		internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetTrigger(string name) => triggers.Add(name);
		public void SetFloat(string name, float value) => floats[name] = value;
	}

	public class Animation : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		internal readonly List<AudioClip> playedOnce = new List<AudioClip>();
		public AudioClip clip;
		public bool loop, mute;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => playedOnce.Add(clip);
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Color color;
		public Texture mainTexture;

		public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);
		public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
		public Vector4 GetVector(string name) => vectors.GetValueOrDefault(name);
		public void SetVector(string name, Vector4 value) => vectors[name] = value;
		public float GetFloat(string name) => floats.GetValueOrDefault(name);
		public void SetFloat(string name, float value) => floats[name] = value;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		/// <summary>
		/// Gives the shared material itself, where Unity's material getter makes a copy for this
		/// renderer on first use, so a change here reaches every renderer that shares it.
		/// </summary>
		public Material material { get => sharedMaterial; set => sharedMaterial = value; }
	}

	/// <summary>Hands out copies of its arrays, as Unity does.</summary>
	public class Mesh : Object
	{
		Vector3[] vertexArray = new Vector3[0], normalArray = new Vector3[0];
		public Vector3[] vertices { get => (Vector3[])vertexArray.Clone(); set => vertexArray = (Vector3[])value.Clone(); }
		public Vector3[] normals { get => (Vector3[])normalArray.Clone(); set => normalArray = (Vector3[])value.Clone(); }
	}

	public static class Shader
	{
		internal static readonly HashSet<string> keywords = new HashSet<string>();
		public static void EnableKeyword(string keyword) => keywords.Add(keyword);
		public static void DisableKeyword(string keyword) => keywords.Remove(keyword);
		public static bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
	}

	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	public class SerializeField : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.loading = new AsyncOperation(sceneName);
	}
}
