/*
 * Gives the surface its own material copy: opaque for Diezel roads, alpha otherwise, with alpha
 * set from the parent marker's surfaceOpacity, so the loaded asset itself stays unchanged.
 */
using UnityEngine;

public class SurfaceScript : MonoBehaviour {

	void Start () 
	{
		Material mat;
		if(transform.parent.GetComponent<MarkerScript>().objectScript.materialType == RoadType.Diezel)
			mat = (Material)Instantiate(Resources.Load("surfaceMaterial", typeof(Material)));
		else
			mat = (Material)Instantiate(Resources.Load("surfaceAlphaMaterial", typeof(Material)));


		Color col = mat.color;
		col.a = transform.parent.GetComponent<MarkerScript>().objectScript.surfaceOpacity;
		mat.color = col;
		gameObject.GetComponent<Renderer>().sharedMaterial = mat;
	}
	
}
