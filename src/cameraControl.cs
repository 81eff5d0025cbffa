using UnityEngine;

public class cameraControl : MonoBehaviour {

	public int camNumber; 
	public GameObject[] cameras; 
	public string[] type;
	
	void Start () {
		
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.C)) { 
			ChangeCamera(); 
		} 
	} 
	
	public void ChangeCamera() { 
		// Advances to the next camera and wraps to index 0 after the last, so with 3 cameras the
		// order is 0, 1, 2, 0. An empty array throws.
		if (camNumber < cameras.Length - 1) { 
			camNumber = camNumber + 1; 
		} else {
			camNumber = 0; 
		} 
		for (int i = 0; i < cameras.Length; i++) { 
			if (i != camNumber) { 
				cameras[i].GetComponent<Camera>().enabled = false; 
			} 
		} 
		cameras[camNumber].GetComponent<Camera>().enabled = true; 
	} 
}
