using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds and caches an eight-entry prize table keyed 1 to 8 from literal values and serves it two
/// ways: GetProbabilityAll gives the weights in key order for RandomController, and GetTopInfo
/// returns the entry for the slot drawn. Both build the table on first use, so either may be called
/// first.
/// </summary>
public class XmlMgr : MonoBehaviour {

	static XmlMgr mInstance = null;
	public static XmlMgr GetInstance( ) {
		if( mInstance == null ) {
			mInstance = new GameObject( "XmlMgr" ).AddComponent<XmlMgr>( );
		}
		return mInstance;
	}

	private Dictionary<int,AwardsData> mNeedleDic;
	private Dictionary<int,AwardsData> mDishDic;

	private string path1="needle";
	/// <summary>
	/// Nothing is read from a file; each case fills one AwardsData, and the ContainsKey checks keep
	/// Add from throwing on a repeated key.
	/// </summary>
	private Dictionary<int,AwardsData> LoadXml() {

		Dictionary<int,AwardsData> dictionary = new Dictionary<int,AwardsData>();
		for(int i=1;i<9;i++){
						AwardsData data=new AwardsData();
						switch (i) {
						case 1:
							data.name="获得5球币";
							data.max=float.Parse("50");
							data.min=float.Parse("85");
							// Slots 1 to 4 carry weights 0.04, 0.04, 0.01 and 0.01, and the rest
							// are 0. A zero weight leaves pre equal to next in RandomController,
							// so those slots are never drawn.
							data.probability=float.Parse("0.04");
							if(!dictionary.ContainsKey(1)){
								dictionary.Add(1,data);
							}
							break;
						case 2:
							data.name="再来一次";
							data.max=float.Parse("-5");
							data.min=float.Parse("-40");
							data.probability=float.Parse("0.04");
							if(!dictionary.ContainsKey(2)){
								dictionary.Add(2,data);
							}
							break;
						case 3:
							data.name="获得技能炮*10";
							data.max=float.Parse("-95");
							data.min=float.Parse("-130");
							data.probability=float.Parse("0.01");
							if(!dictionary.ContainsKey(3)){
								dictionary.Add(3,data);
							}
							break;
						case 4:
							data.name="获得1万金币";
							data.max=float.Parse("-50");
							data.min=float.Parse("-85");
							data.probability=float.Parse("0.01");
							if(!dictionary.ContainsKey(4)){
								dictionary.Add(4,data);
							}
							break;
						case 5:
							data.name="获得10万金币";
							data.max=float.Parse("5");
							data.min=float.Parse("40");
							data.probability=float.Parse("0");
							if(!dictionary.ContainsKey(5)){
								dictionary.Add(5,data);
							}
							break;
						case 6:
							data.name="获得100万金币";
							data.max=float.Parse("95");
							data.min=float.Parse("130");
							data.probability=float.Parse("0");
							if(!dictionary.ContainsKey(6)){
								dictionary.Add(6,data);
							}
							break;
						case 7:
							data.name="获得西班牙球服";
							data.max=float.Parse("140");
							data.min=float.Parse("175");
							data.probability=float.Parse("0");
							if(!dictionary.ContainsKey(7)){
								dictionary.Add(7,data);
							}
							break;
						case 8:
							data.name="获得100球币";
							data.max=float.Parse("-140");
							data.min=float.Parse("-175");
							data.probability=float.Parse("0");
							if(!dictionary.ContainsKey(8)){
								dictionary.Add(8,data);
							}
							break;
						}
				}




		return dictionary;
	}
	


	public AwardsData GetTopInfo(int top)
	{
		if(mNeedleDic==null)
		{
			mNeedleDic=LoadXml();
		}
		// Throws KeyNotFoundException for any top outside 1 to 8.
		return mNeedleDic[top];
	}

	public float[] GetProbabilityAll()
	{
		if(mNeedleDic==null)
		{
			mNeedleDic=LoadXml();
		}
		// Position i holds the weight of the i-th key enumerated; keys are added 1 to 8 in order,
		// which is what lets RandomController's index i+1 be used as a key here.
		float[] prob=new float[mNeedleDic.Count];
		int i=0;
		foreach ( int key in mNeedleDic.Keys )
		{
			prob[i]=mNeedleDic[key].probability;
			i++;
		}

		return prob;
	}
	 
}
