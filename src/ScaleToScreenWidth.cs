/*
 * Sets this sprite's X scale so it spans the camera view's width. Y takes the same scale when
 * keepInRatio is set and otherwise keeps its current value.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleToScreenWidth : MonoBehaviour
{
	public Camera	orthoCamera;
	public bool		keepInRatio;
	
	void Start ()
	{
		ResizeSpriteToScreen();
	}

	void ResizeSpriteToScreen()
	{
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		
		if(sr == null) return;
		
		Vector3 scale = transform.localScale;
		scale.x = 1;
		
		
		float width = sr.sprite.bounds.size.x;
		float height = 10f;
		// With no camera assigned the access throws and the view height stays 10.
		try
		{
		height = orthoCamera.orthographicSize * 2;}
		catch
		{Debug.Log("could not find height, use 10 instead");}
		
		float worldScreenWidth = height;
		try
		{
		worldScreenWidth = height / Screen.height * Screen.width;}
		catch
		{Debug.Log("could not find width, use screen height instead");}
		
		scale.x = worldScreenWidth / width;
		
		if(keepInRatio)
			scale.y = scale.x;
		
		transform.localScale = scale;
	}
}
