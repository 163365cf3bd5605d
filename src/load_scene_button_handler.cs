using UnityEngine;

/// <summary>
/// Кнопка, загружающая новую сцену по нажатию.
/// </summary>
public class load_scene_button_handler : AbstractButtonHandler
{
	/// <summary>
	/// Сцена, которую нужно загрузить.
	/// </summary>
	[SerializeField]
	scenes_enum scene;

	protected override void HandleButtonPressed(object sender, System.EventArgs e)
	{
		// The target scene is set up first and the change is requested afterwards; this order must
		// stay.
		scene_event_dispatcher.SetupNextSceneLoad(scene, -1f, false);
		scene_event_dispatcher.RequestSceneChange();
	}
}
