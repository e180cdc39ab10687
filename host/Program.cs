// A console program doing the Unity engine's part. It builds a scene's objects as the editor scene
// would, takes each line of standard input as one frame of input, calls the scripts' messages in Unity's order
// and prints the scene's state. Run: dotnet run --project host -- menu|loading|race
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Every Host clears and then refills the static scene object list and PlayerPrefs, so only the
/// most recently built Host has a valid scene.
/// </summary>
public class Host
{
	readonly string scene;
	/// <summary>
	/// started makes Awake and Start run only on the first Frame. web stays true once any frame
	/// contains the word "web".
	/// </summary>
	bool started, web;

	public Host(string scene)
	{
		this.scene = scene;
		// Get and Scripts search this shared static list, so objects left over from an earlier
		// Host are removed here.
		GameObject.sceneObjects.Clear();
		PlayerPrefs.DeleteAll();
		if (scene == "menu")
		{
			foreach (string name in new[] { "MainPanel", "OptionsPanel", "ControlsPanel", "ExitPanel", "Button" })
				Make(name);
			// Hidden before any script runs, so its scripts get no messages until it is shown.
			Get("ExitPanel").SetActive(false);
			Make("ControlLabel", Get("ControlsPanel")).AddComponent<UILabel>();
			Make("ControlLabel2", Get("ControlsPanel")).AddComponent<UILabel>();
			Notify notify = Make("Menu").AddComponent<Notify>();
			notify.mainPanel = Get("MainPanel");
			notify.optionsPanel = Get("OptionsPanel");
			notify.controlsPanel = Get("ControlsPanel");
			notify.exitPanel = Get("ExitPanel");
			Make("Ads").AddComponent<AdmobAdTest>();
		}
		else if (scene == "loading")
		{
			Make("LoadingImage").AddComponent<GUITexture>();
			Get("LoadingImage").AddComponent<Loading>();
		}
		else if (scene == "race")
		{
			GameObject kart = Make("Kart");
			// Tagged so that a lookup by the Player tag finds the kart.
			kart.tag = "Player";
			kart.AddComponent<Rigidbody>();
			kart.AddComponent<CarControleScript>();
			foreach (string name in new[] { "FrontLeft", "FrontRight", "RearLeft", "RearRight" })
			{
				GameObject wheel = Make(name, kart);
				bool front = name.StartsWith("Front");
				// For example, RearRight gets (0.8, 0.55, -1.2).
				wheel.transform.position = new Vector3(name.EndsWith("Left") ? -0.8f : 0.8f, 0.55f, front ? 1.2f : -1.2f);
				wheel.AddComponent<WheelCollider>();
				WheelScript script = wheel.AddComponent<WheelScript>();
				// The front wheels only steer; the rear wheels drive and take the handbrake.
				script.typeOfWheel = front ? wheelTypes.Steer : wheelTypes.Motor;
				script.handBreakable = !front;
				script.wheelTransform = Make(name + "Mesh", wheel).transform;
			}
			foreach (string name in new[] { "nitro", "pedal", "reverse" })
				Make(name).AddComponent<GUITexture>().texture = new Texture { width = 128, height = 128 };
			Make("NitroSlider").AddComponent<UISlider>();
			Get("NitroSlider").AddComponent<CarNitro>();
			Make("PedalButton").AddComponent<WheelNGUi>();
			Make("Camera").AddComponent<CameraFollow>();
			// Stored by the race setup that is not among these scripts.
			PlayerPrefs.SetInt("TotalLaps", 3);
		}
		else throw new ArgumentException("unknown scene " + scene);
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject made = new GameObject(name);
		// With no parent, the null-conditional operator gives a null parent, which makes the
		// object a root.
		made.transform.parent = parent?.transform;
		return made;
	}

	/// <summary>
	/// Unlike GameObject.Find, this also finds inactive objects, and First throws if no object has
	/// the name.
	/// </summary>
	public GameObject Get(string name) { return GameObject.sceneObjects.First(g => g.name == name); }

	/// <summary>
	/// Only objects active through their whole parent chain count, so the labels under a hidden
	/// ControlsPanel get no messages; the list is built again on each call.
	/// </summary>
	static MonoBehaviour[] Scripts() { return GameObject.sceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray(); }

	// Calls a message on every enabled script of an active object, private ones too.
	static void Send(string message)
	{
		// Because Scripts is evaluated once for each message, a panel shown during Update already
		// gets LateUpdate and OnGUI in the same frame. A script without the method is skipped
		// through the null-conditional call.
		foreach (MonoBehaviour script in Scripts().Where(s => s.enabled))
			script.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(script, null);
	}

