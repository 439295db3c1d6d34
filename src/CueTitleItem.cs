/*
 * Shows how many cues of category id are owned out of the total, as a "has/all" label.
 */
using UnityEngine;

public class CueTitleItem : MonoBehaviour {
	public int id;
	public UILabel num_UILabel;
	
	
	public void UpdateUI()
	{
		string str = CueData.HAS_NUMS[id] + "/" + CueData.ALL_NUMS[id];
		num_UILabel.text =str;
	}
}
