using UnityEngine;

/// <summary>
/// A "Push"-tagged block. Player.OnControllerColliderHit grabs it: the player becomes its child
/// with the CharacterController off, the body non-kinematic and the ControlSwitcher under outside
/// control. While movement input points into the block it slides that way; once the input stops
/// pushing, the player lets go and every step of the grab is undone.
/// </summary>
public class PushBlock : MonoBehaviour {

	public Transform player;
	public float PushSpeed = 2f;

	void Update () {
		if (player == null) {
			return;
		}
		Rewired.Player input = Rewired.ReInput.players.GetPlayer(0);
		Vector3 stick = new Vector3(input.GetAxis("Move Horizontal"), 0, input.GetAxis("Move Vertical"));
		// The grab turns the player to face the block, so its forward is the push direction.
		Vector3 dir = new Vector3(player.forward.x, 0, player.forward.z).normalized;
		float push = Vector3.Dot(stick, dir);
		if (push > 0.5f) {
			transform.position += dir * push * PushSpeed * Time.deltaTime;
		} else {
			LetGo();
		}
	}

	void LetGo () {
		player.SetParent(null);
		player.GetComponent<CharacterController>().enabled = true;
		GetComponent<Rigidbody>().isKinematic = true;
		player.GetComponent<ControlSwitcher>().OutsideControl = false;
		player = null;
	}
}
