using UnityEngine;

namespace AnimationOrTween
{
    /// <summary>
    /// When should we disable the object?
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// The signs match Direction: -1 disables after reverse, 1 after forward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
