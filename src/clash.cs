/*
 * Subtracts collision damage from the static GUI_element.HP and spawns sparks.
 */
using UnityEngine;

public class clash : MonoBehaviour {
	
	public GameObject sparks;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision collision) {


		foreach (ContactPoint contact in collision.contacts) {
			
			Debug.DrawRay(contact.point, contact.normal, Color.white);

			// Checked per contact, so a hit at relative speed 30 with 2 contacts costs 3 + 3 = 6
			// HP.
			if (collision.relativeVelocity.magnitude > 10){
			
				Instantiate(sparks, contact.point, transform.rotation);
				
				GUI_element.HP -= collision.relativeVelocity.magnitude / 10;
				

			}
				

			
			
		}

		
	}
	
	
}
