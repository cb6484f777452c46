/*
 * Maps directional input onto a ShopScreen's count: up and down step by one, left and right by
 * ten, and select clicks the buy button and then leaves the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountControl : PanelController {
    public ShopScreen Owner;
    public Button BuyButton;

    public override void Update() {
        base.Update();
        // While the panel is active, the buy button is reselected each frame so that it keeps
        // focus.
        if (Active)
            BuyButton.Select();
    }

    public override void OnUp() {
        Owner.ChangeCount(1);
    }

    public override void OnDown() {
        Owner.ChangeCount(-1);
    }
    public override void OnLeft() {
        Owner.ChangeCount(-10);
    }
    public override void OnRight() {
        Owner.ChangeCount(10);
    }
    public override void OnSelect() {
        BuyButton.onClick.Invoke();
        OnBack();
    }
}
