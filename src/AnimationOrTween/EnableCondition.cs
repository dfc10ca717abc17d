using UnityEngine;

namespace AnimationOrTween
{
    /// <summary>
    /// What should we do if the animation is disabled?
    /// </summary>

    public enum EnableCondition
    {
        /// <summary>
        /// Zero leaves a disabled animation alone; one enables it before playing.
        /// </summary>
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
