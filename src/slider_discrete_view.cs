/*
 * Lays marks across the slider's width, each spaced by its rendered width plus padding. Each mark
 * gets an evenly spread threshold, so marks light up left to right.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Дискретное отображение слайдера метками
/// </summary>
[RequireComponent(typeof(slider))]
public class slider_discrete_view : MonoBehaviour
{
	/// <summary>
	/// Префаб метки
	/// </summary>
	[SerializeField]
	GameObject markPrefab;
	
	/// <summary>
	/// Отступ между метками
	/// </summary>
	[SerializeField]
	float padding;
	
	/// <summary>
	/// Слайдер
	/// </summary>
	slider slider;
	
	void Start()
	{
		slider = GetComponent<slider>();
		float left = slider.transform.position.x - slider.Width / 2;
		float right = slider.transform.position.x + slider.Width / 2;

		float x = left;
		List<slider_highlighter> l = new List<slider_highlighter>();
		while (x < right)
		{
			GameObject go = Instantiate(markPrefab) as GameObject;
			go.SetParentSavingLocalTransform(gameObject);

			go.SetX(x);
			slider_highlighter rh = go.AddComponent<slider_highlighter>();
			rh.slider = slider;
			l.Add(rh);

			x += go.GetRendererBounds().size.x + padding;
		}

		for (int i = 0; i < l.Count; i++)
		{
			// Thresholds are i/(n-1) - 0.01, so five marks get -0.01, 0.24, 0.49, 0.74 and 0.99,
			// and the first mark is lit even at 0.
			l[i].highlightThreshold = (float)i / (l.Count - 1) - 0.01f;
		}
	}
}
