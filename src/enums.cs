/*
 * Declares three serializable enums: touch-control states, a forward, reverse or stop direction,
 * and a constraint axis.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum ControlState
{
    WaitingForFirstTouch,
    WaitingForSecondTouch,
    MovingCharacter,
    WaitingForMovement,
    ZoomingCamera,
    RotatingCamera,
    WaitingForNoFingers,
}

[System.Serializable]
public enum direction
{
    forward,
    reverse,
    stop
}

[System.Serializable]
public enum ConstraintAxis
{
    X,
    Y,
    Z
}
