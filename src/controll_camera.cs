using UnityEngine;

/// <summary>
/// The camera rig; child 0 is the camera. It shows the trap when a level is passed, then goes back.
/// </summary>
public class controll_camera : MonoBehaviour {

	private Vector3 oldPos;
	private Quaternion oldRotate;

	public void passLevelThis(Vector3 pos, Vector3 angle)
	{
		oldPos = transform.position;
		oldRotate = transform.rotation;
		transform.position = pos;
		transform.eulerAngles = angle;
		gameControll.instance.turnOffTrap();
	}

	public void returnOldPos()
	{
		transform.position = oldPos;
		transform.rotation = oldRotate;
	}
}
