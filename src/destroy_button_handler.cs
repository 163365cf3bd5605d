using UnityEngine;

/// <summary>
/// Кнопка, уничтожающая выбранный игровой объект.
/// </summary>
public class destroy_button_handler : AbstractButtonHandler
{
	/// <summary>
	/// Объект для уничтожения.
	/// </summary>
	[SerializeField]
	GameObject target;
	
	protected override void HandleButtonPressed(object sender, System.EventArgs e)
	{
		// Unity's Destroy removes the target at the end of the frame.
		Destroy(target);
	}
}
