/*
 * Singleton component with an empty constructor and no other behaviour.
 */
using UnityEngine;

public class StoreKitControl : MonoSingleton< StoreKitControl > {

	public StoreKitControl()
	{
	}
}
