/*
 * Tells single, double and long left clicks apart by timing. A release after holding for more than
 * 1 s counts as long. A release within 0.2 s of the previous pending release counts as double. Any
 * other release waits 0.2 s and is reported as single if no second release arrives.
 */
using System.Security.Cryptography;
using UnityEngine;

public class double_click_single_click_and_hold_click_by_cyvotia_hg : MonoBehaviour
{
    private float _buttonDownPhaseStart = -1;
    /// <summary>
    /// A value of -1 means no release is pending; Time.time minus -1 is at least 1, so it can never
    /// qualify as a double.
    /// </summary>
    private float _doubleClickPhaseStart = -1;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("Left mouse button has been pressed at: " + Time.time);
            _buttonDownPhaseStart = Time.time;
        }

        // A release pending since 3.0 is reported as single on the first frame past 3.2. This
        // check runs before the release check, so an expired release is reported before a new one
        // is considered.
        if (_doubleClickPhaseStart > -1 && Time.time - _doubleClickPhaseStart > 0.2f)
        {
            Debug.Log("Single click has been registered at: " + Time.time);
            _doubleClickPhaseStart = -1;
        }

        if (Input.GetMouseButtonUp(0))
        {            
            if (Time.time - _buttonDownPhaseStart > 1f)
            {
                Debug.Log("long click");
                _doubleClickPhaseStart = -1;
            }
            else if (Time.time - _doubleClickPhaseStart < 0.2f)
            {
               Debug.Log("double click");
                _doubleClickPhaseStart = -1;
            }
            else
            {
                _doubleClickPhaseStart = Time.time;
            }
        }
    }
}
