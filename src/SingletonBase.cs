using UnityEngine;

/// <summary>
/// Component singleton: Instance finds the live component or creates one on its own object.
/// Subclasses get OnSingletonAwake when they become the instance and OnSingletonDestroy when it goes.
/// </summary>
public class SingletonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance_ = null;

	public static T Instance
	{
		get
		{
			if (instance_ == null) {
				instance_ = (T)FindObjectOfType(typeof(T));
				if (instance_ == null) {
					GameObject l_object = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(l_object);
					instance_ = l_object.AddComponent<T>();
				}
			}
			return instance_;
		}
	}

	protected virtual void Awake()
	{
		if (instance_ != null && instance_ != this) {
			Destroy(gameObject);
			return;
		}
		instance_ = this as T;
		OnSingletonAwake();
	}

	protected virtual void OnDestroy()
	{
		if (instance_ == this) {
			OnSingletonDestroy();
			instance_ = null;
		}
	}

	protected virtual void OnSingletonAwake()
	{
	}

	protected virtual void OnSingletonDestroy()
	{
	}
}
