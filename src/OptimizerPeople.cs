using UnityEngine;

/// <summary>
/// Empty behaviour. Attaching it has no effect.
/// </summary>
public class OptimizerPeople : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		
	}
    void Update()
    {
	}
}
