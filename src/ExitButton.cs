/*
 * Places a 3D exit button near the right screen edge and switches between pressed and normal
 * materials on mouse events. It lives only in the candybombs_amazon variant, where mouse input is
 * enabled and the mesh renderer switched on after 2.7 s; other variants destroy it in Start.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{
	public Camera menuCamera;
	public PopupManager popupManager;
	
	
	private bool wasClicked = false;
	private int scaleCounter = 0;

	private bool enableMouse = false;


	private bool growing = true;
	private float scaleFactor = 0.005f;


	private MeshRenderer meshButton;


	private bool once = true;

	// materials
	public Material[] materials = new Material[3];


	private int lastScreenWidth = -1;

	void Start()
	{
		Vector3 position = menuCamera.WorldToScreenPoint(gameObject.transform.position);
		// Keeps the button's screen y and depth but sets x one twenty-fifth of the width in from
		// the right edge; at 1000 px wide, x is 960.
		Vector3 newPosition = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width-Screen.width/25f, position.y, position.z));
		meshButton = GetComponent<MeshRenderer>();

		lastScreenWidth = Screen.width;

		

		gameObject.transform.position = newPosition;

		if (GamePlay.otherversion == OtherVersion.candybombs_amazon) {
			Invoke ("enableMouseOptions", 2.7f);			
		} else {
			Destroy (gameObject);
		}
		
	}

	void Update()
	{
		// Repeats the placement whenever the screen width changes, such as after a resize or
		// rotation.
		if (Screen.width != lastScreenWidth) 
		{
			Vector3 position = menuCamera.WorldToScreenPoint(gameObject.transform.position);
		Vector3 newPosition = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width - Screen.width / 25f, position.y, position.z));

		lastScreenWidth = Screen.width;

		gameObject.transform.position = newPosition;
		}

	}

	void OnMouseDown()
	{
		// Until enableMouseOptions runs, mouse events are ignored.
		if (enableMouse) {
			wasClicked = true;
			transform.gameObject.GetComponent<Renderer> ().material = materials [2];	//pressed
			Activate ();
		}
	}
	
	
	
	
	void OnMouseUp()
	{
		if (enableMouse && wasClicked)
		{
			wasClicked = false;
			
			transform.gameObject.GetComponent<Renderer>().material = materials[0];
		}
	}

	void OnMouseExit()
	{
		if (enableMouse) {
			wasClicked = false;
			
			transform.gameObject.GetComponent<Renderer> ().material = materials [0];
			Deactivate ();
		}
	}
	

	
	
	// Useful members
	
	void Activate()
	{
	}
	
	
	
	void Deactivate()
	{
	}


	
	void StartGame()
	{
		SoundEffect.Play(Sound.button);
	}
	
	
	void enableMouseOptions()
	{
		enableMouse = true;
		meshButton.enabled = true;
	}
}
