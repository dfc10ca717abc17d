/*
 * Four phases of a leg cycle, in the order Stance, Lift, Flight, Land.
 */
using UnityEngine;

public enum LegCyclePhase { Stance, Lift, Flight, Land }
