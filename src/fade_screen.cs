using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Класс, занимающийся показыванием затемняющего экран фона во время сцен.
/// Существует между сценами.
/// </summary>
public class fade_screen : MonoBehaviour
{
	/// <summary>
	/// Префаб "обычного" фона.
	/// </summary>
	[SerializeField]
	GameObject menuFaderPrefab;

	/// <summary>
	/// Префаб fade - а к награде.
	/// </summary>
	[SerializeField]
	GameObject rewardFaderPrefab;

	/// <summary>
	/// Singletone
	/// </summary>
	static fade_screen Instance;

	/// <summary>
	/// Сортированный список всех фейдеров по объектам его создавших
	/// </summary>
	List<KeyValuePair<object, GameObject>> fadersByHolders = new List<KeyValuePair<object, GameObject>>();
	
	/// <summary>
	/// Показывает фейдер для предоставленного объекта
	/// </summary>
	public static void EnableNormal(object holder)
	{
		// Static calls do nothing when no instance exists yet.
		if (Instance)
			Instance.Enable(holder, Instance.rewardFaderPrefab);
	}

	/// <summary>
	/// Показывает фейдер для предоставленного объекта
	/// </summary>
	public static void EnableForMenu(object holder)
	{
		if (Instance)
			Instance.Enable(holder, Instance.menuFaderPrefab);
	}

	/// <summary>
	/// Показывает фейдер определённый префабом для предоставленного объекта
	/// </summary>
	public static void EnableS(object holder, GameObject prefab)
	{
		if (Instance)
			Instance.Enable(holder, prefab);
	}
	
	/// <summary>
	/// Убирает фейдер для предоставленного объекта
	/// </summary>
	public static void Disable(object holder)
	{
		if (Instance)
			Instance._Disable(holder);
	}

	/// <summary>
	/// Приватная реализация открытия фейдера
	/// </summary>
	void Enable(object holder, GameObject prefab)
	{
		// Only the top fader is visible, so it is hidden before another one is pushed; a destroyed
		// top entry is dropped instead.
		if (fadersByHolders.Count > 0)
		{
			GameObject fader = fadersByHolders[fadersByHolders.Count - 1].Value;
			if (fader == null)
				fadersByHolders.RemoveAt(fadersByHolders.Count - 1);
			else
				fader.SetActive(false);
		}

		// KeyValuePair is a struct, so a holder that is not found comes back as the default pair
		// with a null key.
		KeyValuePair<object, GameObject> existedFader = fadersByHolders.Find(e => e.Key == holder);
		if (existedFader.Equals(default(KeyValuePair<object, GameObject>)))
		{
			KeyValuePair<object, GameObject> holderAndFade = new KeyValuePair<object, GameObject>(holder, CreateFadePlane(prefab));		
			fadersByHolders.Add(holderAndFade);
		}
		else
		{		
			Debug.LogWarning(holder + " already created fader");
			// A repeated holder is moved to the top and shown again instead of getting a second
			// fader.
			fadersByHolders.Remove(existedFader);
			fadersByHolders.Add(existedFader);
			existedFader.Value.SetActive(true);
		}
	}

    void _Disable(object holder)
    {		
		KeyValuePair<object, GameObject> existedFader = fadersByHolders.Find(e => e.Key == holder);
		
		if (existedFader.Equals(default(KeyValuePair<object, GameObject>)))
			return;

		// Removing any holder, not just the top one, reshows whichever fader is on top afterwards.
		Destroy(existedFader.Value);
		fadersByHolders.Remove(existedFader);

		if (fadersByHolders.Count > 0)
			fadersByHolders[fadersByHolders.Count - 1].Value.SetActive(true);
	}

	/// <summary>
	/// Инициализация единственного экземпляра, сохраняемого между сценами.
	/// </summary>
    void Awake()
    {		
		// A second copy destroys itself at once, so only the first instance persists across scene
		// loads.
		if (Instance)
		{ 
			DestroyImmediate(gameObject);
			return;
		}				
		
		DontDestroyOnLoad(gameObject);
		Instance = this;
    }		

	/// <summary>
	/// Метод генерации нужнго префаба.
	/// </summary>
	GameObject CreateFadePlane(GameObject planePrefab)
	{
		if (planePrefab == null)
			throw new UnityException("Отсутствует ссылка на prefab плоскости, затемняющей экран!");
		
		GameObject fadePlane = Instantiate(planePrefab) as GameObject;
		
		// 0.55 past the near plane keeps the plane 0.05 behind the skip button, which uses 0.5.
		fadePlane.transform.position = new Vector3(
			Camera.main.transform.position.x,
			Camera.main.transform.position.y,
			Camera.main.transform.position.z + Camera.main.nearClipPlane + 0.55f
		);
		
		return fadePlane;
	}
}
