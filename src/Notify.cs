/*
 * Drives the main menu by switching which of the main, options, controls and exit panels is
 * active. Escape opens the exit prompt, and the buttons quit, load the KartSelect scene or open
 * store pages. All panel fields must be assigned before Start runs.
 */
using UnityEngine;

public class Notify : MonoBehaviour 
{


	public GameObject mainPanel;
	public GameObject optionsPanel;
	public GameObject controlsPanel;
	public GameObject exitPanel;
	public GameObject playButton;
	public bool show;


	void Start()
	{
		// Sound is reset to on (1) every time this menu starts.
		PlayerPrefs.SetInt ("Sound", 1);
		optionsPanel.SetActive (false);
		controlsPanel.SetActive (false);

		show = true;
		// The object is looked up by name, so a scene object called Button must exist or the next
		// line throws.
		playButton = GameObject.Find ("Button");
		playButton.SetActive (false);

	}

	void Update()
	{
		// Set every frame to keep the screen awake while the menu is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			optionsPanel.SetActive (false);
			controlsPanel.SetActive (false);
			mainPanel.SetActive (false);
			exitPanel.SetActive (true);
		
		}
	}

	public void Yes()
	{
		Application.Quit();
	}

	public void No()
	{
		mainPanel.SetActive (true);
		controlsPanel.SetActive (false);
		exitPanel.SetActive (false);
	}

	public void Play()
	{
		Application.LoadLevel("KartSelect");
	}

	public void Options()
	{
		optionsPanel.SetActive (true);
		controlsPanel.SetActive (false);
		mainPanel.SetActive (false);
	}

	public void OptionBack()
	{
		optionsPanel.SetActive (false);
		controlsPanel.SetActive (false);
		mainPanel.SetActive (true);
	}

	public void Controls()
	{
		optionsPanel.SetActive (false);
		controlsPanel.SetActive (true);
		mainPanel.SetActive (false);

		// Start sets show to true, so unless it is changed later these labels are filled on each
		// visit.
		if(show)
		{
			UILabel control = GameObject.Find("ControlLabel").GetComponent<UILabel>();
			control.text = "* Left- Right Direction: Accelerometer";

			UILabel control2 = GameObject.Find("ControlLabel2").GetComponent<UILabel>();
			control2.text = "* Race Pedal on right side and Reverse on left side";
		}
	}

	public void ControlBack()
	{
		optionsPanel.SetActive (false);
		controlsPanel.SetActive (false);
		mainPanel.SetActive (true);
	}

	public void More()
	{
		// show picks which of two external pages opens.
		if(show)
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		else
			Application.OpenURL("http://examplestudio.example/");
	}

	public void playStoreLink()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.ExampleStudio.KartRacer3D");
	}
}
