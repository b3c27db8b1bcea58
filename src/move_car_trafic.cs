/*
 * Moves a traffic car along a path chosen by its lane, and turns it into a physics object when the
 * player hits it. The lane comes from the spawn z position and the path is followed with iTween.
 * The static count in spawn_trafic is lowered whenever the car is destroyed.
 */
using UnityEngine;

public class move_car_trafic : MonoBehaviour {
	private bool caught;
	private bool crashed;
	private bool crash;
	private int id_mode_save;
	private int speed_car;
	private int line;
	public Collider front_col;

	void Start ()
	{
		id_mode_save = PlayerPrefs.GetInt("id_mode_save");
		// Lane bands: z above -34 is lane 1, -38 to -34 is lane 2, -44 to -40 is lane 3, below -45
		// is lane 4. In modes 0 and 2, lanes 1 and 2 turn +90 like lanes 3 and 4; in other modes
		// they turn -90.
		if(transform.position.z > -34)
		{
			line = 1;
			if(id_mode_save == 0 || id_mode_save == 2)
			{
				transform.Rotate(0, 90, 0);
			}else{
				transform.Rotate(0, -90, 0);
			}
		}

		if(transform.position.z < -34 & transform.position.z > -38)
		{
			line = 2;
			if(id_mode_save == 0 || id_mode_save == 2)
			{
				transform.Rotate(0, 90, 0);
			}else{
				transform.Rotate(0, -90, 0);
			}
		}

		if(transform.position.z < -40 & transform.position.z > -44)
		{
			line = 3;
			transform.Rotate(0, 90, 0);
		}

		if(transform.position.z < -45)
		{
			line = 4;
			transform.Rotate(0, 90, 0);
		}

		// The integer overload of Random.Range excludes the top value, so speed is 3 to 6.
		speed_car = Random.Range(3, 7);
		iTween.MoveTo(gameObject, iTween.Hash("path",iTweenPath.GetPath("move_line_"+line), "speed", speed_car));
		// Until a crash, the car is a kinematic trigger moved only by iTween.
		transform.collider.isTrigger = true;
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		crash = false;
		caught = false;
		crashed = false;
	}

	void Update ()
	{
		if(transform.position.x > 3800)
		{
			Destroy(gameObject);
			spawn_trafic.car_trafic_count-=1;
		}
		// The trigger callback only sets crash. Here the car becomes a solid, falling rigidbody
		// and its path tween stops. crashed keeps this from happening a second time.
		if(crash)
		{
			transform.collider.isTrigger = false;
			rigidbody.useGravity = true;
			rigidbody.isKinematic = false;
			transform.GetComponent<iTween>().enabled = false;
			crash = false;
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player" & !crashed)
		{
			crash = true;
			crashed = true;
		}
		if(col.tag == "clear_car_trafic")
		{
			crashed = true;
			Destroy(gameObject);
			spawn_trafic.car_trafic_count-=1;
		}
		// A car that touches another traffic car takes on its speed once, so cars don't drive
		// through each other.
		if(col.tag == "car_trafic" & !caught & !crashed)
		{
			speed_car = col.gameObject.GetComponent<move_car_trafic>().speed_car;
			iTween.MoveTo(gameObject, iTween.Hash("path",iTweenPath.GetPath("move_line_"+line), "speed", speed_car));
			caught = true;

		}
	}
}
