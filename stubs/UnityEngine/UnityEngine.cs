// A plain stand-in for the Unity engine, not the engine: only what the scripts in src/ and the
// start in example/ call. The start sets Input and Time and runs the frames; sounds are blank.
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum Space { World }
	public enum ForceMode2D { Impulse }
	public enum KeyCode { N, Escape, F }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public float sqrMagnitude => x * x + y * y;
		public float magnitude => MathF.Sqrt(sqrMagnitude);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
		public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
		public static Vector2 operator /(Vector2 a, float f) => new Vector2(a.x / f, a.y / f);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public static class Mathf
	{
		public static float Clamp01(float wert) => Math.Clamp(wert, 0f, 1f);
	}

	public class Object
	{
		/// <summary>
		/// Removes the object from the scene at once; Unity waits until the end of the current
		/// frame's update loop.
		/// </summary>
		public static void Destroy(GameObject objekt) => SceneManager.objekte.Remove(objekt);
		public static implicit operator bool(Object o) => o is GameObject g ? SceneManager.objekte.Contains(g) : o is Component k && k.gameObject;

		public static GameObject Instantiate(GameObject original)
		{
			// The copy keeps the original's name, where Unity appends "(Clone)", and this method
			// sends no Awake or Start, which Unity runs for a clone.
			GameObject kopie = new GameObject(original.name) { tag = original.tag };
			kopie.transform = (Transform)original.transform.Klon(kopie);
			foreach (Component k in original.komponenten)
			{
				kopie.komponenten.Add(k.Klon(kopie));
			}
			return kopie;
		}
	}

	/// <summary>Joins the loaded scene when made.</summary>
	public class GameObject : Object
	{
		public string name, tag = "Untagged";
		public Transform transform = new Transform();
		internal List<Component> komponenten = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			SceneManager.objekte.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T k = new T { gameObject = this };
			komponenten.Add(k);
			return k;
		}

		public T GetComponent<T>() => komponenten.OfType<T>().FirstOrDefault();

		// Nothing in the game hides an object, so every object stays shown.
		public void SetActive(bool aktiv) { }

		/// <summary>Calls the method of that name, private or not, on each component.</summary>
		public void SendMessage(string methode, object wert = null)
		{
			foreach (Component k in komponenten.ToArray())
			{
				k.GetType().GetMethod(methode, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					?.Invoke(k, wert == null ? null : new[] { wert });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		internal Component Klon(GameObject ziel)
		{
			Component k = (Component)MemberwiseClone();
			k.gameObject = ziel;
			return k;
		}
	}

	public class MonoBehaviour : Component { }

	/// <summary>Turns about z only; a child's position and right follow its parent's turn.</summary>
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		float winkel;

		float Winkel => winkel + (parent == null ? 0 : parent.Winkel);

		static Vector3 Drehen(Vector3 v, float grad)
		{
			float b = grad * MathF.PI / 180f;
			return new Vector3(v.x * MathF.Cos(b) - v.y * MathF.Sin(b), v.x * MathF.Sin(b) + v.y * MathF.Cos(b), v.z);
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + Drehen(localPosition, parent.Winkel);
			set => localPosition = parent == null ? value : Drehen(value - parent.position, -parent.Winkel);
		}

		public Vector3 right => Drehen(new Vector3(1, 0, 0), Winkel);

		/// <summary>
		/// Only the z part of the axis counts and the space argument is ignored; Unity turns about
		/// any axis.
		/// </summary>
		public void Rotate(Vector3 achse, float grad, Space raum) => winkel += achse.z * grad;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f, drag;

		public void AddForce(Vector2 kraft, ForceMode2D modus) => velocity = velocity + kraft / mass;
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public Bounds bounds => new Bounds { size = transform.localScale * (2f * radius) };
	}

	public struct ContactPoint2D
	{
		public Vector2 normal;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public ContactPoint2D[] contacts;
		public Vector2 relativeVelocity;
	}

	public class SpriteRenderer : Component
	{
		public Color color;
	}

	public class AudioSource : Component
	{
		float ende;
		/// <summary>
		/// A sound counts as playing for a fixed half second after Play, whatever its clip, while
		/// Unity plays the clip.
		/// </summary>
		public bool isPlaying => Time.time < ende;

		public void Play()
		{
			Debug.Log("sound: " + gameObject.name);
			ende = Time.time + 0.5f;
		}
	}

	public static class Input
	{
		public static Dictionary<string, float> achsen = new Dictionary<string, float>();
		public static HashSet<string> gedrückt = new HashSet<string>();
		public static float GetAxis(string name) => achsen.GetValueOrDefault(name);
		public static bool GetButtonDown(string name) => gedrückt.Contains(name);
		public static bool GetKeyDown(KeyCode taste) => gedrückt.Contains(taste.ToString());
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the run, unlike Unity, which keeps them between runs.
		/// </summary>
		static Dictionary<string, int> werte = new Dictionary<string, int>();
		public static int GetInt(string name, int standard) => werte.GetValueOrDefault(name, standard);
		public static void SetInt(string name, int wert) => werte[name] = wert;
	}

	public static class Screen
	{
		public static bool fullScreen;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Debug
	{
		public static void Log(object nachricht) => Console.WriteLine(nachricht);
	}

	public static class Application
	{
		public static bool beendet;
		public static void Quit() => beendet = true;
		public static void LoadLevel(int index) => SceneManager.LoadScene(index);
	}

	public static class Physics2D
	{
		public static void Simulate(float schritt)
		{
			foreach (Rigidbody2D rb in Alle<Rigidbody2D>())
			{
				rb.transform.position += (Vector3)(rb.velocity * schritt);
				rb.velocity = rb.velocity * (1f - rb.drag * schritt);
			}
			CircleCollider2D[] kreise = Alle<CircleCollider2D>();
			for (int i = 0; i < kreise.Length; i++)
			{
				for (int j = i + 1; j < kreise.Length; j++)
				{
					Berühren(kreise[i], kreise[j]);
				}
			}
		}

		static T[] Alle<T>() => SceneManager.objekte.Select(o => o.GetComponent<T>()).Where(k => k != null).ToArray();

		static void Berühren(CircleCollider2D a, CircleCollider2D b)
		{
			Vector2 pa = a.transform.position, d = (Vector2)b.transform.position - pa;
			if (!a || !b || d.magnitude >= (a.bounds.size.x + b.bounds.size.x) / 2f)
			{
				return;
			}
			// Trigger messages go out on every frame the circles overlap, where Unity sends
			// OnTriggerEnter2D only when the overlap begins.
			if (a.isTrigger || b.isTrigger)
			{
				a.gameObject.SendMessage("OnTriggerEnter2D", b);
				b.gameObject.SendMessage("OnTriggerEnter2D", a);
				return;
			}
			Rigidbody2D ra = a.gameObject.GetComponent<Rigidbody2D>(), rb = b.gameObject.GetComponent<Rigidbody2D>();
			// The bounce ignores mass and collider material: all of the approaching speed along
			// the normal passes from a to b, unlike Unity's solver.
			Vector2 n = d / d.magnitude, relativ = ra.velocity - rb.velocity;
			float annähern = relativ.x * n.x + relativ.y * n.y;
			if (annähern <= 0)
			{
				return;
			}
			ra.velocity = ra.velocity - n * annähern;
			rb.velocity = rb.velocity + n * annähern;
			a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b, contacts = new[] { new ContactPoint2D { normal = -n } }, relativeVelocity = relativ });
			b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a, contacts = new[] { new ContactPoint2D { normal = n } }, relativeVelocity = -relativ });
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The start loads the scene asked for at the end of the frame.</summary>
	public static class SceneManager
	{
		public static List<GameObject> objekte = new List<GameObject>();
		public static int? angefordert;
		public static void LoadScene(int index) => angefordert = index;
	}
}
