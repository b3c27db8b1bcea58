/*
 * Detects traffic cars passed at speed and rewards each overtake. Each frame two short raycasts
 * look ahead and behind. A new hit on a car_trafic object adds nitro, increments
 * GUI_element.overtaking and adds a combo bonus to GUI_element.point_race, and timers decide how
 * long the popups stay visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class add_point : MonoBehaviour {
	
	/// <summary>
	/// Stays true while a ray touches something, so one car counts once until the rays clear.
	/// </summary>
	bool overtaking;
	public VehicleControl script_control;
	public AudioSource sound_over;
	
	private float timer_bonus_score;
	private float timer_show_point;
	private float timer_show;
	
	private int bonus_score	;
	
	public Text point_add;
	public Text nitro_add;
		
	void Start () {
		
		bonus_score = 0;
		
	}
	
	// Update is called once per frame
	void Update () {
				
		RaycastHit hit;
		
		// A car beside the player on either side counts only at speed 120 or more.
		if ((Physics.Raycast(transform.position, Vector3.forward, out hit, 2) || Physics.Raycast(transform.position, -Vector3.forward, out hit, 2)) && script_control.speed >= 120) {
			
			if (hit.collider.tag == "car_trafic"& !overtaking) {
				
				if (script_control.powerShift < 100) {

					script_control.powerShift += 10;
					timer_show = 1;
					
				}
						
				GUI_element.overtaking ++;
				
				timer_show_point = 1;
				
				bonus_score ++;
				timer_bonus_score = 5;
				
				// The combo grows by one for each overtake within 5 seconds of the last and is
				// worth 100 per step up to 500: the third quick overtake gives 300, the seventh
				// 500.
				if (bonus_score <= 5) {
				
					GUI_element.point_race += bonus_score * 100;
					point_add.text = "Bonus +"+bonus_score*100;
					
				} else {
					
					GUI_element.point_race += 500;
					point_add.text = "Bonus +"+500;
					
				}
				
				sound_over.Play();
				
 			}			
			
			overtaking = true;
			
		} else {
					
					overtaking = false;
						
		}
		
		////////////// shift_add//////////////
		if (timer_show > 0) {
						
			timer_show -= Time.deltaTime;
			nitro_add.gameObject.SetActive(true);
			
		} else {
			
			nitro_add.gameObject.SetActive(false);
			
		}
		
		////////////// bonus_add//////////////
		if (timer_bonus_score > 0) {
						
						timer_bonus_score -= Time.deltaTime;
			point_add.gameObject.SetActive(true);
						
		} else {
						
						bonus_score = 0;
						point_add.gameObject.SetActive(false);			
		}
			
}
}
