/*
 * Scrolls a material's texture offset to fake a TV screen: random vertical jumps as noise, or, in
 * choose mode, a steady frame from one of three rows, broken by brief noise bursts.
 */
using UnityEngine;
using System;

public class A_menu_tv_screen : MonoBehaviour
{
	
	/// <summary>
	/// Static, so every instance shares these timers and the chosen row.
	/// </summary>
	private static float NoisePeriods;
	private static int TVision;
	
	private static float NoiseTimer;
	void Start()
	{
		
	}
	

	void Update()
	{
		if (A_MainMenuProc.PlayChosemode == true) 
		{
			NoiseTimer -= Time.deltaTime;
			if (NoiseTimer < 0)
			{
				NoiseTimer=UnityEngine.Random.Range(0.5f,1.5f);
				NoisePeriods=UnityEngine.Random.Range(0.1f,0.3f);
				
				TVision=UnityEngine.Random.Range(0,3);
				if (TVision==3) TVision=0;
				
			}
			
			if (NoisePeriods>0) 
			{
				NoisePeriods-=Time.deltaTime;
				renderer.material.mainTextureOffset = new Vector2(0.0f,UnityEngine.Random.Range(0.0f,1.0f));
			} else {
				// Row 2 gives a y offset of 0.275+0.42=0.695, with slight jitter.
				renderer.material.mainTextureOffset = new Vector2(0.5f+UnityEngine.Random.Range(-0.001f,0.001f),0.275f+TVision*0.21f+UnityEngine.Random.Range(-0.0005f,0.0005f));
			}
		} else {
			
			renderer.material.mainTextureOffset = new Vector2(0.0f,UnityEngine.Random.Range(0.0f,1.0f));
			
		}
	}
}
