/*
 * Contract for animating an object out toward a target position and scale, with completion
 * signalled by an event.
 */
using System;
using UnityEngine;

public interface IDisappearanceOfGameObjectFromScene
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

	bool IsDisappearing { get;	}	
	
	event EventHandler ObjectHasDisappeared;	
	
	void Disappear();
}
