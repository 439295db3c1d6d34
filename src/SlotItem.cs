/*
 * Shows one cell on the slot ring. It keeps its SlotData, shows "X" plus the count only for counts
 * above 1, and picks its icon through SpriteName, mapping type 13 subids to a cue id through
 * FragmentData first.
 */
using UnityEngine;

public class SlotItem : MonoBehaviour {

    public UISprite icon_Sprite;
    public UILabel num_Label;
    SlotData m_SlotData;

	void Start () {
	
	}
    int count = -1;
	void Update () {
        // UpdateIcon sets count to 0, so the frame after any icon update draws the icon once more,
        // and then count -1 stops further repeats.
        if (count == 0)
        {
            UpdateIcon();
            count = -1;
        }
	}

    public void Init(SlotData data)
    {
        m_SlotData = data;
    }

    public void UpdateUI(SlotData slotData)
    {
        m_SlotData = slotData;

        num_Label.text = slotData.m_Num > 1 ? "X"+slotData.m_Num : string.Empty;
        UpdateIcon();
    }

    private void UpdateIcon()
    {
        count = 0;
        //根据type,subid获取 spriteName
        int type = m_SlotData.m_Type;
        int subid = m_SlotData.m_SubId;

        int cueId = subid;
        if (type == 13)
        {
            cueId=FragmentData.GetCueIdByFragmentId(subid);
        }

        SpriteName.UpdateUISpriteName_S(type,cueId,icon_Sprite);

        //超出范围的 保持原始尺寸
        if (type != 12)
        {
            SpriteName.UpdateSpriteOriginalSize(icon_Sprite);
        }
    }
}
