/*
 * At Start, sets render queue values on this renderer's shared materials, which changes every
 * object that shares them.
 */
using UnityEngine;

[AddComponentMenu("Effects/SetRenderQueue")]


[RequireComponent (typeof(Renderer))]
public class SetRenderQueue : MonoBehaviour
{
	public int[] queues;
	public int queue = 1;
	

	protected void Start () {
		if( !GetComponent<Renderer>() || !GetComponent<Renderer>().sharedMaterial || queues == null  )
		{
			return;
		}
		
		GetComponent<Renderer>().sharedMaterial.renderQueue = queue;
		// Entries in queues override the queue value per material index, including index 0.
		for( int i = 0; i < queues.Length && i < GetComponent<Renderer>().sharedMaterials.Length; i++ ) {
			GetComponent<Renderer>().sharedMaterials[i].renderQueue = queues[i];
		}
	}
}
