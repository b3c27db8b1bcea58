/*
 * Taps through the main menu scene and checks saved prefs, visible objects and printed engine
 * lines. Sound and control buttons flip their prefs and swap icons, and the link buttons print
 * store opens. The reward pays once only, and the rate prompt follows a score threshold that rises
 * after each close and stops after a like.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void Menu_toggles_links_quit_and_play()
	{
		Load("menu");
		Assert.True(Shown("sound_on") && Shown("control_button"));
		Program.Tap("Sound_On_Off");
		Program.Tap("Control");
		Assert.Equal(1, Pref("sound"));
		Assert.Equal(1, Pref("control"));
		Assert.True(Shown("sound_off") && !Shown("sound_on") && Shown("control_axel") && !Shown("control_button"));
		Program.Tap("Sound_On_Off");
		Assert.Equal(0, Pref("sound"));

		Program.Tap("More_game");
		Program.Tap("Like");
		Assert.Equal(1, Printed("open: http://play.google.com/store/apps/developer?id=BrameVio"));
		Assert.Equal(1, Printed("open: http://play.google.com/store/apps/details?id=com.JALDERA.RealTraffic"));
		Program.Tap("Quit");
		Assert.True(Engine.quit);
		// The quit flag lives on the shared engine, so it is cleared before the next tap and the
		// next test.
		Engine.quit = false;

		Program.Tap("Play");
		Assert.Equal(1, Printed("ad: interstitial"));
		Assert.Equal(1, Printed("scene: garage"));
	}

	[Fact]
	public void Reward_pays_1500_once_only()
	{
		Load("menu", ("money", 100));
		// Not offered before the connectivity check succeeds; then shown as it would be online.
		Assert.False(Shown("game_button"));
		Find("game_button").SetActive(true);
		Program.Tap("play_game_1");
		// 100 saved plus the 1500 reward gives 1600, and game_1 at 1 marks the reward as claimed.
		Assert.Equal(1600, Pref("money"));
		Assert.Equal(1, Pref("game_1"));
		Assert.False(Shown("game_button"));
		Assert.Equal(1, Printed("open: http://play.google.com/store/apps/details?id=com.JALDERA.TRM"));

		// A second tap, and a tap after reloading the scene, both leave money at 1600.
		Program.Tap("play_game_1");
		Reload("menu");
		Program.Tap("play_game_1");
		Assert.Equal(1600, Pref("money"));
		Assert.False(Shown("game_button"));
	}

	[Fact]
	public void Rate_prompt_threshold_rises_with_each_close_and_never_shows_after_a_like()
	{
		Load("menu", ("point_race_load_2", 5000));
		Assert.False(Shown("box_like"));
		PlayerPrefs.SetInt("point_race_load_2", 5500);
		// 5000 keeps the prompt hidden and 5500 shows it, so the first threshold lies between
		// them.
		Reload("menu");
		Assert.True(Shown("box_like"));

		Program.Tap("close_button");
		// After a close, 5500 no longer shows it, but 6001 in another score slot does.
		Reload("menu");
		Assert.False(Shown("box_like"));
		PlayerPrefs.SetInt("point_race_load_0", 6001);
		Reload("menu");
		Assert.True(Shown("box_like"));

		Program.Tap("Like_button");
		Assert.Equal(1, Printed("open: http://play.google.com/store/apps/details?id=com.JALDERA.RealTraffic"));
		PlayerPrefs.SetInt("point_race_load_3", 100000);
		Reload("menu");
		Assert.False(Shown("box_like"));
	}
}
