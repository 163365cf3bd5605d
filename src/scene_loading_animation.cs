/*
 * Builds a hidden grid of squares under this object, cycling through the prefabs. It then reveals
 * one random unshown square every appearanceDelay seconds. After the last square it waits one more
 * second and sets IsAnimationCompleted.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ScriptsPause;

public class scene_loading_animation : MonoBehaviour, INotPausable
{ 
	[SerializeField]
	private GameObject[] prefabs;

	private List<GameObject> squares = new List<GameObject>();
	private List<GameObject> shownSquares = new List<GameObject>();
	
	[SerializeField]
	private int horizontalSquares = 10;

	[SerializeField]
	private int verticalSquares = 10;
	
	[SerializeField]
	private float appearanceDelay = 0.2f;

	[SerializeField]
	private float squareSize = 1.16f;

    public bool IsAnimationCompleted
    {
        get;
        private set;
    }

	
	IEnumerator Start ()
	{
		for(int i = 0; i < horizontalSquares; i ++)
		{
			for(int j = 0; j < verticalSquares; j ++)
			{
				// (i + j) % count cycles prefabs along diagonals, so two prefabs give a
				// checkerboard.
				GameObject squarePrefab = prefabs[(i + j) % prefabs.Length];
				GameObject square = Instantiate(squarePrefab) as GameObject;

				square.SetActive(false);
				
				square.transform.parent = transform;
				// Centers the grid on the parent; with 10 squares of size 1.16, the first center
				// is 0.58 - 5 * 1.16 = -5.22.
				square.transform.localPosition = new Vector3(i * squareSize + squareSize/2 - horizontalSquares/2 * squareSize, j * squareSize + squareSize/2 - verticalSquares/2 * squareSize);
				square.transform.localScale = squarePrefab.transform.localScale;

				squares.Add(square);
			}
		}

		while(true)
		{
			GameObject squareToShow = squares.Except(shownSquares).ToList().GetRandomItem();  
			
			// A falsy pick means no square is left, which ends the loop after a one-second wait.
			if(squareToShow)
			{
				squareToShow.SetActive(true);
				shownSquares.Add(squareToShow);
			}

			else
			{
				yield return new WaitForSeconds(1f);
				break;
			}

			yield return new WaitForSeconds(appearanceDelay);
		}

        IsAnimationCompleted = true;
	}
} 
