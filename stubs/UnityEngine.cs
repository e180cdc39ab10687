// Stand-in for the Unity engine (namespace UnityEngine): only the members that the scripts and the host call.
// Nothing is rendered and no physics is simulated: the host builds the scene, sets velocity, rpm and input,
// and calls the scripts' messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour { }

	public class GameObject
	{
		// The objects of the loaded scene, active or not, in the order the host made them.
		public static readonly List<GameObject> sceneObjects = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			sceneObjects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public void SetActive(bool value) { activeSelf = value; }

		/// <summary>
		/// Unity runs Awake as soon as a component is added to an active object; here nothing is
		/// called, and the host sends Awake on its first frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public static GameObject Find(string name) { return sceneObjects.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return sceneObjects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field: moving a parent does not move its children here, whereas Unity's world
		/// position follows the parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localEulerAngles;
		public Transform parent;
		/// <summary>
		/// These are fixed vectors here, while Unity's up and forward turn with the object's
		/// rotation.
		/// </summary>
		public Vector3 up { get { return new Vector3(0, 1, 0); } }
		public Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public Transform root { get { return parent == null ? this : parent.root; } }

		/// <summary>
		/// Adds the angles to localEulerAngles axis by axis and wraps each one to 0 to 360; Unity
		/// composes a rotation, so its angles can differ when more than one axis turns.
		/// </summary>
		public void Rotate(float x, float y, float z)
		{
			Vector3 a = localEulerAngles + new Vector3(x, y, z);
			localEulerAngles = new Vector3(Wrap(a.x), Wrap(a.y), Wrap(a.z));
		}

		static float Wrap(float degrees) { return (degrees % 360 + 360) % 360; }
	}

	public class Rigidbody : Component { public Vector3 velocity; }

	public struct WheelFrictionCurve
	{
		public float stiffness;
		public float extremumValue;
	}

	public class WheelCollider : Component
	{
		/// <summary>
		/// rpm can be set here; in Unity it is read-only and comes from the physics.
		/// </summary>
		public float rpm, steerAngle, brakeTorque, motorTorque;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1 };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1 };
	}

	public class Texture { public int width, height; }

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public bool HitTest(Vector2 p) { return p.x >= pixelInset.x && p.x < pixelInset.x + pixelInset.width && p.y >= pixelInset.y && p.y < pixelInset.y + pixelInset.height; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() { return "(" + x + ", " + y + ", " + width + ", " + height + ")"; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + -b; }
		public static Vector3 operator -(Vector3 a) { return a * -1; }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct RaycastHit { public Vector3 point; }

	public static class Physics
	{
		// The one collider is flat ground at y = 0.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			Vector3 d = direction * (1 / direction.magnitude);
			float distance = d.y == 0 ? -1 : -origin.y / d.y;
			hitInfo = new RaycastHit { point = origin + d * distance };
			return distance >= 0 && distance <= maxDistance;
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
	}

	/// <summary>
	/// Fixed at 0.02 here; in Unity it is the length of each frame.
	/// </summary>
	public static class Time { public static float deltaTime = 0.02f; }

	public static class Screen
	{
		public static int width = 1280, height = 720, sleepTimeout;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum TouchPhase { Began, Ended }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// Answers from the state that the host sets each frame.
	public static class Input
	{
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly HashSet<string> buttons = new HashSet<string>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 acceleration;
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	// Keeps the values in memory.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static T Get<T>(string key, T missing) { return values.TryGetValue(key, out object v) && v is T t ? t : missing; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public class AsyncOperation { }

	public static class Application
	{
		/// <summary>
		/// These only print; Unity would load the scene, quit or open the link.
		/// </summary>
		public static void LoadLevel(string name) { Console.WriteLine("Application.LoadLevel " + name); }
		public static AsyncOperation LoadLevelAsync(string name) { Console.WriteLine("Application.LoadLevelAsync " + name); return new AsyncOperation(); }
		public static void Quit() { Console.WriteLine("Application.Quit"); }
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
	}
}
