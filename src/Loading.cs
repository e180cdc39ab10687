/*
 * Starts loading the scene named by the LeveltoLoad preference in the background, with the
 * attached texture stretched over the screen meanwhile.
 */
using UnityEngine; 

public class Loading : MonoBehaviour { 
   AsyncOperation ao; 
    GUITexture loadgui;
  	      
    void Start() { 
		loadgui = GetComponent<GUITexture>();
		loadgui.pixelInset = new Rect(-Screen.width/2,-Screen.height/2, Screen.width, Screen.height);
	
        ao = Application.LoadLevelAsync(PlayerPrefs.GetString("LeveltoLoad")); 
    }
	void Update()
	{
		// Set every frame so the screen stays awake during loading.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

  void OnGUI() { 
    if (ao != null) {
	  }
    }
}
