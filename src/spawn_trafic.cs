using UnityEngine;

public class spawn_trafic : MonoBehaviour {
	public GUI_element distance;
	public GameObject[] car_trafic;
	public GameObject[] line;
	public Light dir_Light;
	public Color color_daytime;
	public Color color_highytime;
	public Material day;
	public Material hight;
	public static int car_trafic_count;
	private int next_spawn_dist;
	private int id_mode_save;
	private int id_car_trafic;
	private int id_line;
	private int last_id_line;
	private int dist_factor;
	private int dist;

	void Start ()
	{
		id_mode_save = PlayerPrefs.GetInt("id_mode_save");
		if(id_mode_save == 0 | id_mode_save == 2)
		{
			line[0].SetActive(true);
			line[1].SetActive(true);
		}else{
			line[4].SetActive(true);
			line[5].SetActive(true);
		}

		if(id_mode_save >= 2)
		{
			RenderSettings.ambientLight = color_highytime;
			dir_Light.enabled = false;
			RenderSettings.skybox = hight;
		}else{
			RenderSettings.ambientLight = color_daytime;
			RenderSettings.skybox = day;
		}
		next_spawn_dist = 50;
		dist_factor = 0;
		car_trafic_count = 0;
	}

	void Update ()
	{
		if(dist_factor>0)
		{
			// dist counts within a 3870-unit stretch. Example: 4000 travelled with dist_factor 1
			// gives 130.
			dist = Mathf.RoundToInt(distance.distance)-3870*dist_factor;
		}else{
			dist = Mathf.RoundToInt(distance.distance);
		}

		// At most 10 cars exist at once, none spawns past 3600 into a stretch, and spawns are at
		// least 20 apart. Each car appears 150 ahead, in a lane different from the previous one.
		if(car_trafic_count < 10 & dist<3600 & dist>next_spawn_dist)
		{
			id_car_trafic = Random.Range(0, 14);
			id_line = Random.Range(0, 4);
			while(id_line == last_id_line)
			{
				id_line = Random.Range(0, 4);
			}
			last_id_line = id_line;
			Instantiate (car_trafic[id_car_trafic], new Vector3(transform.position.x+(dist+150), transform.position.y, line[id_line].transform.position.z), transform.rotation);
			car_trafic_count+=1;
			next_spawn_dist = dist+20;
		}
		// Crossing 3870 starts a new stretch and lets spawning begin again from 0.
		if(dist>3870)
		{
			next_spawn_dist=0;
			dist_factor+=1;
		}
		if(car_trafic_count<=0)car_trafic_count=0;
	}
}
