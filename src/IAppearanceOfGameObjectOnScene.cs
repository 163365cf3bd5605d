/*
 * Contract for animating an object in toward a target position and scale, with completion
 * signalled by an event.
 */
using System;
using UnityEngine;

public interface IAppearanceOfGameObjectOnScene
{
	Vector2 targetPosition
	{
		set;
		get;
	}

	Vector2 targetScale
	{
		set;
		get;
	}

	bool IsAppearing { get;	}
	
	event EventHandler ObjectHasAppeared;
	
	void Appear();
}
