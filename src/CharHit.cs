/*
 * When this character enters its AI's exit object, it scores 10 points, spawns a "Respavn" object
 * carrying its starting pose, name and exit, then destroys itself.
 */
using UnityEngine;

public class CharHit : MonoBehaviour {

	private Vector3 reP;
	private Vector3 reR;

	public Respavn res;

	public AI ai;
	
	void Start () {
		// The pose is stored before any movement so the Respavn object can put a replacement back
		// where this one began.
		reP = transform.position;
		reR = transform.eulerAngles;
		ai = GetComponent<AI>();
		
	}

	void OnTriggerEnter(Collider other) {
		if(other.name == ai.exitObj.name)
		{
			// Adds to Control.score directly rather than through AddScore, so the level overrides
			// there do not apply and scoreText is not refreshed.
			Control.score += 10;
			GameObject go = (GameObject)Instantiate(Resources.Load("Respavn", typeof(GameObject)));
			go.transform.position = transform.position; 
			go.transform.eulerAngles = transform.eulerAngles; 
			res = go.GetComponent<Respavn>();
			res.reP = reP;
			res.reR = reR;
			res.objname = name;
			res.tempExitObj = ai.exitObj.transform;
			Destroy(gameObject); 
		}	 
   }

}
