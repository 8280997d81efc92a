/*
 * Turns a particle system on and off for random periods. Timer plays it, stops it and then sets
 * isReady, and Holder, polled every 1.5 seconds, starts the next cycle.
 */
using UnityEngine;
using System.Collections;

public class REmitter : MonoBehaviour {

	public int  minSec = 1;
	public int maxSec = 12;

	private ParticleSystem pS;

	bool isReady;

	void Start () {
		pS = GetComponent<ParticleSystem>();

		StartCoroutine (Timer());

		InvokeRepeating ("Holder", 0.0f, 1.5f);
	}

	#region RealizationTimer
	IEnumerator Timer () 
	{
		isReady = false;

		pS.Play(true);
		
		// Integer Random.Range excludes maxSec, so the defaults give 1 to 11 seconds.
		yield return new WaitForSeconds (Random.Range (minSec,maxSec));

		pS.Stop(true);

		yield return new WaitForSeconds (Random.Range (minSec,maxSec));

		isReady = true;
	}
	#endregion


	void Holder ()
	{
		if (isReady == true)
			StartCoroutine (Timer());
	}
}
