using UnityEngine;
using System.Collections.Generic;

/* Sends OnTouchDown, OnTouchUp and OnTouchExit to the objects that the touches hit through this camera */
[RequireComponent(typeof(Camera))]
public class TouchInput : MonoBehaviour {
	
	public LayerMask touchInputMask;
	
	// The object that each finger touches down on
	private Dictionary<int, GameObject> touched = new Dictionary<int, GameObject>();
	private RaycastHit hit;
	
	void Update()
	{
		foreach(Touch touch in Input.touches)
		{
			GameObject recipient = null;
			Ray ray = camera.ScreenPointToRay(touch.position);
			if(Physics.Raycast(ray, out hit, 100, touchInputMask))
			{
				recipient = hit.transform.gameObject;
			}
			
			GameObject touchedObject;
			touched.TryGetValue(touch.fingerId, out touchedObject);
			// A finger that leaves its object, or is canceled, exits it
			if(touchedObject != null && (touchedObject != recipient || touch.phase == TouchPhase.Canceled))
			{
				touched.Remove(touch.fingerId);
				touchedObject.SendMessage("OnTouchExit", hit.point, SendMessageOptions.DontRequireReceiver);
			}
			
			if(recipient == null)
				continue;
			
			if(touch.phase == TouchPhase.Began)
			{
				touched[touch.fingerId] = recipient;
				recipient.SendMessage("OnTouchDown", hit.point, SendMessageOptions.DontRequireReceiver);
			}
			else if(touch.phase == TouchPhase.Ended)
			{
				touched.Remove(touch.fingerId);
				recipient.SendMessage("OnTouchUp", hit.point, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
