/*
 * Component whose only content is one TextureLoader reference field.
 */
using UnityEngine;
using System;

[Serializable]
public class Sign : MonoBehaviour
{
	public TextureLoader iconLoader;	
}
