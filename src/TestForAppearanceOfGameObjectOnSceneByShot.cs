/*
 * Scene test for the shot-style appearance. Start places an instance of the prefab at
 * initialGameObjectPosition and attaches an appearance component and a movement component, both
 * configured from the serialized fields. It then calls Appear. If no prefab is assigned, the test
 * prints a message and stops.
 */
using UnityEngine;

public class TestForAppearanceOfGameObjectOnSceneByShot : MonoBehaviour
{
	[SerializeField]
	private Vector2 initialGameObjectPosition = new Vector2(-2.0f, 2.0f);
	
	[SerializeField]
	private Vector2 targetPosition = new Vector2(9.6f, -7.68f);
	
	[SerializeField]
	private Vector2 targetScale = new Vector2(1.0f, 1.0f);
	
	[SerializeField]
	private float moveDuration = 1.0f;
	
	[SerializeField]
	private GameObject gameObjectPrefab;	
	
	private appearance_of_game_object_on_scene_by_shot appearanceScript;
	
	private void Start()
	{
		InitTest();
		
		if (appearanceScript != null)
		{
			appearanceScript.Appear();
		}
	}
	
	private void InitTest()
	{
		// Returning here leaves appearanceScript null, which makes Start skip Appear.
		if (gameObjectPrefab == null)
		{				
			print("Отсутствует ссылка на prefab тестируемого игрового объекта!");
			return;
		}
		
		GameObject testGameObject = Instantiate(gameObjectPrefab) as GameObject;
		
		// Assigning a Vector2 to position sets the object's z to 0.
		testGameObject.transform.position = new Vector2(initialGameObjectPosition.x, initialGameObjectPosition.y);
		
		appearanceScript = testGameObject.AddComponent<appearance_of_game_object_on_scene_by_shot>();
		
		appearanceScript.targetPosition = targetPosition;
		
		appearanceScript.targetScale = targetScale;			

		// The movement component is added to the same object and handed to the appearance
		// component, so the move duration is set on that movement component.
		appearanceScript.movementScript = testGameObject.AddComponent<object_movement_script>();
		
		appearanceScript.movementScript.moveDuration = moveDuration;
	}
	
	private bool ValidateInputParametersToThisScript()
	{		
		if (gameObjectPrefab == null)
		{				
			print("Отсутствует ссылка на prefab тестируемого игрового объекта!");
			return false;
		}
		
		return true;
	}
}
