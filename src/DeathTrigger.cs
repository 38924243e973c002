/*
 * Kills the player on contact, and sets the death panel's visibility from Alive every frame.
 */
using UnityEngine;

public class DeathTrigger : MonoBehaviour {
	
    public AJar_PanelController DeadPanel;
    public bool Alive = true;


    void Update() {
        if (!Alive) {
            DeadPanel.Enabled = true;
        } else if (Alive) {
            DeadPanel.Enabled = false;
        }

    }

    /// <summary>
    /// Only colliders tagged Player count, and such an object must carry a PlayerControls
    /// component.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            Alive = false;
            other.GetComponent<PlayerControls>().Die();
        }
    }

}
