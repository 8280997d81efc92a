/*
 * Counts Node-tagged and Player-tagged objects when the scene wakes, spawns the AI prefab when the
 * Ground is clicked, and draws a Next Scene button plus optional count labels.
 */
using UnityEngine;

public class CameraGUI : MonoBehaviour {

	public int x;

	public int y;
	
	public bool stats;

	public GameObject AI;

    public string nextScene = string.Empty;

	public void Awake()

	{
		GameObject[] nodes = GameObject.FindGameObjectsWithTag("Node"); 
		foreach (GameObject node in nodes )
			{
				x += 1 ;
			}
		
		// Each spawn in Update adds one more to this count.
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player"); 
		foreach (GameObject player in players )
        {
             y += 1;
        }

    }

    // Update is called once per frame

    public void Update()
	
		

 {
		if (Input.GetButtonUp ("Fire1")) {
            
                
				Ray myRay = GetComponent<Camera>().ScreenPointToRay (Input.mousePosition);
				RaycastHit myHit;
				if (Physics.Raycast (myRay, out myHit)) {
					if (myHit.transform.tag == "Ground") {
						// Spawns at the clicked ground object's own position and rotation, not at
						// the hit point.
						Instantiate (AI, myHit.transform.position, myHit.transform.rotation);
						y += 1;
					}
				}
			
		}
	}

	void OnGUI()
	{
        // The left margin scales with screen width, for example 1280 / 128 = 10 pixels.
        if (GUI.Button(new Rect(Screen.width / 128, 5, 125, 20), "Next Scene"))
        {
            Application.LoadLevel(nextScene);
        }

        if (stats)
        {

            // These buttons only display text; clicking them does nothing.
            if (GUI.Button(new Rect(Screen.width / 128, 35, 200, 20), "# if nodes = " + x + " "))
            {
            }
            if (GUI.Button(new Rect(Screen.width / 128, 65, 200, 20), "# if AI = " + y + " "))
            {
            }
            if (GUI.Button(new Rect(Screen.width / 128, 95, 200, 20), "Left click to spawn more AI"))
            {
            }
        }
		
	}

}
