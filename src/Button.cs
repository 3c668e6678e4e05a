/*
 * Invokes the assigned callFunction whenever OnTouchUp reaches this object.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	public SignalFunction callFunction;
	
	void OnTouchUp() {
		callFunction.Invoke();
	}
}
