/*
 * Keeps the "pedal" PlayerPrefs flag at 0 every frame until pedalngui is called, which sets it to
 * 1 and stops further resets.
 */
using UnityEngine;

[System.Serializable]
public class WheelNGUi : MonoBehaviour {

    public WheelScript wheelObject;


    public bool isPedal = false;

    public virtual void Start() {
        


    }

    public virtual void Update()
    {

        if (!isPedal)
        {
            PlayerPrefs.SetInt("pedal", 0);
        }

       

    }

    public virtual void pedalngui()
    {
        PlayerPrefs.SetInt("pedal", 1);
        isPedal = true;
    }
}
