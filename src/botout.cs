/*
 * A walker that heads for a random botout-tagged object, picks a new target every 1000 frames, and
 * walks unless stay is set. It destroys itself on entering any trigger.
 */
using UnityEngine;

public class botout : MonoBehaviour {
	
	NavMeshAgent agent;

	Animator animator;
	GameObject[] Wp;

	bool stay;
	
	void Start ()
	{
		agent = GetComponent<NavMeshAgent> ();

		// Must find at least one botout-tagged object, or Random.Range gives 0 and indexing fails.
		Wp = GameObject.FindGameObjectsWithTag ("botout");
		
		agent.SetDestination (Wp[Random.Range(0,Wp.Length)].transform.position);
		animator = GetComponent<Animator>();

	}
	
	
	void Update () 
	{
		if(Time.frameCount%1000==1)
		{
			agent.SetDestination (Wp[Random.Range(0,Wp.Length)].transform.position);
		}
		if(!stay)
		{
			animator.speed = 0.7f;
			animator.SetInteger("switch", 1);
		}
		else
		{
			animator.speed = 1.0f;
			animator.SetInteger("switch", 0);
		}

	}

	void OnTriggerEnter (Collider other)

	{
		// stay is set only when the trigger is a botout target, but the object is destroyed either
		// way.
		if (other.tag == ("botout"))
		{
			stay = true;
				}
		GameObject.Destroy (gameObject);
	}

}
