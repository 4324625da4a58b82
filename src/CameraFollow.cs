/*
 * Camera-specific subtype of TargetFollow that adds no behavior of its own.
 */
using UnityEngine;

public class CameraFollow : TargetFollow
{
}
