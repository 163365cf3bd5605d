// Plain stand-in for the game engine's UI components (nothing is drawn).
namespace UnityEngine.UI
{
    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }
}
