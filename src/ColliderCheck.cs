using UnityEngine;

/* This script is for object you're expecting to collide with a trigger object
	 that needs to do something when on the object. This is much easier than using bools 
	 in the trigger jsut because some things may collide with it, and some things might not
	 
	 Put this script on the collider of the destination for vehicles
*/
public class ColliderCheck : MonoBehaviour {
	
	private void OnTriggerEnter(Collider other)
	{
		// Counts how many ParkingEnd triggers this collider is inside, and Level treats a count of
		// 4 as parked.
		if(other.CompareTag("ParkingEnd"))
		{
			if(Level.instance == null)
			{
				Debug.LogError("Please add a Level script to the scene");
			}
			Level.instance.colliderInBox += 1;
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("ParkingEnd"))
		{
			// Every exit has to match an earlier enter so the count can drop back below 4.
			Level.instance.colliderInBox -= 1;
		}
	}
}
