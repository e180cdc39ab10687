/*
 * Shows the saved Nitro value on the attached slider every frame.
 */
using UnityEngine;
public class CarNitro : MonoBehaviour
{
	UISlider slider;
	void Awake()
	{
		slider =  GetComponent<UISlider>();
		EventDelegate.Add(slider.onChange, OnSliderChange);
	}
	void OnSliderChange()
	{	
	}

	void Update()
	{
		// A stored 50 shows as 0.5.
		slider.value = PlayerPrefs.GetFloat("Nitro")/100;
	}
}
