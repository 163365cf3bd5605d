using UnityEngine;

public class clouds_simple_move : MonoBehaviour 
{
    public float moveSpeedInMeters;

	private Bounds initialCloudBounds;

    public bool useCameraBounds = true;    

    void Start()
    {
		// Captured once and used as the wrap area when camera bounds are off.
		initialCloudBounds = parallaxer.getObjectBounds(gameObject,true);
    }

    void Update()
    {
        //считаем, что облако просто будет всегда двигаться в указанном направлении
        this.transform.position += new Vector3(Time.deltaTime * this.moveSpeedInMeters,0);

		var boundsToUse = initialCloudBounds;
		if(useCameraBounds){
			boundsToUse = camera_utils.getCameraBounds();
		}
		//если облако полностью ушло за пределы камеры, то перемещаем облако в начало по оси X (в начало - 
		//со стороны "начала" движения)

        if (!boundsToUse.Intersects(parallaxer.getObjectBounds(this.gameObject, true)))
        {
            // Moves the cloud to the side it moves away from, half the area width plus half the
            // cloud width from the centre. With centre 0, width 20, cloud width 4 and positive
            // speed, x becomes -12.
            this.transform.position = new Vector3(boundsToUse.center.x,this.transform.position.y,this.transform.position.z) - 
                    Mathf.Sign(this.moveSpeedInMeters) * new Vector3(boundsToUse.size.x + 
					parallaxer.getObjectBounds(this.gameObject, true).size.x,0.0f) * 0.5f;
        }
    }

    public static void stopAll()
    {
        var components = FindObjectsOfType<clouds_simple_move>();
        foreach (var it in components)
        {
            it.enabled = false;
        }
    }

    public static void startAll()
    {
        var components = FindObjectsOfType<clouds_simple_move>();
        foreach (var it in components)
        {
            it.enabled = true;
        }
    }
}
