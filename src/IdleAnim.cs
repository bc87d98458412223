/*
 * Serializable pairing of an idle animation name with a time value.
 */
using System;
using UnityEngine;

[Serializable]
public class IdleAnim
{
    public string idleName;
    public float time;
}
