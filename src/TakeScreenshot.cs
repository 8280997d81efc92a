using UnityEngine;

public class TakeScreenshot : MonoBehaviour {

	int screenshotCount;

	/// <summary>
	/// On F9 it increases the counter past any existing file names, so earlier screenshots are not
	/// overwritten.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown("f9")) {
			string name;
			do {
				screenshotCount++;
				name = "screenshot" + screenshotCount + ".png";
			} while(System.IO.File.Exists(name));

			Application.CaptureScreenshot(name);
		}
	}
}
