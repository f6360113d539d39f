/*
 * ScriptableObject asset whose only data is one serialized AnimationCurve.
 */
using UnityEngine;

public class AnimationCurveRef : ScriptableObject
{
    public AnimationCurve curve;
}
