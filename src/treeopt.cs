using UnityEngine;
using System.Linq;

public class treeopt : MonoBehaviour
{

		GameObject[] gos;
		Vector2[] vs;
		float t;
		public GameObject player;
		public float dist;
		public float tupd;
		int x;

		void Awake ()
		{
				gos = GameObject.FindGameObjectsWithTag ("TREE");
				Debug.Log (gos.Length);
				for (int i=0; i<gos.Length; i++) {
						// Values run 1 to 9, so six in nine trees are destroyed.
						int d = Random.Range (1, 10);
						if (d >= 4) {
								Destroy (gos [i]);
						}
				}
		}
		// Use this for initialization
		void Start ()
		{
				// Search again after the thinning; destroyed trees are gone by now.
				gos = GameObject.FindGameObjectsWithTag ("TREE");
				Debug.Log (gos.Length);
				for (int i=0; i<gos.Length; i++) {
						if (Vector3.Distance (gos [i].transform.position, player.transform.position) < dist)
								gos [i].SetActive (true);
						else
								gos [i].SetActive (false);
				}
	
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (gos.Length > 1000) {
						// The tag search finds active trees only, so the listed ones are kept and new ones added.
						gos = gos.Where (g => g != null).Union (GameObject.FindGameObjectsWithTag ("TREE")).ToArray ();
						Debug.Log (gos.Length);
				}
				// Checks at most eleven trees per frame, so the whole list is covered over several
				// frames.
				for (int i=0; i<=10; i++) {
						if (x + i >= gos.Length) {
								i = 1000;
								// The step below brings x back to 0, so the next pass starts at the first tree.
								x = -10;
						} else if (gos [x + i] != null) {
								if (Vector3.Distance (gos [x + i].transform.position, player.transform.position) < dist) {
										gos [x + i].SetActive (true);

								} else
										gos [x + i].SetActive (false);
						}
				}
				x += 10;
				if (x >= gos.Length)
						x = 0;
		}
}
