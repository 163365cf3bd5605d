using UnityEngine;
using Assets.scripts_shared;

/// <summary>
/// Класс, который добавляет затемняющий экран фон на сцену, ну или подсвечивает награду в случае добавления префаба.
/// </summary>
public class fade_screen_adder : MonoBehaviour 
{
	/// <summary>
	/// Префаб затененния/подсвечивания.
	/// </summary>
	[SerializeField]
	private GameObject prefab;
	
	/// <summary>
	/// Uses itself as the holder, so each enabled adder owns one fader until it is disabled.
	/// </summary>
	private void OnEnable () 
    {
		fade_screen.EnableS(this, prefab);	
	}
	
	private void OnDisable()
    {
		fade_screen.Disable(this);	
		
		// Preferences are saved every time this fader is removed.
		PcWinGamePreferences.Instanse.Save();
	}
}
