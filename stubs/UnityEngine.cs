// A plain stand-in for the Unity engine, which these machines lack: only the members that the scripts of
// src/ call, plus Player, the frame loop that Unity's player runs. There is no renderer or speaker: what
// plays is written as a line of output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menu)
		{
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	public record struct Vector2(float x, float y)
	{
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public record struct Rect(float x, float y, float width, float height);

	public class Sprite
	{
		public string name;
	}

	public class AudioClip
	{
		public string name;
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			this.activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			this.components.Add(component);
			return component;
		}

		public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => this.gameObject.transform;
		public string tag => this.gameObject.tag;
		public Camera camera => this.gameObject.GetComponent<Camera>();
		public Renderer renderer => this.gameObject.GetComponent<Renderer>();
		public AudioSource audio => this.gameObject.GetComponent<AudioSource>();
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Player.Resume(routine);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	// A portrait phone screen.
	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
	}

	public enum TouchPhase
	{
		Began
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		// The host puts here the touches of the frame that it runs.
		public static Touch[] touches = new Touch[0];
		public static int touchCount => Input.touches.Length;

		public static Touch GetTouch(int index) => Input.touches[index];
	}

	public class Camera : Component
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 5f;

		public static Camera main => Player.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		// Orthographic: the viewport's pixel height shows twice the size in world units, centred on the camera.
		private float scale => Screen.height * this.rect.height / (2f * this.orthographicSize);
		private Vector2 centre => new Vector2((this.rect.x + this.rect.width / 2f) * Screen.width, (this.rect.y + this.rect.height / 2f) * Screen.height);

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			Vector3 at = this.transform.position;
			return new Vector3(at.x + (point.x - this.centre.x) / this.scale, at.y + (point.y - this.centre.y) / this.scale, at.z + point.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 at = this.transform.position;
			return new Vector3(this.centre.x + (point.x - at.x) * this.scale, this.centre.y + (point.y - at.y) * this.scale, point.z - at.z);
		}
	}

	public class Renderer : Component
	{
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class Animation : Component
	{
		public void Play()
		{
			Console.WriteLine("animation " + this.gameObject.name);
		}
	}

	public class ParticleSystem : Component
	{
		public void Play()
		{
			Console.WriteLine("particles " + this.gameObject.name);
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool mute;
		public bool playOnAwake;

		public void Play()
		{
			this.PlayOneShot(this.clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (!this.mute)
			{
				Console.WriteLine("sound " + clip.name);
			}
		}
	}

	// A box centred on its object's position.
	public class BoxCollider2D : Component
	{
		public Vector2 size = new Vector2(1f, 1f);
	}

	public struct RaycastHit2D
	{
		public BoxCollider2D collider;
	}

	public static class Physics2D
	{
		// The nearest box on a layer of the mask that the ray meets; a ray that starts inside a box meets it.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = default;
			float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
			foreach (BoxCollider2D box in Player.objects.Where(o => (layerMask >> o.layer & 1) == 1).SelectMany(o => o.components.OfType<BoxCollider2D>()))
			{
				// Slab test: the ray is inside the box between near and far, in world units along it.
				float near = 0f, far = distance;
				Physics2D.Slab(origin.x, direction.x / length, box.transform.position.x, box.size.x / 2f, ref near, ref far);
				Physics2D.Slab(origin.y, direction.y / length, box.transform.position.y, box.size.y / 2f, ref near, ref far);
				if (near < far)
				{
					distance = near;
					hit.collider = box;
				}
			}
			return hit;
		}

		private static void Slab(float origin, float direction, float centre, float half, ref float near, ref float far)
		{
			float enter = (centre - half - origin) / direction, leave = (centre + half - origin) / direction;
			near = Math.Max(near, Math.Min(enter, leave));
			far = Math.Min(far, Math.Max(enter, leave));
		}
	}

	public static class PlayerPrefs
	{
		// Kept in a file, as Unity keeps them, so that they hold after a restart.
		public static string path = "PlayerPrefs.txt";

		public static int GetInt(string key) => PlayerPrefs.Load().GetValueOrDefault(key);

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = PlayerPrefs.Load();
			prefs[key] = value;
			File.WriteAllLines(PlayerPrefs.path, prefs.Select(p => p.Key + "=" + p.Value));
		}

		private static Dictionary<string, int> Load()
		{
			return File.Exists(PlayerPrefs.path) ? File.ReadLines(PlayerPrefs.path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}
	}

	// The stand-in's own: the frame loop that Unity's player runs over the loaded scene.
	public static class Player
	{
		public static List<GameObject> objects = new List<GameObject>();
		private static List<(IEnumerator routine, double wake)> waiting = new List<(IEnumerator, double)>();
		private static double time;

		public static void Clear()
		{
			Player.objects.Clear();
			Player.waiting.Clear();
		}

		// Start once before a behaviour's first Update, then Update, the coroutines whose wait is over, LateUpdate.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Player.time += deltaTime;
			List<MonoBehaviour> behaviours = Player.objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Player.Call(behaviour, "Start");
			}
			behaviours.ForEach(b => Player.Call(b, "Update"));
			foreach ((IEnumerator routine, double wake) in Player.waiting.Where(w => w.wake <= Player.time).ToList())
			{
				Player.waiting.Remove((routine, wake));
				Player.Resume(routine);
			}
			behaviours.ForEach(b => Player.Call(b, "LateUpdate"));
		}

		// Runs the routine up to its next yield; a WaitForSeconds holds it back that long, anything else to the next coroutine pass.
		public static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Player.waiting.Add((routine, Player.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
			}
		}

		private static void Call(MonoBehaviour behaviour, string name)
		{
			behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
		}
	}
}
