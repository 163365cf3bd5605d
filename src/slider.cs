using UnityEngine;

/// <summary>
/// Слайдер (светофорский в частности), привязанный к значению 0-1 со скрипта.
/// </summary>
public class slider : MonoBehaviour 
{
	/// <summary>
	/// Ссылка на объект, который отслеживает значение для слайдера.
	/// </summary>
	[SerializeField]
	AbstractFloatValueBinder binder;
	
	/// <summary>
	/// Длина слайдера.
	/// </summary>
	[SerializeField]
	float width;
	
	/// <summary>
	/// Ручка слайдера.
	/// </summary>
	[SerializeField]
	Collider2D regulator;
	
	/// <summary>
	/// находится ли ручка слайдера в режиме перетаскивания.
	/// </summary>
	bool drag;

	/// <summary>
	/// Инициализация вида и настроек.
	/// </summary>
	private void Start() 
	{
		// Maps the 0..1 value across the width, e.g. width 4 and value 0.25 puts the handle 1 left
		// of centre.
		regulator.transform.SetX(transform.position.x
			+ -width / 2f + binder.Value * width);
	}

	/// <summary>
	/// ЕСЛИ:
	/// Ручка нажата - начать перетаскивать.
	/// Кнопка отжата - закончить перетаскивать.
	/// АКТИВНОСТЬ = ПЕРЕТАСКИВАЮ:
	/// Получить значение с координаты игрока.
	/// Если значение за рамками - выставить границу.
	/// Если значание не такое - изменить значение в биндере.
	/// </summary>
	private void Update() 
	{
		// Dragging starts only on the handle but follows the mouse anywhere until the button is
		// released.
		if (InputUtils.isMouseDownOn(regulator))
			drag = true;
		
		if (Input.GetMouseButtonUp(0))
			drag = false;

		if (drag)
		{
			var mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			// Получение нового значения координаты ручки, за границу слайдера не выходящего.
			float newBoundXValue;
			
			// Clamped to the ends of the slider so the value stays within 0..1.
			if (mousePos.x > transform.position.x + width / 2)
			{
				newBoundXValue = transform.position.x + width / 2.0f;
			}
			
			else if (mousePos.x < transform.position.x - width / 2) 				
			{
				newBoundXValue = transform.position.x - width / 2.0f;
			}
			
			else
			{
				newBoundXValue = mousePos.x;
			}
			
			// E.g. with width 4 centred at 0, a handle at x 1 gives (1 + 2) / 4 = 0.75.
			float w = (newBoundXValue - (transform.position.x - width / 2)) / width;
			
			// Written only when the value differs, so a still mouse does not keep resetting it.
			if (w != binder.Value)
			{
				regulator.transform.SetX(newBoundXValue); 
				binder.Value = w;
			}
		}
	}

	/// <summary>
	/// Свойство, которое возвращает ширину слайдера.
	/// </summary>
	public float Width
	{
		get
		{
			return width; 
		}
	}
	
	public float CurrentValue
	{
		get
		{
			return binder.Value;
		}
	}
}
