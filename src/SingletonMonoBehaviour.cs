using UnityEngine;

/// <summary>
/// Instance is the one registered in Awake; before that, one found among live objects, else a new
/// object carrying T.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<T>();
			if (instance == null)
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return instance;
		}
	}

	protected virtual void Awake()
	{
		instance = this as T;
	}
}
