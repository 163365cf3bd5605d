/*
 * Raises ButtonPressed and enables onReleasedScript on click, depending on
 * handleOnlyReleaseOfButton: either on mouse release over this object's own collider, or when
 * InputUtils reports a press.
 */
using UnityEngine;


/**
 * Generic button. Must have a collider!
 * */
public class button : MonoBehaviour
{
	public MonoBehaviour onReleasedScript; 
	
	public bool handleOnlyReleaseOfButton;

	public event System.EventHandler ButtonPressed = delegate{};

	void Update ()
	{
		// Runs every frame, so a button without a Collider2D throws on each Update.
		ValidateButtonSettings();

		if (handleOnlyReleaseOfButton) 
		{
			if (Input.GetMouseButtonUp(0))
			{
				Collider2D col = InputUtils.OverlapMousePosition();
						
				if (col != null && col.gameObject == gameObject)
				{
					// The sender is the button's GameObject and the event args are null.
					ButtonPressed(gameObject, null);
					if (onReleasedScript != null)
						onReleasedScript.enabled = true;
				}
			}
		}
		else
			if (InputUtils.HasButtonBeenPressed(this))
		{
			ButtonPressed(gameObject, null);
			if (onReleasedScript != null)
				onReleasedScript.enabled = true;
		}
	}

	private void ValidateButtonSettings()
	{
		if (GetComponent<Collider2D>() == null)
		{
			throw new System.Exception("У игрового объекта кнопки отсутствует компонент Collider2D!");
		}
	}
}
