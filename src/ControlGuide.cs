/*
 * Each frame sets the attached TextMesh to a jump hint that matches the platform: the O button on
 * Android and the space bar elsewhere.
 */
using UnityEngine;

public class ControlGuide : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	    if (gameObject.GetComponent<TextMesh>()) {
            if (Application.platform == RuntimePlatform.Android) {
                gameObject.GetComponent<TextMesh>().text = "O to Jump";
            } else {
                gameObject.GetComponent<TextMesh>().text = "Space to Jump";
            }
        }
	}
}
