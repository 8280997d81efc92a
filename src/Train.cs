/*
 * Builds a path from the transforms under the Points object. Each frame it turns
 * trainCar.speedLerpN into engine sound and a speed readout, and calls Lose("Engine") on
 * ControlAddon once speed passes speedmax. MyComparer orders GameObjects by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MyComparer : IComparer<GameObject>
{
	public int Compare(GameObject x, GameObject y)
	{
		return x.name.CompareTo(y.name);
	}
}


public class Train : MonoBehaviour
{
	public Control control;
	public GameObject Pointer;
	public Vector3[] path;
	Component[] path4train;
	int i;
	GameObject inst;
	public float speedmax, speed;
	public trainCar trainCar;
	public Vector3 vPoint;
	// Use this for initialization
	void Start()
	{
		speedmax = 300f;
		// Entry 0 is Points itself, so path holds positions from entry 1 onward, while colliders
		// go on entries 0 through Length-2.
		path4train = GameObject.Find("Points").GetComponentsInChildren<Transform >();
		path = new Vector3[path4train.Length-1];

		for (int i = 0; i < path4train.Length -1; i++)
		{

			path4train[i].gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			path[i] = path4train[i +1].transform.position;
		

		}



	}

	// Update is called once per frame
	void Update()
	{
 
		// Below -2.48 the computed speed truncates to 0, so the engine sound fades out.
		if (trainCar.speedLerpN < -2.48f)
		{
			GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 0, Time.deltaTime * 2);

		}
		else
		{
			GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 1, Time.deltaTime * 2);
		}

		// A speedLerpN of -2.5 gives pitch 0.3 and speed 0. A value of 7.5 gives speed 300, the
		// limit, and anything higher calls Lose on every frame.
		GetComponent<AudioSource>().pitch = 0.3f + ((trainCar.speedLerpN + 2.5f) * 3) / 4f;
		speed = (int)((trainCar.speedLerpN + 2.5) * 30);
		Debug.Log(speed.ToString() + "/" + speedmax.ToString());
		if (speed <= speedmax)
		{
			Pointer.GetComponent<TextMesh>().text = speed.ToString() + "km/h";
		}
		else
		{
			GameObject.Find("AddonControl").GetComponent<ControlAddon>().Lose("Engine");
		}

	}
}
