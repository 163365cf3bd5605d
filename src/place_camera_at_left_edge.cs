using UnityEngine;

public class place_camera_at_left_edge : MonoBehaviour {
	
	[SerializeField] private GameObject backgroundObject;//если текущий уровень имеет больше одного фонового объекта, то в качестве фонового
	//объекта следует указать крайний нижний фоновый объект
	
	void Start () {
		float xPos = this.backgroundObject.transform.position.x 
			- this.backgroundObject.renderer.bounds.size.x * 0.5f + this.camera.pixelWidth / 2f / 100f;
		this.camera.transform.position = new Vector3(xPos, this.camera.transform.position.y,
            this.camera.transform.position.z);
	}
	
}
