using UnityEngine;

using System;

public class fix_camera_y : MonoBehaviour {
	
	public GameObject backgroundObject;//если текущий уровень имеет больше одного фонового объекта, то в качестве фонового
	//объекта следует указать крайний нижний фоновый объект
	
	void Start () {
		// Aligns the camera's bottom edge with the background's bottom edge.
		float yPos = this.backgroundObject.transform.position.y 
			- this.backgroundObject.renderer.bounds.size.y * 0.5f + this.camera.orthographicSize;
		// Only a background 12.52 high (to a thousandth) uses 0.4 of its height instead of half,
		// which places the camera higher.
		if (Math.Abs(this.backgroundObject.renderer.bounds.size.y - 12.52f) <= 0.001f) {
			yPos = this.backgroundObject.transform.position.y 
				- this.backgroundObject.renderer.bounds.size.y * 0.4f + this.camera.orthographicSize;
		}
		this.camera.transform.position = new Vector3(this.camera.transform.position.x,yPos
			,this.camera.transform.position.z);
	}
	
}
