using UnityEngine;

/// <summary>
/// The player's radar; Pause switches it off and on with enabled.
/// </summary>
public class RadarSystem : MonoBehaviour {
}
