using UnityEngine;

/// <summary>
/// Switches this object's Renderer off beyond 100 units from the object named "PLAYER" and back on
/// within it. Both must exist.
/// </summary>
public class Hide : MonoBehaviour
{
	private GameObject player;
	private float distanceMin;

	// Use this for initialization
	void Start()
	{
		player = GameObject.Find("PLAYER");
		distanceMin = 100;
	}

	// Update is called once per frame
	void Update()
	{
		float distance = Vector3.Distance(player.transform.position, transform.position);

		if (distance > distanceMin)
		{
			GetComponent<Renderer>().enabled = false;
		}
		else
		{
			GetComponent<Renderer>().enabled = true;
		}
	}
}
