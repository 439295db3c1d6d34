/*
 * Spin entries are read from the "Datas/Spin" resource into a fixed array of 20. LoadData must run
 * before GetSlotData, which looks up by array position rather than by the id field.
 */
using UnityEngine;

public class SlotData {

	private static SlotData[] datas;
	public int id;
	public int m_Type;

	public int m_SubId;

	public int m_Num;

	public float m_Probability;

	public static readonly int NUM = 20;
	public static void LoadData() {
		int num = NUM;
		datas = new SlotData[num];
		string[] strs = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/Spin", TxtReadUtil.SPS);
		SlotData itemData = new SlotData();
		object[] objs = ParseData.ParseObjects(itemData.GetType(), strs, 1, num);
		for (int i = 0; i < objs.Length; i++) {
			datas[i] = (SlotData)objs[i];
			// Stored probabilities are divided by 100 at load, so a value of 25 becomes 0.25.
			datas[i].m_Probability/=100;
		}
	}
	
	public static SlotData GetSlotData(int id) {
		return datas[id];
	}

	public string toString() {
		return " m_id=" + id;
	}
}
