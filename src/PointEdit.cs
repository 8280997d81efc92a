/*
 * Holds values set in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class PointEdit : MonoBehaviour
{
	public bool start;
	public int currIndex;
	public GameObject point;
	public GameObject pointParent;
}
