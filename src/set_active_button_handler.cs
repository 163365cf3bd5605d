using UnityEngine;

/// <summary>
/// Кнопка, устанавливающая активностью выбранный игровой объект.
/// </summary>
public class set_active_button_handler : AbstractButtonHandler
{
	/// <summary>
	/// Игровой объект, с которым нужно произвести манипуляции.
	/// </summary>
	[SerializeField]
	GameObject target;

	/// <summary>
	/// Устанавливаемый флаг активности.
	/// </summary>
	[SerializeField]
	bool active;
	
	protected override void HandleButtonPressed(object sender, System.EventArgs e)
	{
		// Sets the same flag on every press, so repeated presses do not toggle the target.
		target.SetActive(active);
	}
}
