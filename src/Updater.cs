/*
 * Every 30 frames, activates the stations and bot trains within 150 units of train and deactivates
 * the rest.
 */
using UnityEngine;

public class Updater : MonoBehaviour {
    int i;
    public GameObject[] station;
    public GameObject[] trainbot;
    public GameObject train;
	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	    i++;
	    // i starts at 0, so the checks run on frames 1, 31, 61 and so on.
	    if (i%30==1) 
        {

	        for (int j = 0; j < station.Length; j++)
	        {
	            if ((train.transform.position - station[j].transform.position).magnitude < 150)
	            {
	                station[j].SetActive(true);
	            }
	            else
	            {
	                station[j].SetActive(false);
	            }
	        }
			for (int j = 0; j < trainbot.Length; j++)
			{
				if ((train.transform.position - trainbot[j].transform.position).magnitude < 150)
				{
					trainbot[j].SetActive(true);
				}
				else
				{
					trainbot[j].SetActive(false);
				}
			}
	    }
	}
}
