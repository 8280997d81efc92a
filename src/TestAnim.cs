/*
 * Sets the Animator's switch integer from value every frame.
 */
using UnityEngine;

public class TestAnim : MonoBehaviour 
{
    public Animator animator;
    public int value = 1;

	void Start () 
    {
     
	}
	
	
	void Update () 
    {
        animator.SetInteger("switch", value);
	}
}
