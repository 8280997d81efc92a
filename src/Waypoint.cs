/*
 * A path node for the AI. At Awake it hides its renderer and, unless manual, fills possibleNodes
 * with the first Node hit by raycasts within searchRange. Traffic nodes copy their light's red
 * state on a timer. AI.FindNewNode draws from possibleNodes.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour {

    /// <summary>
    /// Slot order is fixed: 0 forward, 1 back, 2 right, 3 left, 4 up, 5 down. The array must be
    /// that long before Awake, because raycasts write into it by index.
    /// </summary>
    public GameObject[] possibleNodes;
    public bool manual = false;
    public bool actionNode = false;
    public bool VertNode = false;
    public bool trafficNode = false;
    public GameObject trafficLight;
	public bool redLight = false;

	/// <summary>
	/// Copies the linked TrafficLight's red state into this node.
	/// </summary>
	void TrafficLightCheck()
		{
		if(trafficLight.GetComponent<TrafficLight>().redLight)
			{
			redLight = true;
			}
		if(!trafficLight.GetComponent<TrafficLight>().redLight)
			{
			redLight = false;
			}
		}
	
	
	void Awake() { AwakeC(); }

	void AwakeC ()
        {
        gameObject.GetComponent<Renderer>().enabled = false;
    
		if(trafficNode)
			{
			// The first check runs after 1 second and later checks every 5, so redLight can lag
			// the light by up to 5 seconds.
			InvokeRepeating("TrafficLightCheck", 1, 5);
			}
 
        if( !manual ) {
            // directions from current waypoint
            Vector3 forw = transform.TransformDirection( Vector3.forward );
            Vector3 rght = transform.TransformDirection( Vector3.right );
            Vector3 upup = transform.TransformDirection( Vector3.up );
 
            // checking each direction manually
			RaycastHit hit = new RaycastHit();
				// A ray stops at the first collider it meets; if that is not a Node, the slot
				// keeps whatever it held before.
				if (Physics.Raycast(transform.position, forw, out hit, searchRange))
				{
					if (hit.transform.gameObject.tag == "Node")
					{
						Debug.DrawLine(transform.position, hit.point, Color.red);
						possibleNodes[0] = hit.transform.gameObject;
						
					}
				}
				if (Physics.Raycast(transform.position, -forw, out hit, searchRange))
				{
					if (hit.transform.gameObject.tag == "Node")
					{
						Debug.DrawLine(transform.position, hit.point, Color.red);
						possibleNodes[1] = hit.transform.gameObject;
					}
				}
				if (Physics.Raycast(transform.position, rght, out hit, searchRange))
				{
					if (hit.transform.gameObject.tag == "Node")
					{
						Debug.DrawLine(transform.position, hit.point, Color.red);
						possibleNodes[2] = hit.transform.gameObject;
					}
				}
				if (Physics.Raycast(transform.position, -rght, out hit, searchRange))
				{
					if (hit.transform.gameObject.tag == "Node")
					{
						Debug.DrawLine(transform.position, hit.point, Color.red);
						possibleNodes[3] = hit.transform.gameObject;
					}
				}
	            // Vertical links are searched only on nodes marked VertNode, filling slots 4 and
	            // 5.
	            if (VertNode == true) {
	                if (Physics.Raycast(transform.position, upup, out hit, searchRange))
	                {
	
	                    if (hit.transform.gameObject.tag == "Node")
	                    {
	                        Debug.DrawLine(transform.position, hit.point, Color.red);
	                        possibleNodes[4] = hit.transform.gameObject;
	                    }
	                }
	                if (Physics.Raycast(transform.position, -upup, out hit, searchRange))
	                {
	
	                    if (hit.transform.gameObject.tag == "Node")
	                    {
	                        Debug.DrawLine(transform.position, hit.point, Color.red);
	                        possibleNodes[5] = hit.transform.gameObject;
	                    }
	                }
	            }
        }
 
        // Requires a Rigidbody on the node when enabled.
        if (noCollisions == true)
			{
				GetComponent<Rigidbody>().detectCollisions = false;
			}
        }
 
    public float searchRange = 10.0f;
    public bool noCollisions = true;
}
