/*
 * Shows only the table at the given index and hides the rest, ignoring any id outside 0 to 4.
 */
using UnityEngine;

public class TableCtr : MonoBehaviour
{
	public GameObject[] tables;
	
	public void SelectTable(int id)
	{
		if(id < 0 || id > 4)
			return;
		
		for(int i = 0; i < tables.Length; i++)
		{ 
			  Util3D.SetItemVisible(tables[i], id == i);
		}
	}
}
