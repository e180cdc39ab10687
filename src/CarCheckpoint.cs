using UnityEngine;

//The lap and checkpoint counters, reset by WheelScript at the race's end.
public class CarCheckpoint : MonoBehaviour {
	public static int currentLap, currentCheckpoint;
}
