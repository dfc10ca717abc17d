/*
 * Five placements: the four sides (Left, Right, Top, Down) and the center.
 */
using UnityEngine;

public enum Place { Left, Right, Top, Down, Center}
