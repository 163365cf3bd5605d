/*
 * Shows the pressed icon while the left mouse button is held over this sprite, and the starting
 * sprite otherwise. Update checks the cursor against the renderer bounds every frame and only
 * counts a press while the collider is active and enabled. Mouse down and up also switch the
 * sprite, and they turn any Animator off on press and back on when released.
 */
using UnityEngine;

public class button_pressed_sprite_change : MonoBehaviour {

    [SerializeField]
    private Sprite pressedIcon;

    private Sprite originalIcon;

    private SpriteRenderer spriteRenderer;

    private Animator animator;

    private Collider2D collider2;

	void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
        originalIcon = spriteRenderer.sprite;
        collider2 = spriteRenderer.GetComponent<Collider2D>();
    }
	
	void Update () {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The cursor is moved to the sprite's depth. Without this, Bounds.Contains would test a
        // point at the camera's depth and miss.
        mousePos.z = spriteRenderer.bounds.center.z;
        if (Input.GetMouseButton(0)) {
            if (spriteRenderer.bounds.Contains(mousePos) && collider2 != null && collider2.isActiveAndEnabled) {
                spriteRenderer.sprite = pressedIcon;
                return;
            } 
        }
        spriteRenderer.sprite = originalIcon;
    }

    void OnMouseDown() {
        spriteRenderer.sprite = pressedIcon;
        if (animator) {
            animator.enabled = false;
        }
    }
    
    void OnMouseUp() {
        spriteRenderer.sprite = originalIcon;
        if (animator) {
            animator.enabled = true;
        }
    }

}
