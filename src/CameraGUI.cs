using UnityEngine;

/// <summary>
/// A debug overlay that counts objects tagged "Node" and "Player" and spawns the AI prefab on
/// clicks on the ground.
/// </summary>
public class CameraGUI : MonoBehaviour {

	public int x;

	public int y;
	
	public bool stats;

	public GameObject AI;

    public string nextScene = string.Empty;

	public void Awake()

	{
		GameObject[] zzz = GameObject.FindGameObjectsWithTag("Node"); 
		foreach (GameObject rou in zzz )
			{
				x += 1 ;
			}
		
		GameObject[] qqq = GameObject.FindGameObjectsWithTag("Player"); 
		foreach (GameObject rou in qqq )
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
						// Spawns at the hit object's position and rotation rather than at the
						// click point. y counts each spawn.
						Instantiate (AI, myHit.transform.position, myHit.transform.rotation);
						y += 1;
					}
				}
			
		}
	}

	void OnGUI()
	{
        // Screen.width is halved seven times with integer division, about width / 128. For a width
        // of 1920 this gives 15.
        if (GUI.Button(new Rect(Screen.width / 2 / 2 / 2 / 2 / 2 / 2 / 2, 5, 125, 20), "Next Scene"))
        {
            Application.LoadLevel(nextScene);
        }

        if (stats)
        {

            if (GUI.Button(new Rect(Screen.width / 2 / 2 / 2 / 2 / 2 / 2 / 2, 35, 200, 20), "# if nodes = " + x + " "))
            {
            }
            if (GUI.Button(new Rect(Screen.width / 2 / 2 / 2 / 2 / 2 / 2 / 2, 65, 200, 20), "# if AI = " + y + " "))
            {
            }
            if (GUI.Button(new Rect(Screen.width / 2 / 2 / 2 / 2 / 2 / 2 / 2, 95, 200, 20), "Left click to spawn more AI"))
            {
            }
        }
		
	}

}
