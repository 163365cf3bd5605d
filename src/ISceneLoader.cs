/*
 * Contract for preparing a named scene load, requesting the switch and reporting load progress.
 */
using UnityEngine;

public interface ISceneLoader
{
	void SetupNextSceneLoad(string sceneName);
	 
	void RequestSceneChange();
	
	float LoadProgress 
	{
		get;
	}
}
