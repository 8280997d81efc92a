using UnityEngine;

public class Button : MonoBehaviour {
	
	
	int e;
	float t;

	float angle = 1;
		
	public float scaleNorm = 1f;
	public float scaleMin = 0.85f;
	
	/// <summary>
	/// Press animation: e 2 shrinks the scale by |sin| until it would grow again, then holds at
	/// scaleMin. After release, e 1 grows back and snaps to scaleNorm.
	/// </summary>
	void Update()
	{

		int br = 0;

		if(name == UI.button)
		{
			if(e == 0)
				e = 2;

			br = 1;

		}

		if(e == 2)
		{
			t += 20 * Time.deltaTime;
			float r = 0;
			r = Mathf.Abs(
				Mathf.Sin(t)) 
				* -0.15f 
				+ scaleNorm;

			if(r > angle)
			{
				transform.localScale = new Vector3(scaleMin, scaleMin, 1);
				t = 0;
				e = 1;
				

			}
			else{
			transform.localScale = new Vector3(r, r, 1);
			angle = r;
		}
		
		}
		else if(e == 1 && br != 1)
		{
			t += 20 * Time.deltaTime;
			float r = 0;
			r = Mathf.Abs(
				Mathf.Cos(t)) 
				* -0.15f 
				+ scaleNorm;

			if(r < angle)
			{
				transform.localScale = new Vector3(scaleNorm, scaleNorm, scaleNorm);
				t = 0;
				e = 0;
				angle = 1;
			}
			else{
			transform.localScale = new Vector3(r, r, 1);
			angle = r;
		}

		}
		
	}
	
	
}
