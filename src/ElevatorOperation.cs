/*
 * Drives an elevator as a state machine. Interacting starts CALLING for CallTime seconds, then the
 * doors slide 6 units apart over half a second and SolidCollider is turned off. An EnterElevator
 * message closes the doors over half a second and then moves the player to Target. Door positions
 * are measured from where the doors stood at Start.
 */
using UnityEngine;

public class ElevatorOperation : InteractiveObject
{
	public Transform LeftDoor;
	public Transform RightDoor;
	public Vector3 LeftDoorStart;
	public Vector3 RightDoorStart;
	public Transform Target;
	public Transform SolidCollider;
	public AIController Enemy;
	float timer, DoorTimer;
	public float CallTime;

	public ElevatorState State;
	// Use this for initialization
	public override void Start ()
	{
		LeftDoorStart = LeftDoor.transform.position;
		RightDoorStart = RightDoor.transform.position;
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		switch(State) {
		case ElevatorState.CALLING:
			timer -= Time.deltaTime;
			if(timer <= 0) {
				State = ElevatorState.OPENING;
				DoorTimer = 0.5f;
			}
			break;
		case ElevatorState.OPENING:
			DoorTimer-=Time.deltaTime;
			// The factor 1 - DoorTimer * 2 rises from 0 to 1 as DoorTimer falls from 0.5. At 0.25
			// the doors are halfway, 3 units out. Lerp clamps past 1, so the last frame cannot
			// overshoot. The right door moves the opposite way along its own right axis.
			LeftDoor.transform.position = Vector3.Lerp(LeftDoorStart,LeftDoorStart+LeftDoor.right*6,1-DoorTimer*2);
			RightDoor.transform.position = Vector3.Lerp(RightDoorStart,RightDoorStart-RightDoor.right*6,1-DoorTimer*2);
			if(DoorTimer <= 0) {
				SolidCollider.gameObject.SetActive(false);
				State = ElevatorState.OPEN;
			}
			break;
		case ElevatorState.CLOSING:
			DoorTimer-=Time.deltaTime;
			// The factor DoorTimer * 2 falls from 1 to 0, bringing the doors from 6 units out back
			// to their start.
			LeftDoor.transform.position = Vector3.Lerp(LeftDoorStart,LeftDoorStart+LeftDoor.right*6,DoorTimer*2);
			RightDoor.transform.position = Vector3.Lerp(RightDoorStart,RightDoorStart-RightDoor.right*6,DoorTimer*2);
			if(DoorTimer <= 0) {
				// The player is moved only once the doors are fully shut. CLOSED has no case, so
				// Update does nothing after that.
				Player.instance.transform.position = Target.position;
				State = ElevatorState.CLOSED;
			}
			break;
		}
	
	}

	public void EnterElevator(){
		State = ElevatorState.CLOSING;
		DoorTimer = 0.5f;
	}

	public override void OnInteract(Character character)
	{

		base.OnInteract(character);
		// Interacting in any state restarts the call and its full CallTime wait.
		State = ElevatorState.CALLING;
	
		timer = CallTime;
	}
}
