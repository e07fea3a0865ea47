/*
 * On a left click, casts a ray of up to 100 units from the main camera through the cursor and
 * loads a scene chosen by the name of the object it hits.
 */
using UnityEngine;

public class managerTitleScreen : MonoBehaviour {

	void Start () {

	}

	// Update is called once per frame
	void Update () {

		// touch input mode
		if (Input.GetMouseButtonDown(0)) {
			RaycastHit hit;
			var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// NewGame, File1 and File2 all load introDriving, File3 reloads titlescreen, and any
			// other hit does nothing.
			if (Physics.Raycast(ray, out hit, 100)) {
				if (hit.transform.gameObject.name == "NewGame") {
					Application.LoadLevel("introDriving");
				}
				if (hit.transform.gameObject.name == "File1") {
					Application.LoadLevel("introDriving");
				}
				if (hit.transform.gameObject.name == "File2") {
					Application.LoadLevel("introDriving");
				}
				if (hit.transform.gameObject.name == "File3") {
					Application.LoadLevel("titlescreen");
				}
			}
		}
	}
}
