// Stand-in for the player's car controller (a driving-physics asset): the driver sets speed in
// km/h and the car moves along +x at speed / 3.6 units a second.
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
	public float speed;
	/// <summary>Nitro, 0..100.</summary>
	public float powerShift;

	void Update()
	{
		transform.position += new Vector3(speed / 3.6f * Time.deltaTime, 0, 0);
	}
}
