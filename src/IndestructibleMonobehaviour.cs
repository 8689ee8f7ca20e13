/*
 * Persistent helper singleton, created lazily from the Helper/IndestructibleMonobehaviour prefab,
 * that runs coroutines which must outlive the objects starting them, as GameManager.RestartGame
 * does. Later duplicates destroy themselves in Awake.
 */
using UnityEngine;

public class IndestructibleMonobehaviour : MonoBehaviour 
{
	private static IndestructibleMonobehaviour _instance;

	public static IndestructibleMonobehaviour Instance {
		get 
		{
			if (_instance == null) {
				GameObject go = Instantiate(Resources.Load("Helper/IndestructibleMonobehaviour")) as GameObject;
				go.name = "IndestructibleMonobehaviour";
                _instance = go.GetComponent<IndestructibleMonobehaviour>();
            }
			return _instance;
		}
		private set
		{
			_instance = value;
		}
	}

	private void Awake()
	{
		DontDestroyOnLoad (this);
		if (_instance == null) 
		{
			_instance = this;
		}
		else if (_instance != this) 
		{
			Destroy (gameObject);
		}
	}
}
