using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A node of an enemy's behaviour tree. Each child sits in a slot with its own conditions, checked
/// every tick while that slot runs and reset when it starts; the routine's own conditions are reset
/// when it starts and checked every tick. SEQUENCE runs the children in order and fails at the first
/// failure, SELECTOR runs the first whose conditions hold and falls through to the next when it
/// fails, ITERATOR steps through all of them whatever they return, PRIORITY picks from the top every
/// tick, and PARALELL ticks all of them together, restarting each that ends, until its own
/// conditions fail. A routine that has ended starts again when ticked. Actions derive from it and
/// override Begin and Run.
/// </summary>
public class Routine
{
	public List<Condition> conditions = new List<Condition> ();

	protected AIController controller;
	protected Character character;

	RoutineType type;
	List<Routine> children = new List<Routine> ();
	List<Condition[]> slotConditions = new List<Condition[]> ();
	int current;
	bool running;

	public Routine (RoutineType type)
	{
		this.type = type;
	}

	protected Routine ()
	{
	}

	public void Add (Routine child, params Condition[] conditions)
	{
		children.Add (child);
		slotConditions.Add (conditions);
	}

	public void AddCondition (Condition condition)
	{
		conditions.Add (condition);
	}

	public AIResult Tick (AIController controller)
	{
		this.controller = controller;
		character = controller.character;
		if (!running) {
			running = true;
			foreach (Condition condition in conditions)
				condition.Reset ();
			Begin ();
		}
		AIResult result = Holds (conditions) ? Run () : AIResult.FAILURE;
		running = result == AIResult.INPROGRESS;
		return result;
	}

	protected virtual void Begin ()
	{
		current = -1;
		foreach (Routine child in children)
			child.running = false;
	}

	protected virtual AIResult Run ()
	{
		if (type == RoutineType.PARALELL) {
			for (int i = 0; i < children.Count; i++) {
				if (!children [i].running)
					StartSlot (i);
				if (Holds (slotConditions [i]))
					children [i].Tick (controller);
				else
					children [i].running = false;
			}
			return AIResult.INPROGRESS;
		}

		if (type == RoutineType.PRIORITY) {
			for (int i = 0; i < children.Count; i++) {
				if (Holds (slotConditions [i])) {
					if (i != current)
						StartSlot (current = i);
					return children [i].Tick (controller);
				}
			}
			return AIResult.FAILURE;
		}

		//One child at a time; the next one starts in the same tick
		if (current < 0)
			StartSlot (current = 0);
		while (true) {
			AIResult result = Holds (slotConditions [current]) ? children [current].Tick (controller) : AIResult.FAILURE;
			if (result == AIResult.INPROGRESS)
				return result;
			if (type == RoutineType.SEQUENCE && result == AIResult.FAILURE || type == RoutineType.SELECTOR && result == AIResult.SUCCESS)
				return result;
			if (++current == children.Count)
				return type == RoutineType.SELECTOR ? AIResult.FAILURE : AIResult.SUCCESS;
			StartSlot (current);
		}
	}

	void StartSlot (int i)
	{
		children [i].running = false;
		foreach (Condition condition in slotConditions [i])
			condition.Reset ();
	}

	bool Holds (IEnumerable<Condition> list)
	{
		foreach (Condition condition in list) {
			condition.controller = controller;
			if (!condition.Check ())
				return false;
		}
		return true;
	}
}
