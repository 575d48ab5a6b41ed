using UnityEngine;

public class PlaneIntersect : MonoBehaviour {

	public static Vector3	Cursor3D;
	static float PlaneIntersectYcoord = 0;
	static float	cursRot;
	
	void Start(){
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
			Vector3 fwd = ray.GetPoint(distance);
			
 			if(fwd.x > 1.42f)
			{
				fwd.x = 1.42f;
			}
			if(fwd.x < -1.42f)
			{
				fwd.x = -1.42f;
			}
			
			if(fwd.z > 1.05f)
			{
				fwd.z = 1.05f;
			}
			if(fwd.z < -1.05f)
			{
				fwd.z = -1.05f;
			}
		   
			transform.position = new Vector3(fwd.x, transform.position.y , fwd.z);
			
			 Cursor3D = transform.position;
			
			cursRot = cursRot + Time.deltaTime * 50.00f;
			if(cursRot > 360.00f)
			{
				cursRot = cursRot - 360.00f;
			}
			
			transform.rotation = Quaternion.Euler(-90.00f,cursRot,0.00f);
		}
	}
}
