/*
 * A trigger that sets Control.Stantion: it is turned on when an object named like the
 * "Player"-tagged one enters, and turned off, with the doors closed, for the "end"-tagged one.
 */
using UnityEngine;

public class Exit : MonoBehaviour {

	public GameObject trainStart; 
	public GameObject trainEnd;
	public bool exit;

	// Use this for initialization
	void Start () {
		trainStart = GameObject.FindWithTag("Player"); 
		trainEnd = GameObject.FindWithTag("end"); 

		exit = false;
	
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.name == trainStart.name){
			exit = true;
			Control.Stantion = true;
		}
		else if(other.name == trainEnd.name){
			exit = false;
			Control.Stantion = false;
    		Control.CloseDoor();
		}
	}
}
