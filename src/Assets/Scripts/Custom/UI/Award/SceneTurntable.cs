/*
 * Loads slot weights at start; ClickUIButton draws a slot with RandomController, fetches its
 * AwardsData from XmlMgr and stores the prize name in namenumber.
 */
using UnityEngine;

public class SceneTurntable : MonoBehaviour {
	public GameObject needle;
	public GameObject btnStart;
	public GameObject btnStart1;
	private float[] mArea;

	// Use this for initialization
	void Start () {
		mArea = XmlMgr.GetInstance().GetProbabilityAll();
	}
	
	private void ClickUIButton(GameObject click)
	{

		int top=RandomController.GetInstance().GetRanking(mArea);
		AwardsData data=XmlMgr.GetInstance().GetTopInfo(top);
		float angle=UnityEngine.Random.Range(data.min,data.max);
		Debug.Log("获得："+data.name);
		namenumber=data.name;

	}

	public bool panduan;
	public string namenumber;
	public int tongji;
	// Update is called once per frame
	public void Update () {
			
	}
}
