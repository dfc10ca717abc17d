/*
 * Serializable enum with two motion modes, WalkCycle and Grounded, so Unity can store a choice.
 */
using System;
using UnityEngine;

[Serializable]
public enum MotionType { WalkCycle, Grounded }
