/*
 * Holds a single static GameObject, DialogBox, reachable without an instance.
 */
using UnityEngine;

public class SceneryUI {

    public static GameObject DialogBox;
}