	public void Frame(string line)
	{
		// Input lasts for one line only, so a held button or touch has to be repeated on every
		// line.
		Input.touches.Clear();
		Input.buttons.Clear();
		Input.axes.Clear();
		Input.keysDown.Clear();
		Input.acceleration = new Vector3();
		// Each keyword takes its arguments through ++i. For example, "touch 1100 50 hold Vertical"
		// adds a Began touch at (1100, 50) and holds the Vertical button; if an argument is
		// missing, the array index throws.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string clicked = null;
		for (int i = 0; i < w.Length; i++)
		{
			switch (w[i])
			{
				case "touch":
				case "release":
					Input.touches.Add(new Touch { phase = w[i] == "touch" ? TouchPhase.Began : TouchPhase.Ended, position = new Vector2(Number(w[++i]), Number(w[++i])) });
					break;
				case "tilt": Input.acceleration = new Vector3(Number(w[++i]), 0, 0); break;
				case "hold": Input.buttons.Add(w[++i]); break;
				case "axis": Input.axes[w[++i]] = Number(w[++i]); break;
				case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(w[++i])); break;
				case "click": clicked = w[++i]; break;
				// In the stub, forward is always (0, 0, 1), so "speed -5" sets the velocity to (0,
				// 0, -5).
				case "speed": Get("Kart").transform.rigidbody.velocity = Get("Kart").transform.forward * Number(w[++i]); break;
				case "rpm":
					float rpm = Number(w[++i]);
					foreach (WheelScript wheel in Scripts().OfType<WheelScript>())
						wheel.GetComponent<WheelCollider>().rpm = rpm;
					break;
				case "pref":
					string key = w[++i], value = w[++i];
					// Tried as an int, then as an invariant float, then kept as a string: "3" is
					// stored as an int, "50.0" as a float and "Race2" as a string.
					if (int.TryParse(value, out int n)) PlayerPrefs.SetInt(key, n);
					else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) PlayerPrefs.SetFloat(key, f);
					else PlayerPrefs.SetString(key, value);
					break;
				case "web": web = true; break;
				default: throw new ArgumentException("unknown word " + w[i]);
			}
		}
		// Run after the words are parsed, so the first line's prefs and input are already set when
		// Start runs; every Awake runs before any Start.
		if (!started)
		{
			started = true;
			Send("Awake");
			Send("Start");
		}
		foreach (WheelScript wheel in Scripts().OfType<WheelScript>())
			wheel.showButton &= !web;
		// A click calls a public method of that name on every script of an active object, enabled
		// or not, before FixedUpdate.
		if (clicked != null)
			foreach (MonoBehaviour script in Scripts())
				script.GetType().GetMethod(clicked)?.Invoke(script, null);
		Send("FixedUpdate");
		Send("Update");
		Send("LateUpdate");
		Send("OnGUI");
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Reports activeSelf, so a child of a hidden panel can still be reported as shown.
	/// </summary>
	string Shown(params string[] names) { return string.Join(" ", names.Select(n => n + (Get(n).activeSelf ? " shown" : " hidden"))); }

	public string State()
	{
		if (scene == "menu")
			return Shown("MainPanel", "OptionsPanel", "ControlsPanel", "ExitPanel", "Button") + "\nlabels: "
				+ Get("ControlLabel").GetComponent<UILabel>().text + " | " + Get("ControlLabel2").GetComponent<UILabel>().text;
		if (scene == "loading")
			return "image inset " + Get("LoadingImage").guiTexture.pixelInset + " sleepTimeout " + Screen.sleepTimeout;
		// Any scene other than menu and loading is reported as the race.
		CarControleScript car = Get("Kart").GetComponent<CarControleScript>();
		string state = string.Join(" ", new[] { "pedal", "reverse", "nitro" }.Select(n => n + (Get(n).guiTexture.enabled ? " on " : " off ") + Get(n).guiTexture.pixelInset))
			+ "\nslider " + Get("NitroSlider").GetComponent<UISlider>().value + " stored pedal " + PlayerPrefs.GetInt("pedal")
			+ " lap " + CarCheckpoint.currentLap + " checkpoint " + CarCheckpoint.currentCheckpoint
			+ "\nkart speed " + car.currentSpeed + " braked " + car.braked + " camera " + Get("Camera").transform.position;
		// The wheels come out in the order they were made: FrontLeft, FrontRight, RearLeft,
		// RearRight.
		foreach (WheelScript wheel in Scripts().OfType<WheelScript>())
		{
			WheelCollider c = wheel.GetComponent<WheelCollider>();
			state += "\n" + wheel.gameObject.name + " motor " + c.motorTorque + " brake " + c.brakeTorque + " steer " + c.steerAngle
				+ " stiffness " + c.forwardFriction.stiffness + "/" + c.sidewaysFriction.stiffness + " extremum " + c.sidewaysFriction.extremumValue
				+ " mesh " + wheel.wheelTransform.position + " angles " + wheel.wheelTransform.localEulerAngles;
		}
		return state;
	}

	static void Main(string[] args)
	{
		// Makes the string concatenation in State print floats with a point no matter what the
		// machine's culture is.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host host = new Host(args[0]);
		string line;
		// Runs until standard input ends, printing one state block for each line.
		while ((line = Console.ReadLine()) != null)
		{
			host.Frame(line);
			Console.WriteLine(host.State());
		}
	}
}
