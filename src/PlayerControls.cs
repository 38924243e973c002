/*
 * Moves the player with a CharacterController. When grounded, releasing Space or the first Ouya
 * player's O button starts a jump, counts a bounce and plays a sound. Gravity pulls every frame,
 * and the collision flags from the move decide Grounded for the next frame.
 */
using UnityEngine;

public class PlayerControls : MonoBehaviour {

	public float JumpSpeed = 5.0f;
	public float Gravity = 9.8f;
	public Vector3 MoveDirection = Vector3.zero;

	public bool Grounded;
    public AJar_PanelController PausePanel;
    public DeathTrigger DeadTrigger;

    public TextMesh BounceText;
    public AudioClip BounceSound;
    private int Bounces;

    void Start() {

        OuyaInput.SetContinuousScanning(true);
        OuyaInput.UpdateControllers();

        PausePanel.Enabled = false;
         
    }

	void Update() {

        OuyaInput.UpdateControllers();

        BounceText.text = "Bounces: " + Bounces.ToString();

		if (Grounded) {

            // Zeroing the motion on the ground drops leftover downward speed, so it does not pile
            // up while the player stands.
            MoveDirection = Vector3.zero;

            if (Input.GetKeyUp(KeyCode.Space) || OuyaInput.GetButtonUp(OuyaButton.O, OuyaPlayer._01)) {
                MoveDirection.y = JumpSpeed;
                Bounces ++;
                gameObject.audio.PlayOneShot(BounceSound);
            }

		}

		// With JumpSpeed 5 and Gravity 9.8, the upward speed reaches zero after about 0.51 s.
		MoveDirection.y -= Gravity * Time.deltaTime;

		CharacterController cc = GetComponent<CharacterController>();

		CollisionFlags flags = cc.Move(MoveDirection * Time.deltaTime);

		Grounded = ((flags & CollisionFlags.Below) != 0);
	
	}

    /// <summary>
    /// Sets the DeathTrigger's Alive flag so that its Update shows the death panel, then removes
    /// the player.
    /// </summary>
    public void Die() {
        PausePanel.Enabled = false;
        DeadTrigger.Alive = false;
        Destroy(gameObject);
    }
}
