/*
 * Holds a TextMesh for a level number and has no behaviour of its own.
 */
using UnityEngine;

public class BunnyLevelFXSetText : MonoBehaviour
{
	public TextMesh	labelLevelNum;
}
