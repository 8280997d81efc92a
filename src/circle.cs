/*
 * When a Player-tagged collider enters, every Train path point from index 748 onward is moved to
 * this object's position.
 */
using UnityEngine;

public class circle : MonoBehaviour {
	public GameObject Train;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == ("Player"))
		{

			for (int i=748;i < FindObjectOfType<Train>().path.Length;i++ )
			{
				FindObjectOfType<Train>().path[i] = transform.position;
			}
		}
	}
}
