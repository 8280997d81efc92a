/*
 * Draws a solid red sphere of radius 1 at this object's position in the Scene view.
 */
using UnityEngine;

public class GizmoPoint : MonoBehaviour
{
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(this.transform.position, 1);
	}
}
