/*
 * Bobs the object in small hops at random intervals, never below its starting height.
 */
using UnityEngine;

public class A_public : MonoBehaviour
{

	private float Jump;
	private float Position;
	private float grav;
	
	void Start()
	{
		Jump=UnityEngine.Random.Range(0.0f,1.0f);
		Position=transform.position.y;
		grav=0.0f;
	}
	
	
    void Update()
	{
		Jump-=Time.deltaTime;
		if (Jump<0) 
		{
			Jump=UnityEngine.Random.Range(0.7f,1.2f);
			grav=0.17f;
		}
		
		Vector3 pos;
		pos=transform.position;
		pos.y+=grav*Time.deltaTime;
		// The upward speed drops by one unit per second, so a hop rises for 0.17 seconds and then
		// falls.
		grav-=Time.deltaTime;
		
		if (pos.y<Position) {pos.y=Position;}
		
		transform.position=pos;
		
	}
}
