/*
 * Plays the race scene with typed speed and lane commands and checks the HUD texts, fill bars,
 * saved prefs and spawned traffic. Cars are copied from the traffic prefab into chosen lanes,
 * mostly with the spawner turned off so only those cars count. The tests cover race time and
 * payout, pause, overtaking chains, crash damage, spawning, traffic removal, teleport and wheel
 * looks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : SceneTest
{
	/// <summary>A copy of a traffic prefab placed on the road, as the spawner places them.</summary>
	static GameObject Traffic(float x, float z) => (GameObject)Object.Instantiate(Find("car_trafic_1"), new Vector3(x, 0, z), Quaternion.identity);

	/// <summary>
	/// Speed and lane are set through the same text commands a player would type.
	/// </summary>
	static void Drive(float speed, float lane)
	{
		Program.Command("speed " + speed);
		Program.Command("lane " + lane);
	}

	[Fact]
	public void Race_counts_time_distance_and_points_and_pays_once_at_game_over()
	{
		Load("map_1", ("money", 1000), ("id_mode_save", 1), ("selected_wheel_0", 5));
		Drive(150, -36);
		// The one load frame plus 5 seconds leaves the clock at 55.
		Program.Run(5);
		Assert.Equal("55sec.", TextOf("text_time_race"));
		Assert.Equal("214m.", TextOf("text_dist"));
		Assert.True(GUI_element.point_race >= 300);
		Assert.True(Shown("opposite_lane") && Shown("high_speed") && !Shown("game_over"));

		Program.Run(60);
		Assert.True(Shown("game_over"));
		Assert.Equal(0, FillOf("hp_box"));
		Assert.Equal(TextOf("Text_distance"), TextOf("Text_opposite"));
		Assert.Equal("206", TextOf("Text_money_distance"));
		Assert.Equal("257", TextOf("Text_money_opposite"));
		// The overtaking pay varies with traffic, so the total is rebuilt from the shown parts.
		// With 0 for overtaking, the total is 463 and the bonus is round(46.3) = 46.
		int total = int.Parse(TextOf("Text_money_overtaking")) + 206 + 257, bonus = Mathf.RoundToInt(0.1f * total);
		Assert.Equal(total + "$", TextOf("Text_money_total"));
		Assert.Equal("Bonus +" + bonus + "$", TextOf("text_bonus_money"));
		Assert.Equal(1000 + total + bonus, Pref("money"));
		Assert.Equal(TextOf("Text_score"), Pref("point_race_load_1").ToString());
		Assert.Equal(0, Printed("ad: interstitial"));
		// Two more seconds after game over must not pay a second time.
		Program.Run(2);
		Assert.Equal(1000 + total + bonus, Pref("money"));
	}

	[Fact]
	public void Game_over_without_a_new_best_keeps_the_best_and_loads_an_interstitial()
	{
		Load("map_1", ("point_race_load_0", 99999));
		// The run is long enough for the race time to run out.
		Program.Run(61);
		Assert.True(Shown("game_over"));
		Assert.Equal(1, Printed("ad: interstitial"));
		Assert.Equal(99999, Pref("point_race_load_0"));
	}

	[Fact]
	public void Pause_and_resume_with_the_banner_then_restart_and_menu()
	{
		Load("map_1");
		Drive(150, -36);
		Program.Tap("paused");
		Assert.Equal(1, Printed("ad: banner shown"));
		Assert.True(Shown("paused_box"));
		string time = TextOf("text_time_race"), distance = TextOf("text_dist");
		// While paused, time and distance stay frozen. After resuming, distance moves again.
		Program.Run(2);
		Assert.Equal(time, TextOf("text_time_race"));
		Assert.Equal(distance, TextOf("text_dist"));
		Program.Tap("paused");
		Assert.Equal(1, Printed("ad: banner hidden"));
		Assert.False(Shown("paused_box"));
		Program.Run(1);
		Assert.NotEqual(distance, TextOf("text_dist"));

		Program.Tap("restart");
		Assert.Equal(2, Printed("scene: map_1"));
		Program.Tap("menu");
		Assert.Equal(1, Printed("scene: garage"));
	}

	[Fact]
	public void Overtaking_bonuses_chain_to_500_within_5_seconds_and_restart_after()
	{
		Load("map_1");
		// With the spawner off, only the six placed cars can be overtaken.
		Find("spawner").SetActive(false);
		for (int i = 1; i <= 6; i++)
			Traffic(10 * i, -46);
		// Lane -43 runs beside the cars in lane -46, so the player passes them without a crash.
		Drive(150, -43);
		var bonuses = new List<string>();
		// seen takes the counter after each frame, so each rise records the label once. 60 frames
		// cover 2 seconds.
		for (int frame = 0, seen = 0; frame < 60; frame++, seen = GUI_element.overtaking)
		{
			Engine.Frame(1f / 30);
			if (GUI_element.overtaking > seen)
				bonuses.Add(TextOf("point_add"));
		}
		// The bonus grows by 100 per overtake and stays at 500 from the fifth one on.
		Assert.Equal(new[] { "Bonus +100", "Bonus +200", "Bonus +300", "Bonus +400", "Bonus +500", "Bonus +500" }, bonuses);
		Assert.Equal(6, Printed("sound: sound_over"));
		Assert.Equal(0.6f, FillOf("nitro_box"), 3);

		// After more than 5 seconds with no overtake the label hides, and the next overtake
		// restarts at +100.
		Program.Run(5.1f);
		Assert.False(Shown("point_add"));
		Traffic(Program.Player().transform.position.x + 10, -46);
		Program.Run(0.5f);
		Assert.Equal(7, GUI_element.overtaking);
		Assert.Equal("Bonus +100", TextOf("point_add"));
	}

	[Fact]
	public void A_car_passing_a_standing_player_earns_no_bonus()
	{
		Load("map_1");
		// At speed 0, a car driving past the player earns nothing.
		Drive(0, -36);
		var car = Traffic(-10, -33);
		Program.Run(6);
		Assert.True(car.transform.position.x > 5);
		Assert.Equal(0, GUI_element.overtaking);
	}

	[Fact]
	public void Crash_costs_hp_by_relative_speed_and_its_sparks_vanish_after_a_second()
	{
		// With max_braek_0 at 5, HP starts at 85; the default is 70.
		Load("map_1", ("max_braek_0", 5));
		Assert.Equal(85, GUI_element.HP);
		var car = Traffic(10, -43);
		Drive(150, -43);
		Program.Run(0.3f);
		// Speed 150 is 41.67 m/s, divided by 10 this is about 4.17 HP, which leaves about 80.83.
		float hp = 85 - 150 / 3.6f / 10;
		Assert.Equal(hp, GUI_element.HP, 3);
		Assert.Equal(hp / 85, FillOf("hp_box"), 3);
		Assert.True(Shown("sparks(Clone)"));
		Assert.False(car.GetComponent<Collider>().isTrigger);
		Assert.True(car.GetComponent<Rigidbody>().useGravity && !car.GetComponent<Rigidbody>().isKinematic);
		float stopped = car.transform.position.x;
		Program.Run(1.1f);
		Assert.Null(Find("sparks(Clone)"));
		Assert.Equal(stopped, car.transform.position.x);
	}

	[Fact]
	public void Crash_under_relative_speed_10_costs_no_hp()
	{
		Load("map_1");
		// At 30 km/h against this car, the relative speed stays under 10, so HP stays at 70.
		var car = Traffic(6, -43);
		Drive(30, -43);
		Program.Run(2);
		Assert.False(car.GetComponent<Collider>().isTrigger);
		Assert.Equal(70, GUI_element.HP);
		Assert.Null(Find("sparks(Clone)"));
	}

	[Fact]
	public void Traffic_spawns_ahead_up_to_10_cars_with_day_or_night_by_mode()
	{
		// Mode 0 gives daytime lines, light and sky, and mode 3 gives the night set.
		Load("map_1", ("id_mode_save", 0));
		var spawner = Find("spawner").GetComponent<spawn_trafic>();
		Assert.True(Shown("line_1") && Shown("line_2") && !Shown("line_5") && !Shown("line_6"));
		Assert.Equal(spawner.color_daytime, RenderSettings.ambientLight);
		Assert.Equal("day", RenderSettings.skybox.name);
		Assert.True(spawner.dir_Light.enabled);
		Drive(150, -33);
		Program.Run(10);
		var cars = Engine.objects.Where(o => o.name.EndsWith("(Clone)") && o.tag == "car_trafic").ToList();
		// Ten seconds of driving stop at a cap of 10 cars. Each car sits in one of the four lanes,
		// ahead of x = 150.
		Assert.Equal(10, cars.Count);
		Assert.Equal(10, spawn_trafic.car_trafic_count);
		Assert.All(cars, car => Assert.Contains(car.transform.position.z, new[] { -33f, -36f, -43f, -46f }));
		Assert.All(cars, car => Assert.True(car.transform.position.x > 150));

		Load("map_1", ("id_mode_save", 3));
		spawner = Find("spawner").GetComponent<spawn_trafic>();
		Assert.True(Shown("line_5") && Shown("line_6") && !Shown("line_1") && !Shown("line_2"));
		Assert.Equal(spawner.color_highytime, RenderSettings.ambientLight);
		Assert.Equal("hight", RenderSettings.skybox.name);
		Assert.False(spawner.dir_Light.enabled);
	}

	[Fact]
	public void Traffic_drives_its_lane_and_is_removed_past_the_road_or_at_the_clear_trigger()
	{
		Load("map_1", ("id_mode_save", 1));
		GameObject same = Traffic(100, -46), opposite = Traffic(100, -33), cleared = Traffic(-10, -36), ended = Traffic(3799, -43);
		// The counter is set to 5, and the two removals bring it down to 3.
		spawn_trafic.car_trafic_count = 5;
		Program.Run(1);
		// In one second the same-way car moves forward and the opposite car moves back while
		// keeping its lane.
		Assert.InRange(same.transform.position.x, 102, 106);
		Assert.InRange(opposite.transform.position.x, 94, 98);
		Assert.Equal(-33, opposite.transform.position.z);
		Program.Run(2);
		Assert.DoesNotContain(cleared, Engine.objects);
		Assert.DoesNotContain(ended, Engine.objects);
		Assert.Equal(3, spawn_trafic.car_trafic_count);
	}

	[Fact]
	public void Teleport_takes_the_player_back_to_the_start_of_the_road()
	{
		Load("map_1");
		var player = Program.Player().transform;
		// Past the end of the road, the player returns to x 0 to 20 in the same lane.
		player.position = new Vector3(3850, 0, -36);
		Drive(150, -36);
		Program.Run(0.5f);
		Assert.InRange(player.position.x, 0, 20);
		Assert.Equal(-36, player.position.z);
	}

	[Fact]
	public void Race_wheel_shows_the_chosen_texture_and_colour()
	{
		// Wheel 5 gets texture wheel_5 in yellow, and wheel 4 shows red.
		Load("map_1", ("selected_wheel_0", 5));
		var wheel = Find("wheel").renderer.material;
		Assert.Equal("wheel_5", wheel.mainTexture.name);
		Assert.Equal(Color.yellow, wheel.color);
		Load("map_1", ("selected_wheel_0", 4));
		Assert.Equal(Color.red, Find("wheel").renderer.material.color);
	}
}
