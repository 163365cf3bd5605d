/*
 * Maps a subclass's RealValue in the minValue–maxValue range onto a 0–1 Value, and maps a 0–1
 * Value back.
 */
using UnityEngine;

public abstract class AbstractFloatValueBinder : MonoBehaviour
{
    [SerializeField]
	private float minValue = 0.0f;
    [SerializeField]
    private float maxValue = 1.0f;
    private const float Epsilon = 0.0001f;


    public float Value
    {
        get
        {
			// Readings within Epsilon of a bound snap to exactly 0 or 1.
			if (RealValue - Epsilon <= minValue)
 				return 0.0f;
            if (RealValue + Epsilon >= maxValue)
                return 1.0f;

            // For example, a range of 0–2 with RealValue 0.5 gives 0.25.
            float value = (RealValue - minValue) / (maxValue - minValue);
            return value;
        }
        set
        {
            RealValue = value * (maxValue - minValue) + minValue;
        }
    }

	protected abstract float RealValue
	{
		get;
		set;
	}

}
