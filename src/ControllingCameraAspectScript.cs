/*
 * Fits this camera's viewport to a centred 16:9 area once at start, adding bars above and below on
 * narrower windows and at the sides on wider ones.
 */
using UnityEngine;

public class ControllingCameraAspectScript : MonoBehaviour 
{
	void Start() 
	{
		float targetaspect = 16.0f / 9.0f;
		float windowaspect = (float)Screen.width / Screen.height;
		float scaleheight = windowaspect / targetaspect;
		
		Camera camera = GetComponent<Camera>();
		
		// For a 4:3 window, scaleheight is 1.333 / 1.778 = 0.75, so the viewport gets height 0.75
		// at y = 0.125.
		if (scaleheight < 1.0f) 
		{
		    Rect rect = camera.rect;
		    
		    rect.width = 1.0f;
		    rect.height = scaleheight;
		    rect.x = 0;
		    rect.y = (1.0f - scaleheight) / 2.0f;
		    
		    camera.rect = rect;
		} 
		else 
		{ // add pillarbox
		    // For a 21:9 window, scaleheight is about 1.3125, so the width is about 0.762 at x ≈
		    // 0.119.
		    float scalewidth = 1.0f / scaleheight;
		   	Rect rect = camera.rect;
		   	
		    rect.width = scalewidth;
		    rect.height = 1.0f;
		    rect.x = (1.0f - scalewidth) / 2.0f;
		    rect.y = 0;
		    
		    camera.rect = rect;
		}
	}
}
