/*
 * Keeps a portal entrance at least 0.125 from x = 0, spawns the exit at its mirrored x, and stores
 * the exit's x/z in FromTo for teleporting objects. Emission stops after 3 unpaused seconds.
 */
using UnityEngine;

public class A_Portal : MonoBehaviour {
	
	
	public  GameObject OutPortalPrefab;
	float timeDestr;
	public Vector2 FromTo;
	
	void Awake ()
	{
		float xx = transform.position.x;
		// Example: x 0.05 becomes 0.125 with the exit at −0.125; x exactly 0 or slightly negative
		// goes to −0.125.
		if (Mathf.Abs(xx) < 0.125f)
		{
			if (xx < 0.125 && xx > 0)
				xx = 0.125f;
			else
				xx = -0.125f;
		}
		
		transform.position = new Vector3(xx,transform.position.y,transform.position.z);
		
		
		Vector3 pos = transform.position;
		pos.x = -pos.x;
		FromTo.x = pos.x;
		FromTo.y = pos.z;
		
		timeDestr = 3f;
		
		Instantiate(OutPortalPrefab,pos,Quaternion.Euler(-90,0,0));
	}
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if ((!AWE_trueGlobal.Pause) && (timeDestr > 0))
		{
			timeDestr -= Time.deltaTime;
			
			if (timeDestr <= 0)
			{
				timeDestr = 0;
				particleSystem.enableEmission = false;
			}
		}
	}
}
