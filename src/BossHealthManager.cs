using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's boss bar. Character.ActionUpdate feeds it every frame for a boss; the main
/// BossMonster then feeds it its shared Health.
/// </summary>
public class BossHealthManager : MonoBehaviour {

	public static BossHealthManager instance;
	public RectTransform BossHealthBar;
	public Text BossNameBox;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Sizes the bar to the health fraction, e.g. 0.25 fills a quarter, and shows the name. Does
	/// nothing in a scene without the boss bar.
	/// </summary>
	public static void SetBoss (float fraction, string name) {
		if (instance == null) {
			return;
		}
		instance.BossHealthBar.anchorMax = new Vector2(fraction, 1);
		instance.BossNameBox.text = name;
	}
}
