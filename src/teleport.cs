/*
 * Moves a player car that enters this trigger to the exit's x position, keeping its y and z.
 */
using UnityEngine;

public class teleport : MonoBehaviour {
	public GameObject teleport_exit;
	public GameObject obj;

	void Start ()
	{
	
	}

	void Update ()
	{
		// The move happens in the next Update, after the trigger callback. Clearing obj makes it
		// run once per entry.
		if(obj)
		{
			obj.transform.position = new Vector3(teleport_exit.transform.position.x, obj.transform.position.y, obj.transform.position.z);
			obj = null;
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.name == "Car_1" | col.name == "Car_2" | col.name == "Car_3" | col.name == "Car_4" | col.name == "Car_5" | col.name == "Car_6" | col.name == "Car_7")
		{
			obj = col.gameObject;
		}
	}
}
