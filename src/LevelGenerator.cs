/*
 * Builds an endless row of platforms and scrolls them. SpawnCube places a cube of random width a
 * random gap after the previous cube. Two seconds later it starts itself again for the new cube.
 * Update shifts this parent object, which carries all the spawned cubes.
 */
using UnityEngine;
using System.Collections;

public class LevelGenerator : MonoBehaviour {

    public GameObject InitialCube;
    public GameObject CubePrefab;
    public Vector3 MoveAmount;
    public bool ShowLevels = true;

    private GameObject tempObj;

	// Use this for initialization
	void Start () {
        if (ShowLevels) {
            InitialCube.renderer.enabled = true;
        } else if (!ShowLevels) {
            InitialCube.renderer.enabled = false;
        }
        StartCoroutine(SpawnCube(InitialCube));
	}

    void Update() {

        // Lerp from p to p + MoveAmount with t = deltaTime moves the object by MoveAmount ×
        // deltaTime. For example, MoveAmount (-5,0,0) at 0.02 s per frame moves it -0.1 each
        // frame.
        transform.position = Vector3.Lerp(transform.position, transform.position + MoveAmount, Time.deltaTime);

    }

    IEnumerator SpawnCube(GameObject previousCube) {
        tempObj = Instantiate(CubePrefab, Vector3.zero, Quaternion.identity) as GameObject;
        tempObj.transform.parent = transform;
        // The integer Random.Range excludes its upper bound, so widths run from 10 to 17 and gaps
        // from 5 to 9.
        float xScale = Random.Range(10, 18);
        tempObj.transform.localScale = new Vector3(xScale, 1, 1);
        // The new position is the previous cube's right edge plus half the new width plus the gap.
        // A previous cube at 0 with width 12, a new width of 14 and a gap of 6 give 0 + 6 + 7 + 6
        // = 19.
        float xPos = previousCube.transform.localPosition.x + previousCube.transform.localScale.x / 2 + xScale / 2 + Random.Range(5, 10);
        tempObj.transform.localPosition = new Vector3(xPos, 0, 0);
        if (ShowLevels) {
            tempObj.renderer.enabled = true;
        } else if (!ShowLevels) {
            tempObj.renderer.enabled = false;
        }
        yield return new WaitForSeconds(2);
        StartCoroutine(SpawnCube(tempObj));
        // Each coroutine waits until its previous cube has scrolled to world x -50 or less before
        // destroying it.
        while (previousCube.transform.position.x > -50) {
            yield return null;
        }
        Destroy(previousCube);
    }

}
