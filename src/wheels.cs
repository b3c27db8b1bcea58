/*
 * Shows only the chosen wheel model for the current car, reading the car id and that car's wheel
 * choice from PlayerPrefs each frame and hiding every other wheel object.
 */
using UnityEngine;

public class wheels : MonoBehaviour
{
    public GameObject[] wheel_car;
    private int id_car;
    private int buy_wheel;
    private int selected_wheel;

    // Use this for initialization
    void Start()
    {
        id_car = PlayerPrefs.GetInt("id_car");
        selected_wheel = PlayerPrefs.GetInt("selected_wheel_" + id_car);
        buy_wheel = PlayerPrefs.GetInt("buy_wheel_" + id_car + "_" + selected_wheel);
        // GetInt returns 0 when no choice is saved, so wheel 0 is the default and is recorded as
        // bought.
        if (selected_wheel == 0)
        {
            PlayerPrefs.SetInt("buy_wheel_" + id_car + "_" + selected_wheel, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        id_car = PlayerPrefs.GetInt("id_car");
        buy_wheel = PlayerPrefs.GetInt("buy_wheel_" + id_car);
        selected_wheel = PlayerPrefs.GetInt("selected_wheel_" + id_car);
        for (int i = 0; i < wheel_car.Length; i++)
        {
            wheel_car[i].SetActive(false);
        }
        // The saved index must be below wheel_car.Length, or this indexing throws.
        wheel_car[selected_wheel].SetActive(true);
    }
}
