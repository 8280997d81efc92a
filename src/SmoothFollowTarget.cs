/*
 * Places this object on the target every frame, without smoothing.
 */
using UnityEngine;

public class SmoothFollowTarget : MonoBehaviour {

    public Transform target;
	
	public float height = 1.0f;

	// Update is called once per frame
	void Update () 
{
        // Only y is scaled; for example, y 2 with height 1.5 gives 3.
        Vector3 position = new Vector3(target.position.x, target.position.y * height, target.position.z);
        transform.position = position;
    }
}
