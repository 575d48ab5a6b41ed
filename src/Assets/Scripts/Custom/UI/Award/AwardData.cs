using UnityEngine;

public class AwardsData
{
	public int top;//指针指向
	public string name;//物品名称
	public float max;//最大角度
	public float min;//最小角度
	/// <summary>
	/// Relative weight: RandomController divides by the sum of all weights.
	/// </summary>
	public float probability;//中奖的概率
}
