using UnityEngine;

/// <summary>
/// Finds "PLAYER" once and compares its distance against 150 units every frame.
/// </summary>
public class Hide1 : MonoBehaviour 
{
	public GameObject man1;
	public GameObject man2;
	public GameObject man3;
	public GameObject man4;
	private float distanceMin;
	private GameObject target;
	// Use this for initialization
	void Start () 
	{
		distanceMin = 150;
		target = GameObject.Find("PLAYER");
	}
	
	// Update is called once per frame
	void Update () 
	{
		float distance = Vector3.Distance(target.transform.position, transform.position);
		if (distance > distanceMin)
		{
		}
	}
}
