using UnityEngine;

public class UIRotate : MonoBehaviour {

	public Space rotateSpace;

	// Update is called once per frame
	void Update () {
		// Turns one degree per frame around Z, so the speed depends on the frame rate.
		transform.Rotate (new Vector3(0,0,1), rotateSpace);
	}
}
