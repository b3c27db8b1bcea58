/*
 * Runs the race HUD and the end-of-race payout. Start loads saved settings from PlayerPrefs, sets
 * starting health for the chosen car and resets the static counters that add_point and clash
 * change during play. Each frame Update drives the timer, distance, points and bars from the
 * active VehicleControl's speed. When time or health runs out, Update shows the results once,
 * banks the earnings and saves a new best score. The paused, menu and restart button handlers set
 * Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;


public class GUI_element : MonoBehaviour {
	
	public int id_map;
	/// <summary>
	/// Static so clash can subtract collision damage directly; Start overwrites it for each car.
	/// </summary>
	public static float HP = 100;
	[HideInInspector]
	public float _hp;
	[HideInInspector]
	public float opposite_lane_dist;
	[HideInInspector]
	public float distance;

	int selected_wheel;
	int bonus_money;

	int max_braek;
	int id_car;
	int id_mode_save;

	int money;
	int money_overtaking;
	int money_distance;
	int money_opposite;
	int money_total;
	
	int control;
	int paused_on_off;

	/// <summary>
	/// Static, so other scripts can write them; Start zeroes time_add, overtaking and point_race
	/// because statics keep their values across scene loads.
	/// </summary>
	public static int time_add;
	public static int overtaking; 
	public static int point_race;
	public static int point_race_load;

	public VehicleControl[] script_control;

	public Text text_bonus_money;

	public Text Text_score;
	public Text Text_overtaking;
	public Text Text_distance;
	public Text Text_opposite;

	public Text Text_money_overtaking;
	public Text Text_money_distance;
	public Text Text_money_opposite;
	public Text Text_money_total;

	public Text text_point;
	public Text text_dist;
	public Text text_time_race;

	public Image add_time;
	public  Image hp_box;
	public  Image nitro_box;
	public  Image opposite_lane;
	public Image high_speed;
			
	public RectTransform game_over;
	public  RectTransform control_button;
	public  RectTransform control_axel;
	public  RectTransform paused_box;

	/// <summary>
	/// Guards the game-over block so results and money are applied once per race.
	/// </summary>
	bool finish;

	[HideInInspector]
	public float time_race = 60;


	void Start () {
	
		control = PlayerPrefs.GetInt ("control");
		money = PlayerPrefs.GetInt ("money");

		id_mode_save = PlayerPrefs.GetInt ("id_mode_save");
		// Best score is stored per mode, keyed by id_mode_save.
		point_race_load = PlayerPrefs.GetInt ("point_race_load_" + id_mode_save);
		
		id_car = PlayerPrefs.GetInt ("id_car");
		max_braek = PlayerPrefs.GetInt ("max_braek_"+id_car);
		selected_wheel = PlayerPrefs.GetInt ("selected_wheel_"+id_car);

		time_race = 60f;

		point_race = 0;

		overtaking = 0;

		time_add = 0;

		finish = false;
		
		// Base health depends on the car and each max_braek level adds 3, e.g. car 2 at level 4
		// gets 60 + 12 = 72; any other id_car keeps the previous HP.
		switch (id_car) {
		case 0:
			HP = 70 + max_braek * 3;
			break;
		case 1:
			HP = 65 + max_braek * 3;
			break;
		case 2:
			HP = 60 + max_braek * 3;
			break;
		case 3:
			HP = 50 + max_braek * 3;
			break;
		case 4:
			HP = 45 + max_braek * 3;
			break;
		case 5:
			HP = 40 + max_braek * 3;
			break;
		case 6:
			HP = 90 + max_braek * 3;
			break;	
		}
		_hp = HP; 
		
		// control 0 shows the on-screen buttons; any other value shows the axel control.
		if (control == 0) {
			
			control_button.gameObject.SetActive (true);
			
		} else {
						
			control_axel.gameObject.SetActive (true);
		}

	}
	
	// Update is called once per frame
	void Update () {
		
		/////// TIME_RACE
		
		if (time_race > 0 && time_add == 0 && HP > 0) {
			
			time_race -= Time.deltaTime;
			
		} else if (script_control [id_car].speed > 40 && HP > 0) {  //// ADD TIME 
						
			// Reached when time_add is nonzero or the clock has run out; after game over HP is 0,
			// so neither branch runs and the clock stops.
			time_race += Time.deltaTime  * 5;
						
		}	
		
		/////// DIST
		
		distance += script_control[id_car].speed * Time.deltaTime / 3.5f;
		
		/////// TEXT
						
		text_point.text = string.Empty + point_race;
		text_dist.text = Mathf.Round(distance) + "m.";
		text_time_race.text = Mathf.Round(time_race) + "sec.";
		
		///// POINT_RACE
		
		if (script_control[id_car].speed > 100 && paused_on_off == 0) {
						
			// Points are added every frame, so speed 180 gives round(1.8) = 2 per frame. The
			// paused check is needed because Update keeps running while timeScale is 0.
			if (gameObject.transform.position.z > -38 ||  script_control[id_car].speed > 140)
				point_race += Mathf.RoundToInt(script_control[id_car].speed/100);   
			else 
				point_race += Mathf.RoundToInt(script_control[id_car].speed/200);   
			
		}

		if (script_control[id_car].speed > 140) {
						
			high_speed.gameObject.SetActive (true); 
			
		} else {
			
			high_speed.gameObject.SetActive (false); 
			
		}

		//// OPPOSITE_LANE
		
		if (gameObject.transform.position.z > -38 & id_mode_save == 1 | gameObject.transform.position.z > -38 & id_mode_save == 3)   {
			
			// z above -38 counts as the opposite lane, only in modes 1 and 3; & binds tighter than
			// |, so each mode test pairs with the position test.
			opposite_lane.gameObject.SetActive (true); 
			// Opposite-lane metres divide by 3.5, as distance does.
			opposite_lane_dist += script_control [id_car].speed * Time.deltaTime / 3.5f;
			
		} else {
			
			opposite_lane.gameObject.SetActive (false); 
			
			
		}
		
		///// OTHER
		
		nitro_box.fillAmount = script_control [id_car].powerShift / 100;
		hp_box.fillAmount = HP / _hp;
		
		if (time_add == 1) {
			
			add_time.gameObject.SetActive (true); 
			
		} else {
			
			add_time.gameObject.SetActive (false);
			
		}
		
		
		// HP is forced to 0 so the timer branches above stay off on later frames.
		if ((time_race <= 0 || HP <= 0) && !finish) {

			HP = 0;
			game_over.gameObject.SetActive (true);

			Text_score.text = string.Empty + point_race;
			Text_overtaking.text = overtaking + ">";
			Text_distance.text = Mathf.RoundToInt(distance) + "m>";
			Text_opposite.text = Mathf.RoundToInt(opposite_lane_dist) + "m>";

			// Pays 10 per overtake, 0.08 per metre and 0.10 per opposite-lane metre, e.g. 12
			// overtakes, 2000 m and 500 m give 120 + 160 + 50 = 330.
			money_overtaking = overtaking * 10;
			money_distance = Mathf.RoundToInt(distance * 0.08f);
			money_opposite = Mathf.RoundToInt(opposite_lane_dist * 0.10f);
			
			money_total = money_overtaking + money_distance + money_opposite;
			
			// Wheel 4 adds 5% and wheel 5 adds 10% of the total, e.g. 33 on 330; other wheels
			// leave bonus_money at 0.
			if (selected_wheel == 4) {

				bonus_money = Mathf.RoundToInt(0.05f * money_total);

			} 
			
			if (selected_wheel == 5) {
				bonus_money = Mathf.RoundToInt(0.1f * money_total);
			}
			
			Text_money_overtaking.text = money_overtaking + string.Empty;  
			Text_money_distance.text = money_distance + string.Empty;  
			Text_money_opposite.text = money_opposite + string.Empty; 
			Text_money_total.text = money_total + "$";
			text_bonus_money.text = "Bonus +" + bonus_money+ "$";

			money += money_total + bonus_money;
			PlayerPrefs.SetInt ("money", money);

			// Only a score above the saved one for this mode is written; otherwise AdmobAd is
			// asked to load an interstitial.
			if (point_race > point_race_load) {
							
				PlayerPrefs.SetInt ("point_race_load_" + id_mode_save, point_race);

			} else {

						AdmobAd.Instance().LoadInterstitialAd (false); 
			}


			///// RESET

			finish = true;
		}
		 

		// Hides the banner on every unpaused frame, undoing the banner that paused loads.
		if (paused_on_off == 0) {
					
					AdmobAd.Instance().HideBannerAd();
		}
			 
					
	}
	/// <summary>
	/// Toggles pause; timeScale 0 makes Time.deltaTime 0, so timer and distance stop while the
	/// pause box shows.
	/// </summary>
	public void paused () {
		
		if (paused_on_off == 0) {
				
					AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.BottomCenter);
			
			paused_on_off = 1;
			Time.timeScale = 0;
			paused_box.gameObject.SetActive (true);
			
		} else {
			
			paused_on_off = 0;
			Time.timeScale = 1;

			paused_box.gameObject.SetActive (false);
			
		}
	}

	public void menu () {
		
		// timeScale is global and carries into the next scene, so it is reset to 1 before loading.
		paused_on_off = 0;
		Time.timeScale = 1;
		Application.LoadLevel ("garage");
		
	}
	
	public void restart () {
		
		paused_on_off = 0;
		Time.timeScale = 1;
		Application.LoadLevel ("map_"+id_map);
		
	}
}
