/*
 * Drives the garage scene as a player would, by tapping the garage script's public methods through
 * Program.Tap and running frames with Program.Run, then checks saved values, which objects are
 * shown, texts and fill amounts. Each test starts from a fresh garage with the money and keys it
 * names, and its taps build on one another's state, such as the selected car or open panel. Scene
 * loads are checked by counting the printed scene lines, and Program.Player reaches into a loaded
 * race.
 */
using UnityEngine;
using Xunit;

public class GarageTests : SceneTest
{
	static Color PaintOf(string car) => Find(car).renderer.material.color;

	[Fact]
	public void Browse_cars_with_stats_buy_panel_toggles_and_back_to_menu()
	{
		Load("garage");
		Assert.True(Shown("Car_1") && Shown("play") && !Shown("Panel_buy_car"));
		Assert.Equal(0.125f, FillOf("indicator_speed"));
		Program.Tap("car_next");
		Assert.Equal(1, Pref("id_car"));
		Assert.True(Shown("Car_2") && !Shown("Car_1") && Shown("Panel_buy_car") && !Shown("play"));
		Assert.Equal("Buy for 5000$ ?", TextOf("text_buy"));
		Assert.Equal(0.3125f, FillOf("indicator_speed"));
		Program.Tap("car_back");
		// At car 0, car_back stays at 0 rather than wrapping to the last car.
		Program.Tap("car_back");
		Assert.Equal(0, Pref("id_car"));
		Assert.True(Shown("play") && !Shown("Panel_buy_car"));

		Program.Tap("Sound_On_Off");
		Program.Tap("Control");
		Assert.True(Shown("sound_off") && Shown("control_axel"));
		Program.Tap("back_to_menu");
		Assert.Equal(1, Printed("scene: menu"));
	}

	[Fact]
	public void Buy_a_car()
	{
		Load("garage", ("money", 40000));
		Program.Tap("car_next");
		Program.Tap("buy_element");
		// 40000 - 5000 for Car_2 gives 35000, and the purchase is saved under the car's index, 1.
		Assert.Equal(35000, Pref("money"));
		Assert.Equal(1, Pref("buy_car_1"));
		Assert.True(Shown("play") && !Shown("Panel_buy_car"));
	}

	[Fact]
	public void Wheels_browse_buy_and_revert_to_the_last_owned_set()
	{
		Load("garage", ("money", 5000));
		Program.Tap("Wheel_select");
		Assert.True(Shown("button_wheel_next") && !Shown("button_car_next"));
		Program.Tap("Wheel_next");
		Assert.Equal("Buy for 1000$ ?", TextOf("text_buy"));
		Program.Tap("buy_element");
		Assert.Equal(4000, Pref("money"));
		// 5000 - 1000 gives 4000; the key holds car 0 and wheel set 1.
		Assert.Equal(1, Pref("buy_wheel_0_1"));

		Program.Tap("Wheel_next");
		Program.Tap("Wheel_next");
		Program.Tap("Wheel_next");
		// Browsing to the unbought set 4 still saves it as selected and shows it on Car_1.
		Assert.Equal(4, Pref("selected_wheel_0"));
		Assert.Equal("Bonus +5% money", TextOf("bonus_money"));
		Assert.True(Shown("Car_1_wheel_set_4") && !Shown("Car_1_wheel_set_1"));

		Program.Tap("Wheel_select");
		Program.Run(0.1f);
		// After leaving wheel selection and running 3 frames, Car_1 is back on set 1, the last one
		// it owns.
		Assert.Equal(1, Pref("selected_wheel_0"));
		Assert.True(Shown("Car_1_wheel_set_1") && !Shown("Car_1_wheel_set_4") && !Shown("bonus_money"));

		Program.Tap("car_next");
		Program.Run(0.1f);
		// Car_2 owns no bought set, so it falls back to set 0.
		Assert.Equal(0, Pref("selected_wheel_1"));
	}

