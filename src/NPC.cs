/*
 * Runs a branching conversation for an interactive character. Start builds the tree from the
 * inspector node list or, when load is set, deserializes it from an XML file under the persistent
 * data path. OnInteract starts at the first node; Update, acting only while CurrentlyActive, reads
 * dialogue buttons and drives DialogueHandler through text pages, wrapping choice selection, shop
 * creation and the end node. Nodes link by ID through Next, and a link of -1 ends the
 * conversation.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

public class NPC : InteractiveObject {

	public static string DialogueSelect = "Select";
	public static string DialogueUp = "DialogueUp";
	public static string DialogueDown = "DialogueDown";
	public bool load;
	public string sourceXML;
	public DialogueTree dialogue;

	private DialogueNode CurrentNode;
	public int Index;
	public bool CurrentlyActive;

	public DialogueNode[] list = new DialogueNode[0];

	public override void Start(){
		dialogue = new DialogueTree (list);

		if (load) {

			XmlSerializer serializer = new XmlSerializer (typeof(DialogueTree));
			Stream stream = new FileStream (Path.Combine (Application.persistentDataPath, sourceXML), FileMode.Open);
			XmlReaderSettings settings = new XmlReaderSettings ();
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			XmlReader reader = XmlReader.Create (stream, settings);
			try {
				dialogue = serializer.Deserialize (reader) as DialogueTree;
			} finally {
				stream.Close ();
			}
		}
	}

	//For testing purposes, the NPC's dialog is controlled here 
	//This should allow multiple different players to test dialogue
	public override void Update(){
		if (CurrentlyActive) {
			GameManager.InDialogue = true;
			// Game time is held at zero each frame while active; EndDialogue and the END case set
			// it back to 1.
			Time.timeScale = 0;
			switch (CurrentNode.Type) {
			case DialogueType.TEXT:
				Debug.Log ("text");
				// MoveOn is only asked after a Select press, and both must agree before the next
				// page is shown.
				if (Input.GetButtonDown (DialogueSelect) && DialogueHandler.Instance.MoveOn()) {
					NextText ();

				}
				break;

			case DialogueType.CHOICE:

				if (Input.GetButtonDown (DialogueDown)) {
					Debug.Log ("dialogue up");
					Index++;

					// Choice selection wraps both ways: with three choices, Down at index 2 gives
					// 0 and Up at index 0 gives 2.
					if (Index >= CurrentNode.Text.Count) {
						Index = 0;
					}
					DialogueHandler.Instance.ChoiceIndex = Index;
				}

				if (Input.GetButtonDown (DialogueUp)) {
					Debug.Log ("dialogue down");
					Index--;

					if (Index < 0) {
						Index = CurrentNode.Text.Count - 1;
					}
					DialogueHandler.Instance.ChoiceIndex = Index;
				}

				if (Input.GetButtonDown (DialogueSelect)) {
					// The selected choice index picks the Next link at the same position.
					GotoNode (CurrentNode.Next [Index]);
				}

				break;

			case DialogueType.SHOP:
				// InShop keeps CreateShop from being sent again on later frames; the node then
				// follows its Next link at the current Index.
				if (!GameManager.InShop) {
					DialogueHandler.Instance.gameObject.SendMessage ("CreateShop", gameObject);
					GameManager.InShop = true;
					GotoNode (CurrentNode.Next [Index]);
				}

				break;
			case DialogueType.END:
				GameManager.InDialogue = false;
				Time.timeScale = 1;
				break;
			}
		}
	}

	/// <summary>
	/// Gets the dialogue.
	/// this method searches the contents of dialgue for a node
	/// if not found, it creates one saying "That ID isn't found"
	/// </summary>
	/// <returns>The dialogue.</returns>
	/// <param name="DialogueID">Dialogue ID.</param>
	public DialogueNode GetDialogue(int DialogueID)
	{


		// Subclasses can override ConstructDialogueTree to add nodes; it runs before every lookup.
		ConstructDialogueTree ();
		foreach (DialogueNode node in dialogue.Nodes) {
			if (node.ID == DialogueID)
				return node;
		}
		// An unknown ID yields a visible error text node rather than null.
		return new DialogueNode (DialogueType.TEXT, "error", "I am error. \n Can't find node " + DialogueID, -1);

	}

	//when told to interact, the NPC begins speaking
	public override void OnInteract (Character character)
	{
		
		base.OnInteract (character);
		Debug.Log ("starting dialogue (For some reason!?)");
		Camera.main.SendMessage ("StartDialogue", this);
		BeginDialogue ();
	}


	public virtual void ConstructDialogueTree ()
	{
	}

	public void BeginDialogue()
	{
		GameManager.InDialogue = true;
		CurrentlyActive = true;
		// Always starts at the first node in the list, whatever its ID, on its first text page.
		CurrentNode = dialogue.Nodes [0];
		Index = 0;
		DialogueHandler.Instance.SetText (dialogue.Nodes [0].Text [Index]);
	}

	private void GotoNode(int nextNode)
	{
		if (nextNode == -1) {
			EndDialogue ();
			return;
		}
		CurrentNode = GetDialogue (nextNode);
		Index = 0;
		DialogueHandler.Instance.SetText (CurrentNode.Text [Index]);
		// A choice node lists all its choices.
		if (CurrentNode.Type == DialogueType.CHOICE)
			DialogueHandler.Instance.SetChoice (CurrentNode);
	}

	private void EndDialogue()
	{
		Debug.Log ("Exit Code");
		CurrentlyActive = false;
		GameManager.InDialogue = false;
		Time.timeScale = 1;
	}

	private void NextText()
	{
		Debug.Log ("nEXT tEXT");
		Index++;

		// After the last page, a node with no Next links ends the conversation; otherwise the
		// first link is followed. A two-page node moves from page 0 to 1 on the first Select and
		// leaves on the second.
		if (Index >= CurrentNode.Text.Count) {
			if (CurrentNode.Next.Count == 0) {
				//Go to "quit" node
				EndDialogue ();
				return;
			}
			GotoNode (CurrentNode.Next [0]);
		} else {
			DialogueHandler.Instance.SetText (CurrentNode.Text [Index]);
		}
	}
}
