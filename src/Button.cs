using UnityEngine;

public class Button : MonoBehaviour {
	
	
	int state;
	float time;

	float lastScale = 1;
		
	public float scaleNorm = 1f;
	public float scaleMin = 0.85f;
	
	/// <summary>
	/// Press animation: state 2 shrinks the scale by |sin| until it would grow again, then holds at
	/// scaleMin. After release, state 1 grows back and snaps to scaleNorm.
	/// </summary>
	void Update()
	{

		int pressed = 0;

		if(name == UI.button)
		{
			if(state == 0)
				state = 2;

			pressed = 1;

		}

		if(state == 2)
		{
			time += 20 * Time.deltaTime;
			float r = Mathf.Abs(
				Mathf.Sin(time)) 
				* -0.15f 
				+ scaleNorm;

			if(r > lastScale)
			{
				transform.localScale = new Vector3(scaleMin, scaleMin, 1);
				time = 0;
				state = 1;
				

			}
			else{
			transform.localScale = new Vector3(r, r, 1);
			lastScale = r;
		}
		
		}
		else if(state == 1 && pressed != 1)
		{
			time += 20 * Time.deltaTime;
			float r = Mathf.Abs(
				Mathf.Cos(time)) 
				* -0.15f 
				+ scaleNorm;

			if(r < lastScale)
			{
				transform.localScale = new Vector3(scaleNorm, scaleNorm, scaleNorm);
				time = 0;
				state = 0;
				lastScale = 1;
			}
			else{
			transform.localScale = new Vector3(r, r, 1);
			lastScale = r;
		}

		}
		
	}
	
	
}
