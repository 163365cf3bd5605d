/*
 * Base class for episodes scripted as numbered steps. A subclass sets testStepsAmount, overrides
 * up to thirteen step methods, and advances through them with StartFirstTestStep and
 * StartNextTestStep. StartTestStep maps an index to its step method, and an index at or past
 * testStepsAmount finishes the episode instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Security.Policy;

public class TestEpisode : AbstractEpisode
{
	/// <summary>
	/// If this stays 0, the first StartTestStep call finishes the episode immediately.
	/// </summary>
	protected uint testStepsAmount;
	private uint currentTestStepIndex;
	
	protected void StartFirstTestStep()
	{
		StartTestStep(0);
	}
	
	protected void StartNextTestStep()
	{
		StartTestStep(currentTestStepIndex + 1);
	}
	
	protected void StartTestStep(uint testStepIndex)
	{	
		if (testStepIndex >= testStepsAmount)
		{
			FinishEpisode();
		}
		else
		{
			// The index is recorded before the step runs, so a step may start the next one itself.
			currentTestStepIndex = testStepIndex;
			// An index of 13 or more that is still below testStepsAmount matches no case and runs
			// nothing; the episode then waits for another start call.
			switch (testStepIndex)
			{
				case 0: FirstStep(); break;
				case 1: SecondStep(); break;
				case 2: ThirdStep(); break;
				case 3: FourthStep(); break;
				case 4: FifthStep(); break;
				case 5: SixthStep(); break;
				case 6: SeventhStep(); break;
				case 7: EighthStep(); break;
				case 8: NinthStep(); break;
				case 9: TenthStep(); break;
				case 10: EleventhStep(); break;
				case 11: TwelfthStep(); break;
				case 12: ThirteenthStep(); break;
			}
		}
	}
	
	protected virtual void FirstStep() {}
	protected virtual void SecondStep() {}
	protected virtual void ThirdStep() {}
	protected virtual void FourthStep() {}
	protected virtual void FifthStep() {}
	protected virtual void SixthStep() {}
	protected virtual void SeventhStep() {}
	protected virtual void EighthStep() {}
	protected virtual void NinthStep() {}
	protected virtual void TenthStep() {}
	protected virtual void EleventhStep() {}
	protected virtual void TwelfthStep() {}
	protected virtual void ThirteenthStep() {}
}
