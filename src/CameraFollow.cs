/*
 * Snaps this object to the object tagged Player, finding it again whenever it is lost.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour 
{
	public Transform Target;
	
	private void  Start (){
		Target = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	private void  Update (){
		if(Target == null)
		{
			Target = GameObject.FindGameObjectWithTag("Player").transform;
		}
	}
	
	/// <summary>
	/// LateUpdate reads the player's position after this frame's movement.
	/// </summary>
	private void  LateUpdate (){
		transform.position = Target.position;
	}
}
