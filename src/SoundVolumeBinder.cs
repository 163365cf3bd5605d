/*
 * Exposes visual_manager's static current volume getter and setter as this binder's RealValue.
 */
using UnityEngine;

public class SoundVolumeBinder : AbstractFloatValueBinder
{
	protected override float RealValue
	{
		get
		{
			return visual_manager.GetCurrentVolume();
		}
		set
		{
			visual_manager.SetCurrentVolume(value);
		}
	}
}
