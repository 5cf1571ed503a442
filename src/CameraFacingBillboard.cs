using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
	// Orients the attached billboard to face the camera
	
	void LateUpdate()
	{
		// Runs after this frame's camera movement. Needs a camera tagged MainCamera.
		transform.LookAt(Camera.main.transform, transform.up);
	}
}
