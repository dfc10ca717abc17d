/*
 * Ten screen regions: nine cells of a top, middle and bottom grid, plus the full screen.
 */
using UnityEngine;

public enum TouchPosition {Top, Middle, Bottom, TopLeft, TopRight, MiddleLeft, MiddleRight, BottomLeft, BottomRight, FullScreen}
