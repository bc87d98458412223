/*
 * Generic base exposing a static instance of T; the getter only returns the static field and does
 * not create or load anything.
 */
using UnityEngine;

public class SingletonScriptableObject<T> : ScriptableObject where T : ScriptableObject {

	private static T s_Instance;
	
	private static bool inited = false;

	public static T instance {
		get {
			return GetInstance();
		}
	}

	private static T GetInstance()
	{ 
		return s_Instance;
	}

	public void SaveInstanceData()
	{

	}

	private static string GeneratePath() {
		// For a type named X, the path is "Assets/Singleton X.asset".
		return "Assets/Singleton " + typeof(T).ToString() + ".asset";
	}
}
