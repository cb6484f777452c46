/*
 * Interface for selectables that add a disabled-highlight sprite, colour and trigger,
 * per-direction auto-navigation toggles and a cancel event. It extends ICancelHandler, so
 * implementers also receive the event system's cancel callback.
 */
#pragma warning disable 1591 // disable warning CS1591: Missing XML comment for publicly visible type or member

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Rewired.UI.ControlMapper {

    public interface ICustomSelectable : ICancelHandler {
        Sprite disabledHighlightedSprite { get; set; }
        Color disabledHighlightedColor { get; set; }
        string disabledHighlightedTrigger { get; set; }

        bool autoNavUp { get; set; }
        bool autoNavDown { get; set; }
        bool autoNavLeft { get; set; }
        bool autoNavRight { get; set; }

        // Events
        event UnityAction CancelEvent;
    }
}
