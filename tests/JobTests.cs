using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time, each on a freshly built scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// Null until the first Run or until a test builds a Host itself; after that the scene argument
	/// of Run is ignored.
	/// </summary>
	Host host;

	// Builds the scene on the first call, runs the frames and gives what the stand-ins printed.
	string Run(string scene, params string[] frames)
	{
		// Only the first call uses the scene name, so a test can build the Host beforehand (for
		// example to seed PlayerPrefs) and Run keeps it.
		host ??= new Host(scene);
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		// Output is redirected only while the frames run and is restored in finally, even when a
		// frame throws.
		Console.SetOut(printed);
		try { foreach (string frame in frames) host.Frame(frame); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	bool Shown(string name) { return host.Get(name).activeSelf; }
	WheelCollider Wheel(string name) { return host.Get(name).GetComponent<WheelCollider>(); }
	WheelScript Script(string name) { return host.Get(name).GetComponent<WheelScript>(); }
	GUITexture Button(string name) { return host.Get(name).guiTexture; }

	// Menu

	[Fact]
	public void MenuStartHidesOptionsControlsAndButton()
	{
		// The Host is built before the pref is set because its constructor calls
		// PlayerPrefs.DeleteAll, which would erase a value set earlier.
		host = new Host("menu");
		PlayerPrefs.SetInt("Sound", 0);
		// An empty line is a frame with no input; it still runs Awake and Start once, then one
		// round of updates.
		Run("menu", "");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.True(Shown("MainPanel") && !Shown("OptionsPanel") && !Shown("ControlsPanel") && !Shown("Button"));
	}

	[Fact]
	public void PanelButtonsSwitchPanels()
	{
		// The first empty frame runs setup, so the click arrives on a scene that has already
		// started.
		Run("menu", "", "click Options");
		Assert.True(Shown("OptionsPanel") && !Shown("MainPanel") && !Shown("ControlsPanel"));
		Run("menu", "click OptionBack");
		Assert.True(Shown("MainPanel") && !Shown("OptionsPanel"));
		Run("menu", "click Controls");
		Assert.True(Shown("ControlsPanel") && !Shown("MainPanel"));
		Assert.Contains("Accelerometer", host.Get("ControlLabel").GetComponent<UILabel>().text);
		Assert.Contains("Reverse on left side", host.Get("ControlLabel2").GetComponent<UILabel>().text);
		Run("menu", "click ControlBack");
		Assert.True(Shown("MainPanel") && !Shown("ControlsPanel"));
	}

	[Fact]
	public void BackKeyShowsExitPromptAlone()
	{
		Run("menu", "", "click Controls", "key Escape");
		Assert.True(Shown("ExitPanel") && !Shown("MainPanel") && !Shown("ControlsPanel") && !Shown("OptionsPanel"));
		Run("menu", "click No");
		Assert.True(Shown("MainPanel") && !Shown("ExitPanel"));
		Assert.Contains("Application.Quit", Run("menu", "click Yes"));
	}

	[Fact]
	public void PlayAndStoreLinksLeaveTheMenu()
	{
		Assert.Contains("LoadLevel KartSelect", Run("menu", "", "click Play"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", Run("menu", "click More"));
		Assert.Contains("details?id=com.ExampleStudio.KartRacer3D", Run("menu", "click playStoreLink"));
	}

	[Fact]
	public void InterstitialShowsOnlyWhenAdsAreEnabled()
	{
		Assert.Contains("interstitial", Run("menu", ""));
		AdmobAd.adsEnabled = false;
		// A second instance builds its own menu scene, which clears the shared object list and
		// runs Start again with ads off; finally restores the static flag for the tests that
		// follow.
		try { Assert.DoesNotContain("interstitial", new JobTests().Run("menu", "")); }
		finally { AdmobAd.adsEnabled = true; }
	}

	// Loading

	[Fact]
	public void LoadsStoredLevelFullscreenWithoutSleep()
	{
		// Reset first because Screen.sleepTimeout is static and may hold a value from another
		// test.
		Screen.sleepTimeout = 0;
		Assert.Contains("LoadLevelAsync Race2", Run("loading", "pref LeveltoLoad Race2"));
		// That is (-width/2, -height/2, width, height) for the stub's 1280 by 720 screen.
		Assert.Equal("(-640, -360, 1280, 720)", host.Get("LoadingImage").guiTexture.pixelInset.ToString());
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	// Race

	[Fact]
	public void PedalRightReverseLeftNitroHidden()
	{
		Run("race", "");
		Assert.Equal("(1024, 0, 192, 192)", Button("pedal").pixelInset.ToString());
		Assert.Equal("(64, 0, 192, 192)", Button("reverse").pixelInset.ToString());
		Assert.True(Button("pedal").enabled && !Button("nitro").enabled);
	}

	[Fact]
	public void TouchingPedalOrReverseDrivesMotorWheels()
	{
		// (1100, 50) lies inside the pedal rectangle checked below, x 1024 to 1216 and y 0 to 192,
		// and (100, 50) lies inside the reverse one, x 64 to 256.
		Run("race", "touch 1100 50", "touch 1100 50");
		Assert.Equal(100, Wheel("RearLeft").motorTorque);
		Assert.Equal(0, Wheel("FrontLeft").motorTorque);
		Run("race", "touch 100 50", "touch 100 50");
		Assert.Equal(-80, Wheel("RearRight").motorTorque);
	}

	[Fact]
	public void LiftedFingerDoesNotDrive()
	{
		Run("race", "touch 1100 50", "release 1100 50", "");
		Assert.Equal(0, Wheel("RearLeft").motorTorque);
	}

	[Fact]
	public void TorqueIsCutAtTopSpeedAndReverseLimit()
	{
		// 50 and -15 are CarControleScript's topSpeed and the negative of its maxReverseSpeed.
		Run("race", "touch 1100 50", "speed 50");
		Assert.Equal(0, Wheel("RearLeft").motorTorque);
		Run("race", "speed -15");
		Assert.Equal(0, Wheel("RearLeft").motorTorque);
	}

	[Fact]
	public void TiltSteersLessAsSpeedRises()
	{
		Run("race", "tilt 0.5");
		// At speed 0, 15 is half of lowSpeedSteerAngel's 30.
		Assert.Equal(15, Wheel("FrontLeft").steerAngle);
		Run("race", "speed 20 tilt 0.5");
		Assert.Equal(10, Wheel("FrontRight").steerAngle);
	}

	[Fact]
	public void InvertSteerTurnsTheOtherWay()
	{
		Run("race", "");
		// Set after the first frame, so Start has already run before the flag changes.
		Script("FrontLeft").invertSteer = true;
		Run("race", "tilt 0.5");
		Assert.Equal(-15, Wheel("FrontLeft").steerAngle);
	}

	[Fact]
	public void KeyboardModeSteersAndBrakesByAxes()
	{
		// With web set, the Horizontal axis of -0.5 decides the sign even though tilt is 1; the
		// brake of 20 equals decellarationSpeed.
		Run("race", "web tilt 1 axis Horizontal -0.5");
		Assert.Equal(-15, Wheel("FrontLeft").steerAngle);
		Assert.Equal(20, Wheel("FrontLeft").brakeTorque);
		Run("race", "touch 1100 50 hold Vertical");
		Assert.Equal(0, Wheel("FrontLeft").brakeTorque);
	}

	[Fact]
	public void CoastingBrakesOnlyWithNoFingerDown()
	{
		Run("race", "");
		// 20 is decellarationSpeed. The touch at (600, 400) is outside both buttons, yet it still
		// removes the coasting brake.
		Assert.Equal(20, Wheel("RearLeft").brakeTorque);
		Run("race", "touch 600 400");
		Assert.Equal(0, Wheel("RearLeft").brakeTorque);
	}

	[Fact]
	public void HandbrakeSlidesRearWheelsUntilReleased()
	{
		Run("race", "touch 1100 50", "speed 20 hold Jump");
		WheelCollider c = Wheel("RearLeft");
		float[] Rear() { return new[] { c.brakeTorque, c.motorTorque, c.forwardFriction.stiffness, c.sidewaysFriction.stiffness, c.sidewaysFriction.extremumValue }; }
		// 200 is maxBrakeTorque.
		Assert.Equal(new[] { 200, 0, 0.05f, 0.085f, 300 }, Rear());
		Run("race", "speed 1 hold Jump touch 1100 50");
		Assert.Equal(new[] { 200, 0, 1, 1, 300f }, Rear());
		Run("race", "touch 1100 50");
		Assert.Equal(new[] { 0, 100, 1, 1, 10000f }, Rear());
	}

	[Fact]
	public void SteerWheelsSlipWhileReversing()
	{
		Run("race", "speed -5");
		Assert.Equal(0.085f, Wheel("FrontLeft").sidewaysFriction.stiffness);
		Assert.Equal(1, Wheel("RearLeft").sidewaysFriction.stiffness);
		Run("race", "speed 5");
		Assert.Equal(1, Wheel("FrontLeft").sidewaysFriction.stiffness);
	}

	[Fact]
	public void WheelMeshSitsOnGroundSpinsAndSteers()
	{
		Run("race", "rpm 120 tilt 0.5");
		Transform mesh = Script("FrontLeft").wheelTransform;
		Assert.Equal(0.5f, mesh.position.y);
		// 14.4 is 120 rpm turned into degrees over one 0.02 s step: 120 / 60 × 360 × 0.02.
		Assert.Equal(14.4f, mesh.localEulerAngles.x, 3);
		Assert.Equal(15, mesh.localEulerAngles.y);
		host.Get("RearRight").transform.position = new Vector3(0, 2, 0);
		Run("race", "");
		Assert.Equal(1.7f, Script("RearRight").wheelTransform.position.y, 3);
	}

	[Fact]
	public void LastLapHidesButtonsAndResetsCounters()
	{
		Run("race", "pref LapCount 2");
		// The counters are static, so the test sets them directly between frames.
		CarCheckpoint.currentLap = 2;
		CarCheckpoint.currentCheckpoint = 5;
		Run("race", "");
		Assert.True(Button("pedal").enabled);
		Run("race", "pref LapCount 3");
		Assert.False(Button("pedal").enabled || Button("reverse").enabled);
		Assert.Equal(0, CarCheckpoint.currentLap + CarCheckpoint.currentCheckpoint);
	}

	[Fact]
	public void PedalButtonStoresOneOncePressed()
	{
		// Built first so that the stored 1 survives the constructor's DeleteAll and the test can
		// see whether the scene resets it.
		host = new Host("race");
		PlayerPrefs.SetInt("pedal", 1);
		Run("race", "");
		Assert.Equal(0, PlayerPrefs.GetInt("pedal"));
		Run("race", "click pedalngui", "");
		Assert.Equal(1, PlayerPrefs.GetInt("pedal"));
	}

	[Fact]
	public void NitroSliderShowsStoredNitro()
	{
		// "50.0" does not parse as an int, so the host stores it with SetFloat.
		Run("race", "pref Nitro 50.0");
		Assert.Equal(0.5f, host.Get("NitroSlider").GetComponent<UISlider>().value);
	}

	[Fact]
	public void CameraFollowsPlayerAndFindsItAgain()
	{
		Run("race", "");
		CameraFollow camera = host.Get("Camera").GetComponent<CameraFollow>();
		host.Get("Kart").transform.position = new Vector3(3, 1, 4);
		// With Target cleared, the camera has to find the kart again; the host tags the kart
		// Player.
		camera.Target = null;
		Run("race", "");
		Assert.Equal("(3, 1, 4)", camera.transform.position.ToString());
	}
}
