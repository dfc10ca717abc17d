/*
 * Names seven placements: none, the four corners, and top or bottom middle.
 */
using UnityEngine;

public enum Alignment { None, LeftTop, RightTop, LeftBot, RightBot, MiddleTop, MiddleBot }
