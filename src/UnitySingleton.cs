/*
 * Generic base that gives each MonoBehaviour type one instance, found or created on first use. The
 * Instance getter finds an existing component or builds a new game object, then calls Init once.
 * Awake keeps the first instance, destroys later duplicates and can make the instance survive
 * scene loads.
 */
using UnityEngine;

public class UnitySingleton<T> : MonoBehaviour, ISingleton where T : MonoBehaviour, ISingleton
{
    /// <summary>
    /// Static fields of a generic class exist per closed type, so each singleton type has its own
    /// flag and instance.
    /// </summary>
    static bool isShuttingDown = false;

    private static T _instance;
	private bool _isInit;
	public static T Instance
	{
		get
		{
			if(_instance == null) 
			{
                _instance = FindObjectOfType (typeof(T)) as T;
                if (_instance == null)
                {
                    // During shutdown no object is created, so the getter returns null.
                    if (!isShuttingDown)
                    {
                        string name = typeof(T).ToString();
                        GameObject go = new GameObject(name);
                        _instance = go.AddComponent<T>();
                    }
                    else
                        Debug.LogWarning("Trying to access " + typeof(T).ToString() + " while game is shutting down");
                }
				if(_instance != null && !_instance.IsInit())
					_instance.Init();
			}
			return _instance;
		}
	}

	public static bool IsAvailable()
	{
		return _instance == null ? false : true;
	}

	void Awake ()
	{
		if(_instance == null)
		{
			_instance = this as T;
			if(IsDontDestroyOnLoad())
			{
				// DontDestroyOnLoad applies only to root objects, hence the detach.
				_instance.transform.parent = null;
				DontDestroyOnLoad (gameObject);
			}
			Init();
		}
        else if (_instance != (this as T))
		{
			Destroy(gameObject);
		}
        else if (IsDontDestroyOnLoad())
        {
            _instance.transform.parent = null;
            DontDestroyOnLoad(gameObject);
        }
	}

	public virtual void Init() 
	{
		_isInit = true;
	}

	public bool IsInit()
	{
		return _isInit;
	}

	public virtual bool IsDontDestroyOnLoad()
	{
		return false;
	}

    private void OnApplicationQuit()
    {
        isShuttingDown = true;
    }
}
