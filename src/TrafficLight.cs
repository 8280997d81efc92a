/*
 * Alternates a Light between color0 and color1. The first change comes after 7 seconds and later
 * ones every 10, and redLight tracks which colour is showing.
 */
using UnityEngine;

public class TrafficLight : MonoBehaviour 
{
    public float Timer;
    public float coolDown;
    public Color color0 = Color.red;
    public Color color1 = Color.green;
    public bool redLight = true;

	void Awake () 
    {
        GetComponent<Light>().color = color0;  
        Timer = 7;
	}
	
    void Update()
    {
        if (Timer > 0)
        {
            Timer -= Time.deltaTime;
        }

        // Clamping to exactly zero makes the equality test below hold on the frame the countdown
        // ends.
        if (Timer < 0)
        {
            Timer = 0;
        }

        if (Timer == 0)
        {
            changeColour();
        }
    }

    public void changeColour()
    {
        if (redLight)
        {
            GetComponent<Light>().color = color1;
            redLight = false;
        }
        else
        {
            GetComponent<Light>().color = color0;
            redLight = true;
        }

        // Restarts the countdown, so changeColour runs once per period.
        Timer = 10; 
    }
}
