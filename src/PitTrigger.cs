/*
 * Sends a player who falls in back to Player.PitResetPosition with 1 damage, and sends Destruction
 * to any entering Enemy-tagged object.
 */
using UnityEngine;

public class PitTrigger : MonoBehaviour {


	public void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			Player.instance.transform.position = Player.PitResetPosition;
			Player.instance.SendMessage("TakeDamage",1);
		}

		if(other.tag == "Enemy")
		{
			other.gameObject.SendMessage("Destruction");
		}
	}
}
