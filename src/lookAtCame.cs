/*
 * Turns the object each frame to face the same way as the camera, taking gameControll's first
 * camera child when no camera is set.
 */
using UnityEngine;

public class lookAtCame : MonoBehaviour
{
	public GameObject cam;

    // Update is called once per frame
    void Update()
    {
		if (cam)
		{
			transform.LookAt(transform.position + cam.transform.rotation * Vector3.back * -1 , cam.transform.rotation * Vector3.up);
		}	
		else if(gameControll.instance){
			cam = gameControll.instance.cameraControll.transform.GetChild(0).gameObject;
		}
    }
}
