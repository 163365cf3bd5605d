// Plain stand-in for the game engine's renderers (nothing is drawn; bounds come from sprite or text size).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object { }

    /// <summary>Base of the renderers: enabled flag, sorting, material and world bounds.</summary>
    public class Renderer : Component
    {
        private static readonly List<string> sortingLayers = new List<string> { "Default" };

        public bool enabled = true;
        public int sortingOrder;
        public int sortingLayerID;
        public Material sharedMaterial;
        public bool castShadows = true;
        public bool receiveShadows = true;

        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }

        public string sortingLayerName
        {
            get { return sortingLayerID >= 0 && sortingLayerID < sortingLayers.Count ? sortingLayers[sortingLayerID] : ""; }
            set
            {
                int id = sortingLayers.IndexOf(value ?? "");
                if (id < 0) { id = sortingLayers.Count; sortingLayers.Add(value); }
                sortingLayerID = id;
            }
        }

        /// <summary>Box in the object's own space, before scale, rotation and position; false when nothing is shown.</summary>
        internal virtual bool LocalBox(out Vector2 min, out Vector2 max) { min = max = Vector2.zero; return false; }

        /// <summary>World axis-aligned box of the local box's corners under the transform; size 0 at the position when empty.</summary>
        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector2 lo, hi;
                if (!LocalBox(out lo, out hi)) return new Bounds(t.position, Vector3.zero);
                Bounds b = new Bounds(t.TransformPoint(new Vector3(lo.x, lo.y, 0f)), Vector3.zero);
                b.Encapsulate(t.TransformPoint(new Vector3(hi.x, lo.y, 0f)));
                b.Encapsulate(t.TransformPoint(new Vector3(lo.x, hi.y, 0f)));
                b.Encapsulate(t.TransformPoint(new Vector3(hi.x, hi.y, 0f)));
                return b;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        internal override bool LocalBox(out Vector2 min, out Vector2 max)
        {
            if (sprite == null) return base.LocalBox(out min, out max);
            Bounds b = sprite.bounds;
            min = b.min; max = b.max;
            return true;
        }
    }

    /// <summary>Shows the TextMesh of its object, if any.</summary>
    public class MeshRenderer : Renderer
    {
        internal override bool LocalBox(out Vector2 min, out Vector2 max)
        {
            TextMesh textMesh = GetComponent<TextMesh>();
            if (textMesh == null) return base.LocalBox(out min, out max);
            return textMesh.LocalBox(out min, out max);
        }
    }
}
