/*
 * Runs an intro. The sky colour fades through SkyTextures in a loop. After three seconds, every
 * object in AJarStudios fades out over one second, and then scene index 1 is loaded. This object
 * survives the load, so the sky cycle keeps running in later scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkyChanger : MonoBehaviour {

    public List<Color> SkyTextures = new List<Color>();
    public List<GameObject> AJarStudios = new List<GameObject>();
    public GameObject SkyHolder;
    public float Delay;

    private Color target;
    

	void Awake () {

        // Requires at least one colour in SkyTextures.
        SkyHolder.renderer.material.color = SkyTextures[0];
        DontDestroyOnLoad(this.gameObject);
        StartCoroutine(ChangeSky(1));
        StartCoroutine(LoadLevel());

	}

    void Update() {

        // Eases toward target by a fraction of deltaTime / Delay each frame, so a larger Delay
        // gives a slower blend.
        SkyHolder.renderer.material.color = Color.Lerp(SkyHolder.renderer.material.color, target, Time.deltaTime / Delay);

    }

    IEnumerator ChangeSky(int colorIndex) {
        
        // Wraps the index: with three colours, index 3 becomes 0.
        if (colorIndex > SkyTextures.Count - 1) {
            colorIndex = 0;
        }
        target = SkyTextures[colorIndex];
        yield return new WaitForSeconds(Delay);
        // Each run starts the next one after Delay seconds, so the cycle never ends while the
        // object lives.
        StartCoroutine(ChangeSky(colorIndex + 1));
    }

    IEnumerator LoadLevel() {
        yield return new WaitForSeconds(3);
        foreach (GameObject go in AJarStudios) {
            StartCoroutine(FadeTo(go, 0, 1));
        }
        yield return new WaitForSeconds(1);
        Application.LoadLevel(1);
    }

    IEnumerator FadeTo(GameObject renderObj, float aValue, float aTime) {
        float alpha = renderObj.renderer.material.color.a;
        // Keeps the RGB values and only lerps alpha, from its starting value toward aValue, as t
        // climbs by deltaTime / aTime each frame.
        Color baseCol = new Color(renderObj.renderer.material.color.r, renderObj.renderer.material.color.g, renderObj.renderer.material.color.b);
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime) {
            Color newColor = new Color(baseCol.r, baseCol.g, baseCol.b, Mathf.Lerp(alpha, aValue, t));

            renderObj.renderer.material.color = newColor;
            yield return null;
        }

    }

}
