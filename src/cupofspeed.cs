/*
 * Switches a speed limit sign each time the Player enters the trigger. The first entry shows
 * limitimage on the engine and starts the countdown. The next entry hides the sign, lifts the
 * train's cap to 300 and resets the timer to 10. While the countdown runs, Update blinks the sign
 * in the last 5 seconds and then applies speedmax to the train.
 */
using UnityEngine;

public class cupofspeed : MonoBehaviour
{
		public float speedmax;
		public float time;
		public GameObject engine;
		public bool first;
		public Train train;
		public bool go;
		public Sprite limitimage;
		float tick;
		// Use this for initialization
		void Start ()
		{
				first = true;
				// An object named "Train" with a Train component must exist when Start runs.
				train = GameObject.Find ("Train").GetComponent<Train> ();
		}

		void OnTriggerEnter (Collider other)
		{
				if (other.tag == "Player") {
						if (first) {
								Debug.Log ("speedlimitON");

								engine.GetComponent<SpriteRenderer> ().sprite = limitimage;
								engine.GetComponent<SpriteRenderer> ().enabled = true;
								first = false;
								go = true;
						} else {
								Debug.Log ("speedlimitOFF");

								engine.GetComponent<SpriteRenderer> ().enabled = false;
								first = true;
								train.speedmax = 300;
								// This resets the countdown for the next limit, because the first
								// entry leaves time unchanged.
								time = 10;
								go = false;
						}
				}
		}

		// Update is called once per frame
		void Update ()
		{
				if (go) {
						time -= Time.deltaTime;
						// The blink repeats every 2 seconds: the sign is shown while tick is below
						// 1, left as it is from 1 to 1.5, and hidden from 1.5 to 2.
						if (time < 5) {
								tick += Time.deltaTime;
								if (tick < 1) {
										engine.GetComponent<SpriteRenderer> ().enabled = true;

								}
								if (tick > 1.5) {
										engine.GetComponent<SpriteRenderer> ().enabled = false;
								}
								if (tick > 2) {
										tick = 0;
								}
						}
						// After time goes below 0, speedmax is written to the train every frame
						// until the next entry clears go.
						if (time < 0) {
								train.speedmax = speedmax;
						}
				}
		}
}