	[Fact]
	public void Paint_for_500_carries_into_the_race()
	{
		Load("garage", ("money", 600));
		Program.Tap("paint_select");
		Assert.True(Shown("panel_paint"));
		// Index 3 is Program's pure blue, and buying it leaves 600 - 500 = 100.
		Program.Tap("color_button_name", 3);
		Program.Tap("buy_element");
		Assert.Equal(100, Pref("money"));
		Assert.Equal(new Color(0, 0, 1), PaintOf("Car_1"));
		// A new start of the game resets the material asset, but the paint is saved.
		Find("Car_1").renderer.material.color = Color.white;
		Reload("garage");
		Assert.Equal(new Color(0, 0, 1), PaintOf("Car_1"));

		Program.Tap("select_mode");
		Program.Tap("mode_race_id", 0);
		Program.Tap("select_map", 1);
		// Map gives the player carMaterials[id_car], the material painted here.
		Assert.Equal(new Color(0, 0, 1), Program.Player().renderer.material.color);
	}

	[Fact]
	public void Upgrades_go_up_to_5_of_5()
	{
		Load("garage", ("money", 10000));
		Program.Tap("upgrade");
		Assert.True(Shown("panel_upgrade"));
		Program.Tap("upgrades_button_name", 0);
		Program.Tap("buy_element");
		Program.Tap("buy_element");
		Assert.Equal("700$\n2/5", TextOf("text_speed"));
		Assert.Equal("Buy for 700$ ?", TextOf("text_buy"));
		for (int i = 0; i < 4; i++)
			Program.Tap("buy_element");
		Assert.Equal(5, Pref("max_speed_0"));
		// Levels 1 to 5 cost 500 to 900 in steps of 100, 3500 in all, leaving 6500.
		Assert.Equal(10000 - 500 - 600 - 700 - 800 - 900, Pref("money"));
		Assert.Equal("---\n5/5", TextOf("text_speed"));
		// At 5/5 the price reads --- and the up button is hidden.
		Assert.False(Shown("Button_up_speed"));

		Program.Tap("upgrades_button_name", 2);
		Program.Tap("buy_element");
		Assert.Equal(1, Pref("max_braek_0"));
		Assert.Equal(52f / 70, FillOf("indicator_durability"));
	}

	[Fact]
	public void Mode_and_map_where_map_2_loads_only_once_bought()
	{
		Load("garage", ("money", 6000), ("point_race_load_2", 222), ("point_race_load_3", 333));
		Program.Tap("select_mode");
		Assert.True(Shown("box_select_mode") && Shown("mode_race") && !Shown("race_map"));
		// Each mode shows its saved record, from point_race_load_2 and point_race_load_3.
		Assert.Equal("222", TextOf("Text_one_way_hight"));
		Assert.Equal("333", TextOf("Text_two_way_hight"));
		Program.Tap("mode_race_id", 3);
		Assert.Equal(3, Pref("id_mode_save"));
		Assert.True(Shown("race_map") && !Shown("mode_race"));

		Program.Tap("select_map", 2);
		Assert.Equal(0, Printed("scene: map_2"));
		Program.Tap("button_buy_map");
		// Map 2 costs 5000, so 6000 - 5000 leaves 1000, and only then does select_map(2) load it.
		Assert.Equal(1000, Pref("money"));
		Program.Tap("select_map", 2);
		Assert.Equal(1, Printed("scene: map_2"));
		Assert.Equal(2, Program.Player().GetComponent<GUI_element>().id_map);
	}

	[Fact]
	public void Too_little_money_buys_nothing()
	{
		Load("garage", ("money", 400));
		var paint = PaintOf("Car_1");
		Program.Tap("car_next");
		Program.Tap("buy_element");
		Program.Tap("car_back");
		Program.Tap("Wheel_select");
		Program.Tap("Wheel_next");
		Program.Tap("buy_element");
		Program.Tap("Wheel_select");
		Program.Tap("paint_select");
		Program.Tap("color_button_name", 1);
		Program.Tap("buy_element");
		Program.Tap("paint_select");
		Program.Tap("upgrade");
		Program.Tap("buy_element");
		Program.Tap("button_buy_map");
		// The shortage message is counted four times, money stays 400, and no car, wheel set,
		// upgrade or map is saved.
		Assert.Equal(4, Printed("Недостаточно денег"));
		Assert.Equal(400, Pref("money"));
		Assert.Equal(paint, PaintOf("Car_1"));
		Assert.Equal(0, Pref("buy_car_1") + Pref("buy_wheel_0_1") + Pref("max_speed_0") + Pref("buy_map"));
	}
}
