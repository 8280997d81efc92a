/*
 * Keeps the screen from sleeping and keeps this object across scene loads.
 */
using UnityEngine;

public class ON : MonoBehaviour
{
	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		DontDestroyOnLoad(gameObject);
	}
}
