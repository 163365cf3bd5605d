// Stand-in for the Unity engine (not the engine): orthographic camera math over Screen's size.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        public static Camera main
        {
            get { return PlayerLoop.components.OfType<Camera>().FirstOrDefault(c => c.enabled && c && c.gameObject.activeInHierarchy && c.tag == "MainCamera"); }
        }

        public int pixelWidth { get { return Screen.width; } }

        /// <summary>World units per screen pixel.</summary>
        private float Unit { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var local = new Vector3((position.x - Screen.width / 2f) * Unit, (position.y - Screen.height / 2f) * Unit, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / Unit + Screen.width / 2f, local.y / Unit + Screen.height / 2f, local.z);
        }
    }
}
