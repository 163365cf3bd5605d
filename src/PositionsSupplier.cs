using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Supplies board positions in chess notation.
/// </summary>
public abstract class PositionsSupplier : MonoBehaviour
{
    public abstract List<string> GetPositions();
}
