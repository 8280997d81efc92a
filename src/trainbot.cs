using UnityEngine;

public class trainbot : MonoBehaviour
{
		public float speed;
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Moves along its own forward axis at speed units per second.
				transform.Translate (Vector3.forward * Time.deltaTime * speed);
		}
}
