/*
 * Tints the object gray while pressed and white again on exit or release; on release it also
 * passes its name to MyButtomEvents.EventDown.
 */
using UnityEngine;

public class ButtonMy : MonoBehaviour {
	


	
	void OnMouseExit()
	{
		GetComponent<Renderer>().material.color = Color.white;
	}
	
	void OnMouseUpAsButton () {
		GetComponent<Renderer>().material.color = Color.white;
		MyButtomEvents temp = FindObjectOfType<MyButtomEvents>();
		temp.EventDown(gameObject.name);
		
	}
	void OnMouseDown()
	{
		GetComponent<Renderer>().material.color = Color.gray;
	}
}
