using UnityEngine;

/// <summary>
/// Instanciate a singleton from a prefab set in the generic type.
/// Will search in the whole Resource directory.
/// </summary>
public class UnityPrefabSingleton<T> : UnitySingleton<T> where T : MonoBehaviour, ISingleton
{
	static T _intance;
	static public T Instance
	{
		get
		{
			if (_intance == null) 
			{
				_intance = FindObjectOfType (typeof(T)) as T;
				if(_intance == null)
				{
					_intance = (T) Instantiate(Resources.LoadAll<T>(string.Empty)[0]);
					DontDestroyOnLoad(_intance.gameObject);
				}
			}
			return _intance; 
		}
	}
	
	void Awake ()
	{
		if(_intance == null)
		{
			_intance = this as T;
			DontDestroyOnLoad (gameObject);
			// Init runs only for the first instance. Later copies destroy themselves.
			Init();
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
