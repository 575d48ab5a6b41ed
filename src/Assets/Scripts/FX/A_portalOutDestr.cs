/*
 * Counts down three unpaused seconds from start, then switches off this object's particle
 * emission.
 */
using UnityEngine;

public class A_portalOutDestr : MonoBehaviour
{
	private float timeDestr;
	
	void Start()
	{
		timeDestr=3.0f;
	}
	
	void Update()
	{
		if (!AWE_trueGlobal.Pause)
		
		{
		
		if (timeDestr>0)
		{
			timeDestr-=Time.deltaTime;
			if (timeDestr<=0) 
			{
				timeDestr=0;
				particleSystem.enableEmission = false;
			}
		}
		}
	}
}
