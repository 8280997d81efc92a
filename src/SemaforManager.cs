/*
 * Runs a traffic light on a physics-step counter. The light is red until targTime1, then green
 * until targTime2, blinking during the last 200 steps, then red again as the counter restarts.
 * Other scripts can read the current state from isGreen.
 */
using UnityEngine;

public class SemaforManager : MonoBehaviour
{

	public Material mat;
	public Texture red, green, gray;
	public int targTime1 = 500;
	public int targTime2 = 1000;
	public int timer = 0;
	public bool isGreen = true;
    int tickSignGreen;
	// Use this for initialization
	void Start()
	{
		// Integer Random.Range excludes its upper bound, so targTime1 is 500 to 799. With 600, the
		// light turns green at step 600 and red at step 1600.
		targTime1 = Random.Range(500, 800);
		targTime2 = targTime1 + 1000;
	}
	
	void FixedUpdate()
	{
		if (timer == targTime1)
		{
			mat.mainTexture = green;
			isGreen = true;
		}
	
			// The blink counter repeats every 51 steps: gray for counts 1 to 24, no change at 25,
			// green from 26, then a reset after 50.
			if (timer > targTime2-200 && timer < targTime2 )
			{
			tickSignGreen++;
			if (tickSignGreen < 25)
			{
				mat.mainTexture = gray;
			}
			if (tickSignGreen > 25)
			{
				mat.mainTexture = green;
			}
			if (tickSignGreen > 50)
			{
				tickSignGreen = 0;
			}
		}
		if (timer >= targTime2)
		{
			mat.mainTexture = red;
			isGreen = false;
			timer = 0;
			tickSignGreen = 0;
		}
		timer++;
	}
}
