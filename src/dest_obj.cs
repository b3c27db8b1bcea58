using UnityEngine;

public class dest_obj : MonoBehaviour {

	void Start () {
		
		// Removes the object one second after it starts, so spawned copies do not pile up.
		Destroy(gameObject, 1f);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
