/*
 * Scene test for the shot-style disappearance. Once testGameObject is confirmed to be assigned,
 * Start activates it and attaches a disappearance component and a movement component set from the
 * serialized fields. It then calls Disappear.
 */
using UnityEngine;

public class TestForDisappearanceOfGameObjectFromSceneByShot : MonoBehaviour
{
	[SerializeField]
	private GameObject testGameObject;
	
	[SerializeField]
	private Vector2 targetPosition = new Vector2(0, 0);
	
	/// <summary>
	/// With the defaults, the object heads to the origin and shrinks to zero scale.
	/// </summary>
	[SerializeField]
	private Vector2 targetScale = new Vector2(0, 0);
	
	[SerializeField]
	private float moveDuration = 1.0f;
	
	private disappearance_of_game_object_from_scene_by_shot disappearanceScript;
	
	private void Start()
	{		
		// A missing reference prints a message and skips setup, so no components are added.
		if (!ValidateInputParametersToThisScript()) { return; }
		
		InitTest();
		
		if (disappearanceScript != null)
		{
			disappearanceScript.Disappear();
		}
	}
	
	private void InitTest()
	{		
		// SetActive(true) shows the object even if it was stored inactive in the scene.
		testGameObject.SetActive(true);
		
		disappearanceScript = testGameObject.AddComponent<disappearance_of_game_object_from_scene_by_shot>();
		
		disappearanceScript.targetPosition = targetPosition;
		
		disappearanceScript.targetScale = targetScale;			

		disappearanceScript.movementScript = testGameObject.AddComponent<object_movement_script>();
		
		disappearanceScript.movementScript.moveDuration = moveDuration;
	}
	
	private bool ValidateInputParametersToThisScript()
	{		
		if (testGameObject == null)
		{				
			print("Отсутствует ссылка на тестируемый игровой объект!");
			return false;
		}
		
		return true;
	}
}
