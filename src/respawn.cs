using UnityEngine;

public class respawn : MonoBehaviour
{
		public GameObject[] prefab;
		public GameObject[] stations;
		void Awake ()
		{
				stations = GameObject.FindGameObjectsWithTag ("Station");
		}

		void OnTriggerEnter (Collider other)
		{
				if (other.tag == "Player") {

						// Each found station is replaced by the prefab at the same index, so
						// prefab needs at least as many entries.
						for (int s=0; s<stations.Length; s++) {
								Destroy (stations [s]);
								// The next pass destroys the new copies. A search here would still
								// find the old stations, which go only at the end of the frame.
								stations [s] = (GameObject)Instantiate (prefab [s]);
						}
				}
		}
}
