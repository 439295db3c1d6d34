/*
 * Table items are read from the "Datas/Table" resource into a five-slot array. GetTableDataById
 * indexes by position, not by m_id, so the two agree only when the rows are in id order starting
 * at 0.
 */
using UnityEngine;

public class TableData  {
	
	private static TableData[] datas;
	public int m_id;
	public string m_name;
	public int m_IconId;

	public int m_priceType;

	public int m_price;

	public int m_insteadType;

	public int m_insteadMin;
	public int m_insteadMax;

	public string  m_KeyId;

	
	private static int NUM = 5;
	
	public static void LoadData() {
		int num = NUM;
		datas = new TableData[num];
		string[] strs = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/Table", TxtReadUtil.SPS);
		TableData itemData = new TableData();
		object[] objs = ParseData.ParseObjects(itemData.GetType(), strs, 1, num);
		for (int i = 0; i < objs.Length; i++) {
			datas[i] = (TableData)objs[i];
			// The key is the id as text; for example, id 3 gives "3".
			datas[i].m_KeyId = datas[i].m_id+string.Empty;
		}
	}

	public static TableData GetTableDataById(int id) {
		return datas[id];
	}
	
	public string toString() {
		return " m_id=" + m_id;
	}
}
