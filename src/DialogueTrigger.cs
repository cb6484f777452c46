/*
 * Shows one DialogueNode, either Delay seconds after the object appears (OnStart) or when a
 * collider enters its trigger. Either way it sends Destruction to its own object, clears
 * LevelManager's WaitForTrigger when StartMonster is set, spawns NextDialogue if one is given, and
 * destroys itself, so it fires only once.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{
	public bool OnStart=true;
	public DialogueNode Dialogue;
	public bool StartMonster;
	public float Delay=0.5f;
	public Transform NextDialogue;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(OnStart)
		{
			if(Delay > 0){
				Delay -= Time.deltaTime;
			}
			else{
				GameUIController.instance.DisplayDialogue(Dialogue);
				gameObject.SendMessage("Destruction");
				if(StartMonster)
				{
					LevelManager.instance.WaitForTrigger = false;
				}

				if(NextDialogue != null) Instantiate(NextDialogue);
				Destroy(gameObject);
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(!OnStart)
		{

				GameUIController.instance.DisplayDialogue(Dialogue);
				gameObject.SendMessage("Destruction");
				if(StartMonster)
				{
					LevelManager.instance.WaitForTrigger = false;
				}
				if(NextDialogue != null) Instantiate(NextDialogue);
				Destroy(gameObject);
		}
	}
}
