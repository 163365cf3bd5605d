/*
 * Draws an outline around a TextMesh by placing four copies of it behind the original, each
 * shifted diagonally by pixelSize. Start builds an Outline holder under this object with four
 * TextMesh children that share the source's material. LateUpdate then copies the source's text,
 * font and layout settings into every child each frame and positions each child at its offset.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class TextOutline : MonoBehaviour
{
    [SerializeField] float pixelSize = 0.01f;
    [SerializeField] Color outlineColor = Color.black;
    const int OutlineCount = 4;

    TextMesh textMesh;
    GameObject outlineObject;

    void Start()
    {
        textMesh = GetComponent<TextMesh>();
        var meshRenderer = GetComponent<MeshRenderer>();

        outlineObject = new GameObject("Outline");
        outlineObject.transform.parent = transform;
        // The small local z offset moves the copies off the original text's plane.
        outlineObject.transform.localPosition = new Vector3(0, 0, 0.0001f);

        for (int i = 0; i < OutlineCount; i++)
        {
            var o = new GameObject(i.ToString(), typeof(TextMesh));
            o.transform.parent = outlineObject.transform;
            o.transform.localScale = new Vector3(1, 1, 1);
            var renderer = o.GetComponent<MeshRenderer>();
            renderer.material = meshRenderer.sharedMaterial;
            renderer.castShadows = false;
            renderer.receiveShadows = false;
        }
    }

    /// <summary>
    /// LateUpdate runs after every Update, so text changes made earlier in the frame are already in
    /// place when they are copied.
    /// </summary>
    void LateUpdate()
    {
        // The outline takes the text's current alpha so it fades with it; this changes the
        // serialized color field in place.
        outlineColor.a = textMesh.color.a;
        // Every child of the holder is synced, because the loop is bounded by childCount rather
        // than OutlineCount.
        for (int i = 0; i < outlineObject.transform.childCount; i++)
        {
            var childTextMesh = outlineObject.transform.GetChild(i).GetComponent<TextMesh>();
            childTextMesh.color = outlineColor;
            childTextMesh.text = textMesh.text;
            childTextMesh.alignment = textMesh.alignment;
            childTextMesh.anchor = textMesh.anchor;
            childTextMesh.characterSize = textMesh.characterSize;
            childTextMesh.font = textMesh.font;
            childTextMesh.fontSize = textMesh.fontSize;
            childTextMesh.fontStyle = textMesh.fontStyle;
            childTextMesh.richText = textMesh.richText;
            childTextMesh.tabSize = textMesh.tabSize;
            childTextMesh.lineSpacing = textMesh.lineSpacing;
            childTextMesh.offsetZ = textMesh.offsetZ;
            // i % 4 selects one of the four diagonal corners; with the default 0.01, child 1 sits
            // at (-0.01, 0.01, 0).
            Vector3 offset = GetOffset(i) * pixelSize;
            childTextMesh.transform.localPosition = offset;
        }
    }

    Vector3 GetOffset(int i)
    {
        switch (i % OutlineCount)
        {
            case 0: return new Vector3(1, 1, 0);
            case 1: return new Vector3(-1, 1, 0);
            case 2: return new Vector3(-1, -1, 0);
            case 3: return new Vector3(1, -1, 0);
            case 4: return new Vector3(0, 1, 0);
            case 5: return new Vector3(1, 0, 0);
            case 6: return new Vector3(0, -1, 0);
            case 7: return new Vector3(-1, 0, 0);
        }
        return Vector3.zero;
    }
}
