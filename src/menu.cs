/*
 * Drives the main menu: it toggles the saved sound and control settings, opens store pages and
 * starts the garage scene. Start launches a connectivity check whose result gates a one-time
 * reward button. Update redraws the toggles from PlayerPrefs every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class menu : MonoBehaviour {
	private int money;
	private int game_1;
	private int control;
	private int sound;
	public Button game_button;
	public Button control_button;
	public Button control_axel;
	public Button sound_on;
	public Button sound_off;
	public RectTransform load;
	private bool loading;
	private bool internet_ok;

	void Start ()
	{
		// A request to a well-known site checks connectivity. Until it finishes, internet_ok stays
		// false.
		StartCoroutine (wwwGETUrl ());
		money = PlayerPrefs.GetInt("money");
		loading = false;
	}

	/// <summary>
	/// Runs as a coroutine; any non-empty error from the request counts as no connection.
	/// </summary>
	private IEnumerator wwwGETUrl()
	{
		WWW www =  new WWW("http://www.google.com");
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) 
		{
			internet_ok = false;
		} else {
			internet_ok = true;
		}
	}

	void Update ()
	{
		sound = PlayerPrefs.GetInt("sound");
		control = PlayerPrefs.GetInt("control");
		game_1 = PlayerPrefs.GetInt("game_1");
		// The reward button appears only while the bonus is unclaimed and the connectivity check has
		// succeeded. It is never hidden again from here, only in play_game_1.
		if(game_1==0 & internet_ok)
		{
			game_button.gameObject.SetActive(true);
		}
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
		// Play sets loading just before the scene load, so the load panel appears.
		if(loading == true)load.gameObject.SetActive(true);
	}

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

	public void More_game()
	{
		Application.OpenURL("http://play.google.com/store/apps/developer?id=BrameVio");
	}

	public void Like()
	{
		Application.OpenURL("http://play.google.com/store/apps/details?id=com.JALDERA.RealTraffic");
	}

	public void Quit()
	{
		Application.Quit();
	}

	/// <summary>
	/// Requests an interstitial ad before leaving for the garage.
	/// </summary>
	public void Play()
	{
		loading = true;
		AdmobAd.Instance().LoadInterstitialAd(false);
		Application.LoadLevel("garage");
	}

	/// <summary>
	/// Adds 1500 money once, after opening another game's store page. Setting game_1 to 1 stops
	/// Update from showing the button again.
	/// </summary>
	public void play_game_1()
	{
		if(game_1 == 0){
			PlayerPrefs.SetInt("game_1",1);
			Application.OpenURL("http://play.google.com/store/apps/details?id=com.JALDERA.TRM");
			money+=1500;
			PlayerPrefs.SetInt("money",money);
			game_button.gameObject.SetActive(false);
		}
	}
}
