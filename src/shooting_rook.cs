/*
 * Counts IncreaseShots calls; once expectedShots is reached, it deactivates this object and
 * activates switchTo.
 */
using UnityEngine;

public class shooting_rook : MonoBehaviour
{
	public GameObject switchTo;
	private int shots;   
	public int expectedShots = 3;
	
	private void IncreaseShots()
	{
		shots ++;
		if(shots >= expectedShots)
		{	
			gameObject.SetActive(false);
			switchTo.SetActive(true);
		}
	}
}
