/*
 * Drives one additional monster's health and stun bars, chosen by Index, by setting each bar's
 * right anchor to a 0 to 1 fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubBossHealthUI : MonoBehaviour {

	public RectTransform BossHealthBarContainer;
	public RectTransform BossHealthBar;
	public RectTransform BossStunBarContainer;
	public RectTransform BossStunBar;
	public Text BossNameBox;
	public int Index;
	
	void FixedUpdate () {
		MapMover mover;

		mover = LevelManager.instance.AdditionalMonsters[Index];

		if(mover.StartTimer > 0)
		{
			// During the monster's start countdown, both bars fill from empty to full. With
			// StartTime 2 and 0.5 left, they show 0.75.
			BossHealthBar.anchorMax = new Vector2(1f - (mover.StartTimer / mover.StartTime),1);
			BossStunBar.anchorMax = new Vector2(1f - (mover.StartTimer / mover.StartTime),1);
		}
		else
		{
			// The float cast makes this a fractional division.
			BossHealthBar.anchorMax = new Vector2(mover.CurrentHealth / (float)mover.Health,1);
			BossStunBar.anchorMax = new Vector2(mover.CurrentStun / mover.StunHealth,1);
		}
	}
}
