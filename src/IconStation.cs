/*
 * Splits the name at backslashes and writes each part on its own line.
 */
using UnityEngine;

public class IconStation : MonoBehaviour {
	
	public TextMesh text;
	
	string [] s;
	public void SetName(string n)
	{
		text.text = null;

		s = n.Split('\\');

		for(int i = 0; i < s.Length; i++)
		{
			text.text += s[i] + '\n';
		}
	}
}
