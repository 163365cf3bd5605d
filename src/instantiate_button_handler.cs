using UnityEngine;
using System;

/// <summary>
/// Кнопка, генерирующая указанный префаб.
/// </summary>
public class instantiate_button_handler : AbstractButtonHandler
{
	/// <summary>
	/// Префаб, который нужно генерировать.
	/// </summary>
	[SerializeField]
	private GameObject prefab;
	
	protected override void HandleButtonPressed(object sender, System.EventArgs e)
	{
		// Every press creates another clone, so repeated presses make repeated copies.
		GameObjectService.createActiveCloneOfObject(prefab);
	}
}
