/*
 * Runs the garage screen, where the player picks a car, buys cars, wheels, paint and stat
 * upgrades, and chooses a race mode and map. Nearly all state lives in PlayerPrefs. Button
 * handlers write keys such as id_car, money or selected_wheel_<car>, and Update reads them back
 * every frame to redraw panels, prices and stat bars. The three edit modes (upgrades, paint and
 * wheel) are toggled by their select methods. buy_element charges for whichever mode is active, or
 * for the car itself when none is. select_mode, mode_race_id and select_map are called in that
 * order to save a race mode and load a map scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class garage : MonoBehaviour {

	/// <summary>
	/// Set to 1 by button_buy_map; select_map needs it for any map id other than 1.
	/// </summary>
	private int buy_map;
	/// <summary>
	/// Saved scores for race modes 0 to 3, read only in Start and shown in the mode selection box.
	/// </summary>
	private int point_race_load_mode_0;
	private int point_race_load_mode_1;
	private int point_race_load_mode_2;
	private int point_race_load_mode_3;
	/// <summary>
	/// Also saved under id_mode_save, which the race scene's traffic scripts read to choose lane
	/// directions and day or night lighting.
	/// </summary>
	private int id_mode_save;
	/// <summary>
	/// The last owned wheel on the current car, recorded when the player steps away from it. It is
	/// reset to 0 whenever the car changes.
	/// </summary>
	private int selected_wheel_back;
	private int buy_wheel;
	/// <summary>
	/// Indexed by wheel 0 to 5; Wheel_next and Wheel_back keep selected_wheel in that range.
	/// </summary>
	private int[] price_wheel = {0, 1000, 1000, 1500, 2000, 2500};
	private int selected_wheel;
	/// <summary>
	/// Indexed by id_car. Entry 0 is free, and Start marks car 0 as bought.
	/// </summary>
	private int[] price_car = {0, 5000, 10000, 15000, 20000, 25000, 30000};
	/// <summary>
	/// The price of the next level of each stat is 500 plus 100 per level already bought,
	/// recomputed every Update.
	/// </summary>
	private int price_upgrade_speed;
	private int price_upgrade_power;
	private int price_upgrade_break;
	/// <summary>
	/// Bought upgrade levels of the current car, 0 to 5, stored per car under keys such as
	/// max_speed_&lt;car&gt;.
	/// </summary>
	private int max_speed;
	private int max_power;
	private int max_braek;
	/// <summary>
	/// Per-car base stats set by the switch in Update; only the indicator bars use them.
	/// </summary>
	private int base_speed;
	private int base_power;
	private int base_braek;
	/// <summary>
	/// Selects the stat the upgrade purchase raises: 0 speed, 1 power, 2 brake. It is set by
	/// upgrades_button_name.
	/// </summary>
	private int id_upgrades;
	/// <summary>
	/// Index into car_color, set by color_button_name and applied only when buy_element completes a
	/// paint purchase.
	/// </summary>
	private int id_color;
	private int buy_car;
	private int id_car;
	private int money;
	private int control;
	private int sound;
	/// <summary>
	/// Set just before a map scene load so that Update shows the load panel.
	/// </summary>
	private bool loading;
	private bool mode_ok;
	/// <summary>
	/// Edit modes. Each select method that turns one of these on turns the other two off, so at
	/// most one is true, and that decides what buy_element charges for.
	/// </summary>
	private bool upgrades;
	private bool paint;
	private bool wheel;
	/// <summary>
	/// Static, so Start resets it. While it is true the race mode box is open, and the edit modes
	/// can't be entered.
	/// </summary>
	public static bool _select_mode;
	public GameObject[] wheel_part;
	public GameObject[] cars;
	/// <summary>
	/// Paint choices. A saved paint value v selects car_color[v-1].
	/// </summary>
	public Color[] car_color;
	/// <summary>
	/// One material per car, indexed by id_car.
	/// </summary>
	public Material[] car_materil;
	public RectTransform load;
	public RectTransform race_map;
	public RectTransform mode_race;
	public RectTransform panel_upgrade;
	public RectTransform panel_buy;
	public RectTransform panel_paint;
	public RectTransform Panel_buy_car;
	public Text bonus_money;
	public Text Text_one_way;
	public Text Text_two_way;
	public Text Text_two_way_hight;
	public Text Text_one_way_hight;
	public Text text_speed;
	public Text text_power;
	public Text text_break;
	public Text text_buy;
	public Text text_price_car;
	public Text text_money;
	public Image box_select_mode;
	public Image indicator_speed;
	public Image indicator_power;
	public Image indicator_durability;
	public Button[] color_button;
	public Button Button_buy_map;
	public Button Button_up_speed;
	public Button Button_up_power;
	public Button Button_up_break;
	public Button button_car_back;
	public Button button_car_next;
	public Button button_wheel_back;
	public Button button_wheel_next;
	public Button play;
	public Button control_button;
	public Button control_axel;
	public Button sound_on;
	public Button sound_off;

	void Start ()
	{
		AdmobAd.Instance().HideBannerAd();
		// The mode scores are read only here; id_car and buy_car are read again each frame by
		// Update.
		id_car = PlayerPrefs.GetInt("id_car");
		buy_car = PlayerPrefs.GetInt("buy_car_"+id_car);
		point_race_load_mode_0 = PlayerPrefs.GetInt("point_race_load_0");
		point_race_load_mode_1 = PlayerPrefs.GetInt("point_race_load_1");
		point_race_load_mode_2 = PlayerPrefs.GetInt("point_race_load_2");
		point_race_load_mode_3 = PlayerPrefs.GetInt("point_race_load_3");
		// Car 0 is marked bought, so the starting car never shows the buy panel.
		if(id_car == 0)
		{
			PlayerPrefs.SetInt("buy_car_0", 1);
		}
		// A bought paint is saved one above its colour index, so 0 means the car was never painted.
		for(int i = 0; i < car_materil.Length; i++)
		{
			int saved_color = PlayerPrefs.GetInt("id_color_"+i);
			if(saved_color > 0)car_materil[i].color = car_color[saved_color-1];
		}

		// All edit and selection modes start off. Without this, the static _select_mode would keep
		// its value from an earlier visit to this scene.
		Panel_buy_car.gameObject.SetActive(false);
		loading = false;
		upgrades = false;
		paint = false;
		wheel = false;
		mode_ok = false;
		_select_mode = false;
	}

	void Update()
	{
		// Re-reading every frame means a value written by a handler shows from the next frame,
		// while handlers act on the values read in the last frame.
		sound = PlayerPrefs.GetInt("sound");
		control = PlayerPrefs.GetInt("control");
		money = PlayerPrefs.GetInt("money");
		id_car = PlayerPrefs.GetInt("id_car");
		buy_car = PlayerPrefs.GetInt("buy_car_"+id_car);
		buy_map = PlayerPrefs.GetInt("buy_map");
		selected_wheel = PlayerPrefs.GetInt("selected_wheel_"+id_car);
		buy_wheel = PlayerPrefs.GetInt("buy_wheel_"+id_car+"_"+selected_wheel);
		max_speed = PlayerPrefs.GetInt("max_speed_"+id_car);
		max_power = PlayerPrefs.GetInt("max_power_"+id_car);
		max_braek = PlayerPrefs.GetInt("max_braek_"+id_car);
		// Example: with two speed levels bought, the next one costs 500 + 2*100 = 700, and the
		// fifth costs 900.
		price_upgrade_speed = 500+max_speed*100;
		price_upgrade_power = 500+max_power*100;
		price_upgrade_break = 500+max_braek*100;
		text_money.text = money+" $";
		// Wheels 4 and 5 carry a money bonus; select_texture_wheel tints them red and yellow in
		// the race.
		if(selected_wheel >= 4)
		{
			if(selected_wheel == 4)bonus_money.text = "Bonus +5% money";
			if(selected_wheel == 5)bonus_money.text = "Bonus +10% money";
			bonus_money.gameObject.SetActive(true);
		}else{
			bonus_money.gameObject.SetActive(false);
		}

		if(buy_map==0)
		{
			Button_buy_map.gameObject.SetActive(true);
		}else{
			Button_buy_map.gameObject.SetActive(false);
		}
		// Base stats per car index.
		switch(id_car)
		{
		case 0:
			base_speed = 140;
			base_power = 85;
			base_braek = 70;
			break;
		case 1:
			base_speed = 155;
			base_power = 90;
			base_braek = 65;
			break;
		case 2:
			base_speed = 165;
			base_power = 100;
			base_braek = 60;
			break;
		case 3:
			base_speed = 180;
			base_power = 100;
			base_braek = 50;
			break;
		case 4:
			base_speed = 195;
			base_power = 105;
			base_braek = 45;
			break;
		case 5:
			base_speed = 210;
			base_power = 110;
			base_braek = 40;
			break;
		case 6:
			base_speed = 180;
			base_power = 100;
			base_braek = 90;
			break;
		}
		// Each bought level adds 2 to the stat. Example: car 0 with no speed levels fills
		// (140+0-130)/80 = 0.125 of the bar, and car 4 with five levels fills (195+10-130)/80 =
		// 0.9375. Power for car 0 gives (85-80)/40 = 0.125.
		indicator_speed.fillAmount = ((float)base_speed+max_speed*2-130)/80;
		indicator_power.fillAmount = ((float)base_power+max_power*2-80)/40;
		indicator_durability.fillAmount = ((float)base_braek+max_braek*2-20)/70;

		// Once a map load starts, the load panel is shown; nothing in this class hides it again.
		if(loading)load.gameObject.SetActive(true);
		// An unbought car replaces Play with the buy panel, priced from price_car.
		if(buy_car == 0)
		{
			text_price_car.text = price_car[id_car]+" $";
			text_buy.text = "Buy for "+price_car[id_car]+"$ ?";
			Panel_buy_car.gameObject.SetActive(true);
			play.gameObject.SetActive(false);
		}else{
			Panel_buy_car.gameObject.SetActive(false);
			play.gameObject.SetActive(true);
		}
		// The later blocks overwrite text_buy, so the prompt shows the price for the active edit
		// mode rather than the car's.
		if(paint)
		{
			text_buy.text = "Buy for 500$ ?";
		}
		// In wheel mode, an unbought wheel also hides Play until it is bought.
		if(buy_wheel == 0 & wheel)
		{
			text_price_car.text = price_wheel[selected_wheel]+" $";
			text_buy.text = "Buy for "+price_wheel[selected_wheel]+"$ ?";
			Panel_buy_car.gameObject.SetActive(true);
			play.gameObject.SetActive(false);
		}
		// After wheel mode is closed on an unbought wheel, the selection reverts to the last owned
		// wheel recorded by Wheel_next or Wheel_back on this car.
		if(!wheel & buy_wheel == 0)
		{
			PlayerPrefs.SetInt("selected_wheel_"+id_car,selected_wheel_back);
		}
		// A stat at level 5 shows a dash and hides its upgrade button; buy_element also refuses to
		// go past 5.
		if(upgrades)
		{
			if(max_speed<5)
			{
				text_speed.text = price_upgrade_speed+"$\n"+max_speed+"/5";
				Button_up_speed.gameObject.SetActive(true);
			}else{
				text_speed.text = "---\n5/5";
				Button_up_speed.gameObject.SetActive(false);
			}
			if(max_power<5)
			{
				text_power.text = price_upgrade_power+"$\n"+max_power+"/5";
				Button_up_power.gameObject.SetActive(true);
			}else{
				text_power.text = "---\n5/5";
				Button_up_power.gameObject.SetActive(false);
			}
			if(max_braek<5)
			{
				text_break.text = price_upgrade_break+"$\n"+max_braek+"/5";
				Button_up_break.gameObject.SetActive(true);
			}else{
				text_break.text = "---\n5/5";
				Button_up_break.gameObject.SetActive(false);
			}
			if(id_upgrades == 0)
			{
				text_buy.text = "Buy for "+price_upgrade_speed+"$ ?";
			}
			if(id_upgrades == 1)
			{
				text_buy.text = "Buy for "+price_upgrade_power+"$ ?";
			}
			if(id_upgrades == 2)
			{
				text_buy.text = "Buy for "+price_upgrade_break+"$ ?";
			}
		}
		// All car models are hidden, then only the selected one is shown with its wheel set.
		// car_next and car_back hide every wheel set first, so only one stays active.
		for(int i = 0; i <cars.Length; i++)
		{
			cars[i].SetActive(false);
		}
		cars[id_car].SetActive(true);
		wheel_part[id_car].SetActive(true);

		// control and sound are 0 or 1 and are flipped by Control and Sound_On_Off; the visible
		// button reflects the current value.
		if(control == 0){
			control_button.gameObject.SetActive(true);
			control_axel.gameObject.SetActive(false);
		}else{
			control_axel.gameObject.SetActive(true);
			control_button.gameObject.SetActive(false);
		}

		if(sound == 0){
			sound_on.gameObject.SetActive(true);
			sound_off.gameObject.SetActive(false);
		}else{
			sound_off.gameObject.SetActive(true);
			sound_on.gameObject.SetActive(false);
		}

		// While the mode box is open, mode_race lists the modes until mode_race_id sets mode_ok,
		// then race_map shows the maps. Score 2 goes to the one-way "hight" label and score 3 to
		// the two-way one.
		if(_select_mode)
		{
			if(mode_ok)
			{
				race_map.gameObject.SetActive(true);
				mode_race.gameObject.SetActive(false);
			}else{
				race_map.gameObject.SetActive(false);
				mode_race.gameObject.SetActive(true);
			}
			box_select_mode.gameObject.SetActive(true);
			Text_one_way.text = string.Empty+point_race_load_mode_0;
			Text_two_way.text = string.Empty+point_race_load_mode_1;
			Text_two_way_hight.text = string.Empty+point_race_load_mode_3;
			Text_one_way_hight.text = string.Empty+point_race_load_mode_2;
		}else{
			box_select_mode.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Flips the saved sound value, based on the value read in the last Update.
	/// </summary>
	public void Sound_On_Off()
	{
		if(sound == 0){
			PlayerPrefs.SetInt("sound",1);
		}else{
			PlayerPrefs.SetInt("sound",0);
		}
	}
	public void Control()
	{
		if(control == 0){
			PlayerPrefs.SetInt("control",1);
		}else{
			PlayerPrefs.SetInt("control",0);
		}
	}

	public void back_to_menu()
	{
		Application.LoadLevel("menu");
	}

	/// <summary>
	/// Does nothing in wheel mode and stops at the last car. The chosen car is saved, and the next
	/// Update picks it up.
	/// </summary>
	public void car_next()
	{
		if(id_car < cars.Length-1 & !wheel)
		{
			PlayerPrefs.SetInt("id_car",id_car+1);
			// The revert fallback belongs to the car it was recorded on; the next car falls back
			// to its default set 0.
			selected_wheel_back = 0;
		}

		// Every wheel set is hidden even when the car doesn't change; the next Update reactivates
		// the current car's set.
		for(int i = 0; i<wheel_part.Length; i++)
		{
			wheel_part[i].SetActive(false);
		}
	}
	public void car_back()
	{
		if(id_car > 0 & !wheel)
		{
			PlayerPrefs.SetInt("id_car",id_car-1);
			selected_wheel_back = 0;
		}

		for(int i = 0; i<wheel_part.Length; i++)
		{
			wheel_part[i].SetActive(false);
		}
	}

	/// <summary>
	/// With no edit mode active, this buys the current car. Each purchase checks money, writes the
	/// new balance and the bought flag to PlayerPrefs, and hides panel_buy. When money is short it
	/// only logs a message and changes nothing.
	/// </summary>
	public void buy_element()
	{
		if(!upgrades & !wheel & !paint)
		{
			if(money >= price_car[id_car])
			{
				money-= price_car[id_car];
				PlayerPrefs.SetInt("money",money);
				PlayerPrefs.SetInt("buy_car_"+id_car,1);
				panel_buy.gameObject.SetActive(false);
			}else{
				Debug.Log("Недостаточно денег");
			}
		}
		if(wheel)
		{
			if(money >= price_wheel[selected_wheel])
			{
				money-= price_wheel[selected_wheel];
				PlayerPrefs.SetInt("money",money);
				PlayerPrefs.SetInt("buy_wheel_"+id_car+"_"+selected_wheel,1);
				panel_buy.gameObject.SetActive(false);
			}else{
				Debug.Log("Недостаточно денег");
			}
		}
		// Paint has a fixed price of 500, and a car can be painted again with another colour.
		if(paint)
		{
			if(money>=500)
			{
				money-=500;
				PlayerPrefs.SetInt("money",money);
				// The color changes the shared material asset and is saved for the next start.
				car_materil[id_car].color = car_color[id_color];
				PlayerPrefs.SetInt("id_color_"+id_car,id_color+1);
				panel_buy.gameObject.SetActive(false);
			}else{
				Debug.Log("Недостаточно денег");
			}
		}
		// Only the stat chosen by id_upgrades is raised, by one level.
		if(upgrades)
		{
			if(id_upgrades == 0 & max_speed < 5)
			{
				if(money>=price_upgrade_speed)
				{
					money-= price_upgrade_speed;
					PlayerPrefs.SetInt("money",money);
					max_speed += 1;
					PlayerPrefs.SetInt("max_speed_"+id_car,max_speed);
					panel_buy.gameObject.SetActive(false);
				}else{
					Debug.Log("Недостаточно денег");
				}
			}
			if(id_upgrades == 1 & max_power<5)
			{
				if(money>=price_upgrade_power)
				{
					money-= price_upgrade_power;
					PlayerPrefs.SetInt("money",money);
					max_power += 1;
					PlayerPrefs.SetInt("max_power_"+id_car,max_power);
					panel_buy.gameObject.SetActive(false);
				}else{
					Debug.Log("Недостаточно денег");
				}
			}
			if(id_upgrades == 2 & max_braek<5)
			{
				if(money>=price_upgrade_break)
				{
					money-= price_upgrade_break;
					PlayerPrefs.SetInt("money",money);
					max_braek += 1;
					PlayerPrefs.SetInt("max_braek_"+id_car,max_braek);
					panel_buy.gameObject.SetActive(false);
				}else{
					Debug.Log("Недостаточно денег");
				}
			}
		}
	}

	/// <summary>
	/// Toggles wheel mode, swapping the car arrows for the wheel arrows. Entering needs a bought
	/// car and a closed mode box. Any other call with the box closed, including one on an unbought
	/// car, turns wheel mode off.
	/// </summary>
	public void Wheel_select()
	{
		if(!_select_mode)
		{
			if(!wheel && buy_car == 1)
			{
				wheel = true;
				paint = false;
				upgrades = false;
				button_wheel_back.gameObject.SetActive(true);
				button_wheel_next.gameObject.SetActive(true);
				button_car_back.gameObject.SetActive(false);
				button_car_next.gameObject.SetActive(false);
			}else{
				wheel = false;
				button_wheel_back.gameObject.SetActive(false);
				button_wheel_next.gameObject.SetActive(false);
				button_car_back.gameObject.SetActive(true);
				button_car_next.gameObject.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Saves the next wheel as the current car's selection even when it isn't bought, so it can be
	/// previewed. If the wheel being left is owned, it becomes the fallback.
	/// </summary>
	public void Wheel_next()
	{
		if(selected_wheel < 5)
		{
			if(buy_wheel == 1){
				selected_wheel_back = selected_wheel;
			}
			PlayerPrefs.SetInt("selected_wheel_"+id_car,selected_wheel+1);
		}
	}

	/// <summary>
	/// Mirror of Wheel_next, stopping at wheel 0.
	/// </summary>
	public void Wheel_back()
	{
		if(selected_wheel > 0)
		{
			if(buy_wheel == 1){
				selected_wheel_back = selected_wheel;
			}
			PlayerPrefs.SetInt("selected_wheel_"+id_car,selected_wheel-1);
		}
	}

	/// <summary>
	/// Car 6 can't be painted. As in Wheel_select, entering needs a bought car and a closed mode
	/// box; leaving shows the car arrows but not the wheel arrows.
	/// </summary>
	public void paint_select()
	{
		if(!_select_mode & id_car != 6)
		{
			if(!paint && buy_car == 1)
			{
				paint=true;
				wheel = false;
				upgrades = false;
				panel_paint.gameObject.SetActive(true);
				button_car_back.gameObject.SetActive(false);
				button_car_next.gameObject.SetActive(false);
				button_wheel_back.gameObject.SetActive(false);
				button_wheel_next.gameObject.SetActive(false);
			}else{
				paint=false;
				panel_paint.gameObject.SetActive(false);
				button_car_back.gameObject.SetActive(true);
				button_car_next.gameObject.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Called by the colour buttons with their index; the colour is applied only when the purchase
	/// goes through buy_element.
	/// </summary>
	public void color_button_name(int color)
	{
		id_color = color;
	}

	/// <summary>
	/// Toggles the upgrade panel the same way paint_select toggles the paint panel.
	/// </summary>
	public void upgrade()
	{
		if(!_select_mode)
		{
			if(!upgrades && buy_car == 1)
			{
				upgrades = true;
				paint = false;
				wheel = false;
				panel_upgrade.gameObject.SetActive(true);
				button_car_back.gameObject.SetActive(false);
				button_car_next.gameObject.SetActive(false);
				button_wheel_back.gameObject.SetActive(false);
				button_wheel_next.gameObject.SetActive(false);
			}else{
				upgrades = false;
				panel_upgrade.gameObject.SetActive(false);
				button_car_back.gameObject.SetActive(true);
				button_car_next.gameObject.SetActive(true);
			}
		}
	}

	public void upgrades_button_name(int id_upgrade)
	{
		id_upgrades = id_upgrade;
	}

	/// <summary>
	/// Opening the mode box hides the car arrows. Closing it also clears mode_ok, so the next
	/// opening starts at the mode list.
	/// </summary>
	public void select_mode()
	{
		if(!_select_mode)
		{
			_select_mode = true;
			button_car_back.gameObject.SetActive(false);
			button_car_next.gameObject.SetActive(false);
		}else{
			mode_ok = false;
			_select_mode = false;
			button_car_back.gameObject.SetActive(true);
			button_car_next.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Saves the mode for the race scene and switches the box to the map list on the next Update.
	/// </summary>
	public void mode_race_id(int id_mode)
	{
		mode_ok = true;
		id_mode_save = id_mode;
		PlayerPrefs.SetInt("id_mode_save",id_mode_save);
	}	

	/// <summary>
	/// Map 1 always loads. Any other id loads map_2, and only after it has been bought.
	/// </summary>
	public void select_map(int id_map)
	{
		if(id_map == 1){
			loading=true;
			Application.LoadLevel("map_1");
		}else{
			if(buy_map == 1)
			{
				loading=true;
				Application.LoadLevel("map_2");
			}
		}
	}

	/// <summary>
	/// Buys the second map for 5000; with less money nothing happens.
	/// </summary>
	public void button_buy_map()
	{
		if(money>=5000)
		{
			money-=5000;
			PlayerPrefs.SetInt("money",money);
			PlayerPrefs.SetInt("buy_map",1);
		}
	}

}
