/*
 * Options for bezier control-point constraints and spline walker traversal.
 */
using UnityEngine;

public enum BezierControlPointMode {
    Free,
    Aligned,
    Mirrored
}

public enum SplineWalkerMode {
    Once,
    Loop,
    PingPong
}
