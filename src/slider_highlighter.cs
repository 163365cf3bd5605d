/*
 * Highlights this mark while the slider value exceeds highlightThreshold.
 */
using UnityEngine;

/// <summary>
/// Изменитель яркости
/// </summary>
public class slider_highlighter : MonoBehaviour 
{
	public slider slider;
	public float highlightThreshold;
	/// <summary>
	/// NaN never equals any value, so the first Update always applies a state.
	/// </summary>
	private float value = float.NaN;
	
	void Update()
	{
		if(value != slider.CurrentValue)
		{
			value = slider.CurrentValue;
			IGameObjectHighlight highlight = gameObject.GetInterface<IGameObjectHighlight>();
			
			if (value > highlightThreshold)
				highlight.Highlight();
			else
				highlight.RemoveHighlight();
		}
	}
}
