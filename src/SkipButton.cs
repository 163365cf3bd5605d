using UnityEngine;
using System.Collections.Generic;

/**
 * Скрипт, определяющий поведение кнопки скипа.
 * Данной кнопкой пользователь может остановить проигрывание выбранного звука на этапе его кратковременного присутствия в игре,
 *  а таже получить завершение эпизода (если такое предусмотрено).
 */ 
public class SkipButton: MonoBehaviour
{
	[Tooltip("Менеджер звуков для скипа")]
	[SerializeField] visual_manager visualManager;
	[SerializeField, Tooltip("Список информации о звуках, для которых скип возможен")]
	List<SkipInformation> skipResourcesInfo; 
	[Tooltip("Коллайдер, нажатие на которое будет скипать")]
	[SerializeField] Collider2D colliderSkipper;
	[SerializeField, Tooltip("Рендерер кнопки скипа, нужен для отключения когда звук не играется")]
	SpriteRenderer skipButtonRenderer;
	private bool donSwitchOff;
	private SkipInformation skip;

	/// <summary>
	/// Each frame the first listed sound that is playing decides whether the button shows and what
	/// a click on it finishes.
	/// </summary>
	private void Update()
	{
		//Определение, есть ли сейчас воспроизводящиеся скипабельные звуки. Если да, то сохраняет информацию о звуке-скипе в переменную skip.
		skip = null;

		// Only the first match in list order is used, so earlier entries take priority when
		// several sounds play at once.
		foreach (SkipInformation skipInfo in skipResourcesInfo)
		{
			if (visualManager.isPlaying(skipInfo.resource))
			{
				skip = skipInfo;
                // This is only updated while a listed sound plays, so the flag from the last match
                // keeps the button visible after the sound ends.
                donSwitchOff = skip.dontSwitchOffButton;
				break;
			}
		} 

	
		skipButtonRenderer.enabled = donSwitchOff || skip != null; 

		if (Input.GetMouseButtonDown(0) && skip != null)
		{
			// Every collider under the click is checked, so other colliders overlapping the button
			// do not block the skip.
			Collider2D[] cols = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));

			foreach (Collider2D c in cols)
			{
				if (c == colliderSkipper)
				{
					// Playback stops before the episodes are finished; with no episodes only the
					// sound stops.
					visualManager.stop(); 

					if (skip.episodes!=null) {
						foreach(AbstractEpisode e in skip.episodes) {
							e.FinishEpisode();
						}
					}
					skip = null; 
				}
			}
		}
	}

	/// <summary>
	/// Runs after Update, so it places the button using this frame's camera position.
	/// </summary>
	private void LateUpdate()
	{
		//Стандартное следование кнопки скипа за камерой, чтобы она всегда находилась в левом нижнем углу экрана.
		Bounds bounds = camera_utils.getCameraBounds();
		Vector3 pos = Camera.main.transform.position;
		// Half a unit past the near plane puts the button 0.05 in front of the fade planes, which
		// use 0.55.
		Vector3 followerPosition = new Vector3(
			pos.x - bounds.extents.x + skipButtonRenderer.bounds.extents.x,
			pos.y - bounds.extents.y + skipButtonRenderer.bounds.extents.y,
			pos.z + Camera.main.nearClipPlane + 0.5f 
		); 

		Vector3 screenPos = Camera.main.WorldToScreenPoint(followerPosition);
		// camera_follower takes fractions of the screen, e.g. x 96 on a 1920-wide screen gives
		// 0.05.
		GetComponent<camera_follower>().ScreenPosition = new Vector2(
			screenPos.x / Screen.width, 
			screenPos.y / Screen.height
		); 
	} 


	/// <summary>
	/// Serializable so the list can be filled in the inspector.
	/// </summary>
	[System.Serializable]
	public class SkipInformation
	{
		[Tooltip("ID ресурса (звука)")]
		public string resource;

        [Tooltip("Если галка включена, то кнопка не отключается после звука")]
        public bool dontSwitchOffButton;
		[Tooltip("Эпизоды, которые надо принудительно завершить")]
        public AbstractEpisode[] episodes;

	}

} 
