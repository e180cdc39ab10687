using UnityEngine; 

public class Loading : MonoBehaviour { 
   AsyncOperation ao; 
    GUITexture loadgui;
  	      
    void Start() { 
		loadgui = GetComponent<GUITexture>();
		// A centred inset the size of the screen stretches the image fullscreen.
		loadgui.guiTexture.pixelInset = new Rect(-Screen.width/2,-Screen.height/2, Screen.width, Screen.height);
	
        ao = Application.LoadLevelAsync(PlayerPrefs.GetString("LeveltoLoad")); 
    }
	void Update()
	{
		// -1 equals SleepTimeout.NeverSleep.
		Screen.sleepTimeout = -1;
	}

  void OnGUI() { 
    if (ao != null) {
	  }
    }
}
