/*
 * Once MakeScene runs, activates the death object and, every frame, keeps the main camera's x on
 * the arrow. This continues until the death object is no longer to the right of the arrow's x plus
 * `xOffset`. It then triggers "die" on every Animator under the death object, moves the arrow into
 * the container and deactivates its own game object, which stops Update.
 */
using UnityEngine;

public class black_king_arrowed : MonoBehaviour
{
    [SerializeField] private GameObject blackKingDeath;
    [SerializeField] private GameObject blackKingContainer;
    [SerializeField] private GameObject arrowObject;
    [SerializeField] private float xOffset = -2.0f;
    private bool process;

    private void MakeScene()
    {
        this.blackKingDeath.SetActive(true);
        this.process = true;
    }

    private void Update()
    {
        if (this.process)
        {
            Vector3 p = Camera.main.transform.position; p.x = this.arrowObject.transform.position.x; Camera.main.transform.position = p;
            // With the default `xOffset` of -2, processing ends once the death object's x is at or
            // below the arrow's x minus 2.
            this.process = this.blackKingDeath.transform.position.x > this.arrowObject.transform.position.x + this.xOffset;
            if (!this.process)
            {
                // Passing true also collects Animators on inactive children.
                UnityEngine.Animator[] animators = this.blackKingDeath.GetComponentsInChildren<Animator>(true);
                foreach (var item in animators)
                {
                    item.SetTrigger("die");
                }

                this.arrowObject.transform.parent = this.blackKingContainer.transform;
                this.gameObject.SetActive(false);
            }
        }
    }
}
