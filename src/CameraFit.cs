/*
 * Sets the camera's field of view to 70 when the screen is narrower than 16:9, so a 4:3 screen
 * gives 1.333 / 1.778 = 0.75; wider screens keep the set value.
 */
using UnityEngine;

public class CameraFit : MonoBehaviour
{
	void Start () 
	{
		float targetRatio = 16.0f / 9.0f;
		float windowaspect = (float) Screen.width /  Screen.height;
		float scaleheight = windowaspect / targetRatio;
		Camera camera = GetComponent<Camera>();
		if ( scaleheight < 1.0f)
		{
			print ("less ");
			camera.fieldOfView = 70;
		} 
		else 
		{
			print (" not less ");
		}
	}

}
