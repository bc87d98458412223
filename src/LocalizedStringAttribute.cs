/*
 * PropertyAttribute marker with no members; it carries no data of its own.
 */
using UnityEngine;

public class LocalizedStringAttribute : PropertyAttribute
{
}
