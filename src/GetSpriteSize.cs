/*
 * Holds only a getSize flag for the Inspector and runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class GetSpriteSize : MonoBehaviour {
	public bool getSize;
}
