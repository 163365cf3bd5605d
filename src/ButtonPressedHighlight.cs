using UnityEngine;

/// <summary>
/// Скрипт производит подсветку кнопки во время её нажатия
/// </summary>

[RequireComponent(typeof(Collider2D))]
public class ButtonPressedHighlight: MonoBehaviour
{
	private IGameObjectHighlight highlight;

	/// <summary>
	/// Инициализация первоначальных параметров
	/// </summary>

	void Start()
	{
		highlight = gameObject.GetInterface<IGameObjectHighlight>();
	}

	void Update()
	{
		Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// The collider's own z is used so the containment test only compares x and y.
		touchPos.z = collider2D.bounds.center.z;

		if (Input.GetMouseButton(0) && collider2D.bounds.Contains(touchPos))
		{	
			highlight.Highlight();
		}
		else
		{	
			highlight.RemoveHighlight();
		};
	}
}
