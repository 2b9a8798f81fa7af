// Stand-in for the Unity engine: called members only; nothing drawn, played or saved.
// The camera looks along +z; a Collider is a wall facing it.
using System.Collections;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static List<GameObject> objects = new ();
		static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new ();

		internal static List<T> All<T> () => objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<T> ()).ToList ();

		internal static void Step (MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext ())
				routines.Add ((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		public static void Run (float seconds)
		{
			for (int frame = (int)Math.Round (seconds / Time.deltaTime); frame > 0; frame--) {
				Time.time += Time.deltaTime;
				var fresh = All<MonoBehaviour> ().FindAll (b => !b.started);
				// Awake runs on the first frame after a component is added, not inside
				// AddComponent as in Unity, and Start follows in that same frame.
				fresh.ForEach (b => b.Call ("Awake"));
				fresh.ForEach (b => { b.started = true; b.Call ("Start"); });
				All<MonoBehaviour> ().ForEach (b => b.Call ("Update"));
				foreach (var r in routines.ToList ())
					if (r.due <= Time.time && routines.Remove (r) && objects.Contains (r.owner.gameObject))
						Step (r.owner, r.routine);
			}
		}
	}

	public class GameObject {
		public string name, tag;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new ();

		public GameObject (string name)
		{
			this.name = name;
			Engine.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public static GameObject Find (string name) => Engine.objects.Find (o => o.activeSelf && o.name == name);
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public void SendMessage (string methodName, object value)
		{
			foreach (var b in components.OfType<MonoBehaviour> ())
				b.Call (methodName, value);
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component {
		public Vector3 position;
		List<Transform> children = new ();
		/// <summary>
		/// Does not detach the transform from an earlier parent, unlike Unity, which moves it.
		/// </summary>
		public void SetParent (Transform parent) => parent.children.Add (this);
		public Transform GetChild (int index) => children [index];
	}

	public class MonoBehaviour : Component {
		internal bool started;

		internal object Call (string methodName, params object[] args) => GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
		public void StartCoroutine (string methodName) => Engine.Step (this, (IEnumerator)Call (methodName));
		public void Invoke (string methodName, float time) => Engine.Step (this, Delay (methodName, time));
		public static void print (object message) => Debug.Log (message);

		IEnumerator Delay (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Call (methodName);
		}
	}

	public class RequireComponent : Attribute { public RequireComponent (Type type) { } }

	public record WaitForSeconds (float seconds);

	public static class Time { public static float deltaTime = 0.1f, time; }

	public static class Debug { public static void Log (object message) => Console.WriteLine (message); }

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new ();
		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => ints [key] = value;
	}

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public record struct Ray (Vector3 origin);

	public struct RaycastHit { public Vector3 point, normal; }

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance)
		{
			float distance = Engine.All<Collider> ().Select (c => c.transform.position.z - ray.origin.z).Where (d => d >= 0).Append (float.MaxValue).Min ();
			hit = new RaycastHit { point = ray.origin + new Vector3 (0, 0, distance), normal = new Vector3 (0, 0, -1) };
			return distance <= maxDistance;
		}
	}

	public class Camera : Component {
		/// <summary>
		/// With no active camera this indexing throws, where Unity's Camera.main gives null; it
		/// also ignores the MainCamera tag.
		/// </summary>
		public static Camera main => Engine.All<Camera> () [0];
		public Ray ScreenPointToRay (Vector3 position) => new Ray (new Vector3 (position.x, position.y, transform.position.z));
	}

	public class Collider : Component { }

	public class Collision { public GameObject gameObject; }

	public class Material { }

	public class Renderer : Component {
		public Material material;
		public bool enabled;
	}

	public class LineRenderer : Renderer {
		public Vector3[] positions;
		public void SetVertexCount (int count) => positions = new Vector3[count];
		/// <summary>
		/// Empty body: no width is stored, unlike Unity, which sets the line's start and end width.
		/// </summary>
		public void SetWidth (float start, float end) { }
		public void SetPosition (int index, Vector3 position) => positions [index] = position;
	}

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play () => isPlaying = true;
	}
}

namespace UnityEngine.UI {

	public class Image : Component { public float fillAmount; }

	public class Button : Component { public bool interactable = true; }

	public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement {

	public record struct Scene (string name, int buildIndex);

	public static class SceneManager {
		public static string[] buildList;
		public static Action<string> loader;
		static Scene active;

		public static Scene GetActiveScene () => active;
		public static void LoadSceneAsync (int sceneBuildIndex) => LoadScene (buildList [sceneBuildIndex]);

		/// <summary>
		/// The scene loads before this returns, and LoadSceneAsync does the same, whereas Unity
		/// completes LoadScene on the next frame and loads asynchronously.
		/// </summary>
		public static void LoadScene (string sceneName)
		{
			Engine.objects.Clear ();
			active = new Scene (sceneName, Array.IndexOf (buildList, sceneName));
			loader (sceneName);
		}
	}
}
