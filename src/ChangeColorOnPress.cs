/*
 * Tints the object with pressColor on OnTouchDown and restores white on OnTouchExit or OnTouchUp.
 * It uses either its own SpriteRenderer or, when threeSlice is set, a ThreeSlice component that is
 * looked up on the first press.
 */
using UnityEngine;
public class ChangeColorOnPress : MonoBehaviour {
	public Color pressColor = new Color(0.7f, 0.7f, 0.7f);
	public bool threeSlice;
	private Color startColor;
	private SpriteRenderer render;
	private ThreeSlice slice;
    private SpriteRenderer[] objects;
	
	void Start () {
		if(threeSlice == false) {
			render = GetComponent<SpriteRenderer>();
		}		
		// The colour restored later is always white, not the sprite's colour at start.
		startColor = Color.white;
	}

	
	void OnTouchDown () {
		if(threeSlice) {
			if(!slice) {
				slice = GetComponent<ThreeSlice>();
			}
			
			if(!slice) {
				Debug.LogError(slice + " is not found, can't change the color");
			}
			
			slice.ChangeColor(pressColor);
		} else {
			if(render) {
				render.color = pressColor;
			}
		}
	}
	
	void OnTouchExit () {
		if(threeSlice) {
			// slice is only looked up in OnTouchDown, so this path relies on a press having come
			// first.
			slice.ChangeColor(startColor);
		} else {
			if(render) {
				render.color = startColor;
			}
		}
	}
	
	void OnTouchUp () {
		if(threeSlice) {
			slice.ChangeColor(startColor);
		} else {
			if(render) {
				render.color = startColor;
			}
		}
	}
}
