/*
 * Holds per-language character sizes that TextMeshLocalize indexes by the current language index.
 */
using UnityEngine;

public class TextMeshForcedLangSize : MonoBehaviour
{
    public float[] forcedLangSizes;
}
