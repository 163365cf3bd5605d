/*
 * Component with no members of its own that only carries ScriptsPause.INotPausable.
 */
using UnityEngine;

public class NotPausable : MonoBehaviour, ScriptsPause.INotPausable {
}
