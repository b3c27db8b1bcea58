/*
 * Applies the wheel texture saved for the current car to this renderer's material, tinting wheel 4
 * red, wheel 5 yellow and lower wheels white.
 */
using UnityEngine;

public class select_texture_wheel : MonoBehaviour {
	public Texture[] wheel_texture;
	private int selected_wheel;
	private int id_car;

	void Start ()
	{
		id_car =  PlayerPrefs.GetInt("id_car");
		selected_wheel = PlayerPrefs.GetInt("selected_wheel_"+id_car);
		// selected_wheel indexes wheel_texture directly, so it needs an entry for each of wheels 0
		// to 5.
		gameObject.renderer.material.mainTexture = wheel_texture[selected_wheel];
		if (selected_wheel<4) {
			gameObject.renderer.material.color = Color.white;
		}
		if (selected_wheel==4) {
			gameObject.renderer.material.color = Color.red;
		}
		if (selected_wheel==5) {
			gameObject.renderer.material.color = Color.yellow;
		}

	}
}
