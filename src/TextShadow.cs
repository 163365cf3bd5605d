/*
 * Adds a single drop-shadow copy beneath a TextMesh. Start creates a Shadow child that shares the
 * source's material, copies the source's text and layout settings once, and shifts the child by
 * the serialized offset.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class TextShadow : MonoBehaviour
{
    [SerializeField] Vector2 offset;
    [SerializeField] Color color = Color.black;

    TextMesh textMesh;
    GameObject shadowObject;

    void Start()
    {
        textMesh = GetComponent<TextMesh>();
        var meshRenderer = GetComponent<MeshRenderer>();

        shadowObject = new GameObject("Shadow", typeof(TextMesh));
        shadowObject.transform.parent = transform;
        var renderer = shadowObject.GetComponent<MeshRenderer>();
        renderer.material = meshRenderer.sharedMaterial;
        renderer.castShadows = false;
        renderer.receiveShadows = false;

        // Settings are copied only here, in Start, so later changes to the source text or style do
        // not reach the shadow.
        var childTextMesh = shadowObject.GetComponent<TextMesh>();
        childTextMesh.color = color;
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

        // The z value of 0.0001 moves the shadow off the text's plane, and the default offset is
        // (0, 0).
        childTextMesh.transform.localPosition = new Vector3(offset.x, offset.y, 0.0001f);
    }
}
