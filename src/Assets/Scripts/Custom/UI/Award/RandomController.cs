/*
 * Draws a weighted random 1-based slot: GetRanking passes the weights to Get, which compares one
 * scaled draw against running sums from TakeSum.
 */
using UnityEngine;
using System;

public class RandomController : MonoBehaviour {

	static RandomController mInstance = null;
	static System.Random rnd = new System.Random ();
	
	public static RandomController GetInstance( ) {
		if( mInstance == null ) {
			mInstance = new GameObject( "RandomController" ).AddComponent<RandomController>( );
		}
		return mInstance;
	}

	public int GetRanking(float[] area) {
		
		return Get (area);
	}

	int Get(float[] prob) {
		int select = 1;
		// The draw moves in steps of 0.001. Example: weights {0.5,0.3,0.2} and x=0.6. At i=1, pre
		// is 0.5 and next is 0.8, so slot 2 is returned; any x below 0.5 keeps slot 1.
		int probInt = (int)(ArraySum(prob)*1000);
		float x = rnd.Next (0, probInt)/1000f;
		for(int i = 1; i < prob.Length; i++)
		{
			float pre = TakeSum(i,prob);
			float next = TakeSum(i+1,prob);
			Debug.Log("__________________ x="+x+"_________ pre="+pre+"________ next="+next);
			if(x>=pre && x<next)
			{
				select = i + 1;
				break;
			}
		}
		
		return select;
	}

	float ArraySum(float[] prob)
	{
		float sum = 0;
		for(int i = 0; i < prob.Length; i++)
		{
			sum+=prob[i];

		}
		return sum;
	}
	
	float TakeSum(int num,float[] prob){
		float sum = 0;
		for(int i = 0;i<num;i++)
		{
			sum+=prob[i];

		}
		return sum;
	}
}
