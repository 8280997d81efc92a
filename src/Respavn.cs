/*
 * Once the PLAYER object is more than 100 units away, replaces itself with a new copy of a
 * Resources prefab placed at reP with rotation reR.
 */
using UnityEngine;

public class Respavn : MonoBehaviour
{
	public Vector3 reP;
	public Vector3 reR;
	public Transform tempExitObj;
	public string objname;
	private float distanceMin;
	private GameObject target;
	// Use this for initialization
	void Start()
	{
		distanceMin = 100;
		target = GameObject.Find("PLAYER");
	}

	// Update is called once per frame
	void Update()
	{
		float distance = Vector3.Distance(target.transform.position, transform.position);

		if (distance > distanceMin)
		{

			// objname must name a prefab under Resources that has an AI component. The clone
			// receives the exit object, then this spawner destroys itself, so the respawn happens
			// once.
			GameObject clone = (GameObject)Instantiate(Resources.Load(objname, typeof(GameObject)));
			clone.transform.position = reP;
			clone.transform.eulerAngles = reR;
			clone.name = objname;
			clone.GetComponent<AI>().exitObj = tempExitObj.gameObject;
			Destroy(gameObject);


		}

	}
}
