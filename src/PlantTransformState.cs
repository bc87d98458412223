/*
 * A serializable pair holding a scale factor and a Vector3 offset.
 */
using System;
using UnityEngine;

[System.Serializable()]
public class PlantTransformState
{
    public float scale;
    public Vector3 offSet;
}
