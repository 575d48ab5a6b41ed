/*
 * Teleports its object when it is below y 0.1 and within 0.1 on x and z of any Portal. It keeps
 * the offset from the entrance and adds it to that portal's FromTo exit. A 0.5 second cooldown
 * then blocks further checks. Consecutive teleports of a Ball raise the achievement counter, and
 * any other object resets it.
 */
using UnityEngine;

public class A_Portal_Me : MonoBehaviour {

	public GameObject portIN;
	public GameObject portOUT;
	float portalFreez;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (portalFreez <= 0)
		{
		
		foreach(GameObject port in GameObject.FindGameObjectsWithTag("Portal"))
		{
			if (transform.position.y < 0.1f)
			if (Mathf.Abs(transform.position.x - port.transform.position.x)<0.1f)
			if (Mathf.Abs(transform.position.z - port.transform.position.z)<0.1f)
			{
				Instantiate(portIN,transform.position,Quaternion.Euler(0,0,0));
				
				Vector2 xz;
				xz.x = transform.position.x - port.transform.position.x;
				xz.y = transform.position.z - port.transform.position.z;
				xz += port.GetComponent<A_Portal>().FromTo;
						
				transform.position = new Vector3(xz.x,transform.position.y,xz.y);
                Instantiate(portOUT,transform.position,Quaternion.Euler(0,0,0));
				
				if (tag == "Ball")
				{
					AWE_trueGlobal.Ach_PortalBallOnly ++;
				}
				else
				{
					AWE_trueGlobal.Ach_PortalBallOnly = 0;
				}
				
				portalFreez = 0.5f;
			}
		}
		
		}
		else if(portalFreez > 0)
		{
			portalFreez -= Time.deltaTime;
		}
		
	}
}
