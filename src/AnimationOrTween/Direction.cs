using UnityEngine;

namespace AnimationOrTween
{
    /// <summary>
    /// Direction, used in the Tween-controlling functions.
    /// </summary>

    public enum Direction
    {
        /// <summary>
        /// Signed values: Reverse and Forward are opposites, and Toggle sits at zero between them.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
