using UnityEngine;

namespace AnimationOrTween
{
    /// <summary>
    /// Triggers used by the UIButtonPlayAnimation and UIButtonTween scripts.
    /// </summary>

    public enum Trigger
    {
        /// <summary>
        /// The True/False variants split a state event by its new value; the unsuffixed names cover
        /// both.
        /// </summary>
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }
}
