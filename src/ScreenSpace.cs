/*
 * Each frame casts a ray from the mouse into the scene and stores the hit point, its surface
 * normal and its screen position; on a miss the previous values are kept. Mine reads these values
 * when the cube is clicked.
 */
using UnityEngine;

public class ScreenSpace : MonoBehaviour {
	public Transform target;
	public Vector3 pos;
	public Vector3 posWorld;

	public Vector3 HitDir;


	// Update is called once per frame
	void Update () {

		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit,10000)) 
		{
			
			Debug.DrawLine(ray.origin,hit.point);
			posWorld = hit.point;
			HitDir = hit.normal;
			
			pos = GetComponent<Camera>().WorldToScreenPoint(hit.point);
		}

	}
}
