/*
 * Decides at scene start whether to show a rate-the-game box, and records the player's answer in
 * PlayerPrefs.
 */
using UnityEngine;
public class like_game : MonoBehaviour {
	private int point_race_load_mode_0;
	private int point_race_load_mode_1;
	private int point_race_load_mode_2;
	private int point_race_load_mode_3;
	private int close_g;
	private int like_g;
	public RectTransform box_like;

	void Start ()
	{
		like_g = PlayerPrefs.GetInt("like_g");
		close_g = PlayerPrefs.GetInt("close_g");
		point_race_load_mode_0 = PlayerPrefs.GetInt("point_race_load_0");
		point_race_load_mode_1 = PlayerPrefs.GetInt("point_race_load_1");
		point_race_load_mode_2 = PlayerPrefs.GetInt("point_race_load_2");
		point_race_load_mode_3 = PlayerPrefs.GetInt("point_race_load_3");
		// Shown only while like_g is 0 and any of the four mode scores exceeds 5000 plus 1000 per
		// earlier close. After two closes the threshold is 7000.
		if((like_g==0 & point_race_load_mode_0 > 5000+close_g*1000) || (like_g==0 & point_race_load_mode_1 > 5000+close_g*1000) || (like_g==0 & point_race_load_mode_2 > 5000+close_g*1000) || (like_g==0 & point_race_load_mode_3 > 5000+close_g*1000))
		{
			box_like.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Opening the store page sets like_g, so the box never shows again.
	/// </summary>
	public void Like_button()
	{
		PlayerPrefs.SetInt("like_g", 1);
		Application.OpenURL("http://play.google.com/store/apps/details?id=com.JALDERA.RealTraffic");
	}
	/// <summary>
	/// Each close raises the threshold by 1000 from the next start.
	/// </summary>
	public void close_button()
	{
		close_g ++;
		PlayerPrefs.SetInt("close_g", close_g);
	}
}
