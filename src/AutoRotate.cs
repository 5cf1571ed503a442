using UnityEngine;

public class AutoRotate : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Turns 50 degrees per second about world up, whatever the frame rate.
		transform.Rotate(Vector3.up, Time.deltaTime * 50f, Space.World);
	}
}
