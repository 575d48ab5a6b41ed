/*
 * Moves this object to where the mouse ray meets a horizontal plane at the object's own height.
 * The point is clamped to x in ±1.42 and z in ±1.05 and published as Cursor3D, while the object
 * spins as a cursor marker.
 */
using UnityEngine;

public class PlaneIntersect : MonoBehaviour {

	public static Vector3	Cursor3D;
	static float PlaneIntersectYcoord = 0;
	static float	cursRot;
	
	void Start(){
		// Hides the mesh, so only the position and rotation are used.
		gameObject.GetComponent<MeshRenderer>().enabled = false;
	}
	void Update()
	{
	
	
	//map input:
		Plane xzPlane = new Plane(Vector3.up, transform.position );
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		float distance = 0; 
		if ( xzPlane.Raycast( ray, out distance)) 
		{
			Vector3 point = ray.GetPoint(distance);
			
 			if(point.x > 1.42f)
			{
				point.x = 1.42f;
			}
			if(point.x < -1.42f)
			{
				point.x = -1.42f;
			}
			
			if(point.z > 1.05f)
			{
				point.z = 1.05f;
			}
			if(point.z < -1.05f)
			{
				point.z = -1.05f;
			}
		   
			transform.position = new Vector3(point.x, transform.position.y , point.z);
			
			 Cursor3D = transform.position;
			
			// Spins 50 degrees per second and wraps after 360 to keep the angle small.
			cursRot = cursRot + Time.deltaTime * 50.00f;
			if(cursRot > 360.00f)
			{
				cursRot = cursRot - 360.00f;
			}
			
			transform.rotation = Quaternion.Euler(-90.00f,cursRot,0.00f);
		}
	}
}
