/*
 * Once `fly` is called, moves the object along the direction of its z rotation at `speedMagnitude`
 * per second. When its bounds lie fully beyond the left or right edge of the camera view, it
 * returns to the position and rotation saved in Start, clears the flag and deactivates itself,
 * ready to fly again.
 */
using UnityEngine;

public class p2theme1a_arrow_fly : MonoBehaviour
{
    [SerializeField] private float speedMagnitude;
    private bool doFly;
    private Vector3 originalPosition;
    private Quaternion originalRotation;
    [SerializeField] private bool inverseX = true;

    // ---

    public void fly()
    {
        this.doFly = true;
    }

    // ---

    private void Start()
    {
        // The pose is saved in Start, so `restate` always returns to where the object stood when
        // first enabled.
        this.originalPosition = this.transform.position;
        this.originalRotation = this.transform.rotation;        
    }

    // ---

    private void restate()
    {
        this.doFly = false;
        this.transform.position = this.originalPosition;
        this.transform.rotation = this.originalRotation;
        this.gameObject.SetActive(false);
    }

    // ---

    private void Update()
    {
        if (!this.doFly)
        {
            return;
        }

        // Если стрела вылетела за экран, то выключаем её и возвращаем в исходное положение
        if (this.transform.position.x + this.renderer.bounds.size.x * 0.5f < Camera.main.transform.position.x - camera_utils.getCameraWidth() * 0.5f ||
            this.transform.position.x - this.renderer.bounds.size.x * 0.5f > Camera.main.transform.position.x + camera_utils.getCameraWidth() * 0.5f)
        {
            this.restate();
            return;
        }

        // Example: at a z angle of 30° and speed 10, y is -5 and x is 8.66. With `inverseX`, the
        // default, x becomes -8.66, so the arrow moves left and down.
        float yComponent = -this.speedMagnitude * Mathf.Sin(this.transform.rotation.eulerAngles.z * Mathf.Deg2Rad);
        float xComponent = Mathf.Cos(this.transform.rotation.eulerAngles.z * Mathf.Deg2Rad) * this.speedMagnitude;

        this.transform.position += new Vector3(xComponent * Time.deltaTime * (inverseX ? -1 : 1), yComponent * Time.deltaTime);
    }
}
