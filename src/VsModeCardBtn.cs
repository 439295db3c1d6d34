/*
 * Runs one mode card in the scrolling row. It maps the card's grouped id to an index, scales
 * itself by its distance from the scroll centre, and starts a match when the centred card is
 * clicked. Init fills in the card from its VsModeData (logo, rule icons, entry fee, prize,
 * player-count bars) and caches the tutorial flag. The tutorial flag blocks dragging and the info
 * dialog, and the next click ends the tutorial.
 */
using UnityEngine;


public class VsModeCardBtn : ScrollItem
{

    public static string[] logo_Names ={ "Allin_icon","Beginner_icon", "Junior_icon", "Nomal_icon", "Senior_icon", "Expert_icon", "Master_icon"
	, "Grand_mastet_icon", "Epic_icon", "Legend_icon", "Allin_icon"
	, "Junior_icon", "Nomal_icon", "Senior_icon", "Expert_icon", "Epic_icon", "Epic_icon", "Grand_mastet_icon", "Legend_icon" };

    private VsModeData m_Data;

    public VsGroupDragCtr vsGroupDragCtr;

    public UISprite logo_UISprite;
    public UISprite title_UISprite;
    public UISprite light_UISprite;
    public UISprite dsp_UISprite;
    public UILabel entryFee_UILabel;
    public UILabel playerNum_UILabel;
    public UILabel prize_UILabel;

    public  UISprite noGuidelines_UISprite;
    public  UISprite view3d_UISprite;
    public  UISprite tName_UISprite;
    public UISprite[] state_UISprites;

    public int type;
    bool isTutoraling = false;

    /// <summary>
    /// Removes the group offset to get the index within the card's group, which is what the drag
    /// control's selected id holds. For example, type 1 with id 203 gives 3, and type 2 with id 104
    /// gives 4.
    /// </summary>
    public int ItemId
    {
        get
        {
            switch (type)
            {
                case 0:
                    return id;
                case 1:
                    return id - 200;
                case 2:
                    return id - 100;
                default:
                    return 0;
            }
        }
    }




    /// <summary>
    /// Maps each group into one continuous index range: 9-ball cards follow from 10 and tour cards
    /// from 16. For example, type 2 with id 102 gives 12.
    /// </summary>
    public int DspId
    {
        get
        {
            switch (type)
            {
                case 0:
                    return id;
                case 1:
                    return 16+(id - 200);
                case 2:
                    return 10 +(id - 100);
                default:
                    return 0;
            }
        }
    }
     

    /// <summary>
    /// Clicking a card only starts play when it is already the selected card. A click on any other
    /// card starts nothing here. The tutorial is ended by any click while the tutorial flag is set.
    /// </summary>
    public void OnClick()
    {
        int mid = 0;
        switch (type)
        {
            case 0:
                mid = id;
                if (vsGroupDragCtr.M_CurSelectedId == mid)
                {
                    GameData.Instance().poolData.SetVsModeData(m_Data);
                    MenuPanelCtr ctr = UIMgr2D.Instance().menuPanelCtr;
                    ctr.OnPlay8Ball_1v1();
                }
                break;
            case 1:
                mid = id - 200;
                if (vsGroupDragCtr.M_CurSelectedId == mid)
                {
                    GameData.Instance().poolData.SetVsModeData(m_Data);
                    MenuPanelCtr ctr = UIMgr2D.Instance().menuPanelCtr;
                    ctr.OnPlay8Ball_Tour();
                }
                break;
            case 2:
                mid = id - 100;
                if (vsGroupDragCtr.M_CurSelectedId == mid)
                {
                    GameData.Instance().poolData.SetVsModeData(m_Data);
                    MenuPanelCtr ctr = UIMgr2D.Instance().menuPanelCtr;
                    ctr.OnPlay9Ball_1v1();
                }
                break; 
        }

        if (isTutoraling)
        {
            isTutoraling = false;
            UIMgr2D.Instance().infPanelCtr.tutorialGroupCtr.EndModeTutorail();
        }
        
    }


    public void OnPress(bool state)
    {
        if (state)
        {
            TouchDown();
        }
        else
        {
            TouchUp();
        }
    } 

    void OnDrag(Vector2 delta)
    {
        if (isTutoraling)
        {
            return;
        }
        vsGroupDragCtr.OnDrag(delta);
    }
    

    public bool IsSelectedSelf()
    {
        return vsGroupDragCtr.M_CurSelectedId == ItemId;
    }
      

    void TouchDown()
    {
        if (IsSelectedSelf())
            Util3D.SetItemVisible(light_UISprite, true);
        vsGroupDragCtr.OnTouchDown();
    }

    void TouchUp()
    {
        Util3D.SetItemVisible(light_UISprite, false);
        vsGroupDragCtr.OnTouchUp();
    }

    Vector3 scaleVec = Vector3.zero;
     
    void Start()
    {

    }
     

    void Update()
    {
        UpdateSize();
    }

    /// <summary>
    /// Cards shrink linearly as they move away from the scroll offset. At distance 0 the scale is
    /// 1.1, at 400 it is 0.6, and from 720 on it is clamped to 0.2. The scale never goes above 1.1.
    /// </summary>
    void UpdateSize()
    {
        float offsetx = transform.localPosition.x - vsGroupDragCtr.GetOffset().x;

        float absoffsetx = Mathf.Abs(offsetx);
        float scale = absoffsetx / 800f;
        float fv = Mathf.Clamp(1.10f - scale, 0.2f, 2);
        scaleVec.Set(fv, fv, fv);
        transform.localScale = scaleVec;
    }

    public void OnShowInfo()
    {
        if (isTutoraling)
        {
            return;
        }
        if (!IsSelectedSelf())
        {
            return;
        }
        UIMgr2D.Instance().dlgPanelCtr.vsModeInfCtr.Show(m_Data.ColorDsp);
    }

    public void SetData(VsModeData data)
    {
        m_Data = data;

    }
    public override void _Reset()
    {
        Init();
    }


    Vector3 allInRewardPot = new Vector3(-54, -55, 0);
    Vector3 noramlRewardPot = new Vector3(-30, -55, 0);

    /// <summary>
    /// An entry fee of -1 marks an all-in card. It gets fixed "Least Coins 1000" and "Your Coins
    /// X2" texts instead of a fee and a reward.
    /// </summary>
    bool IsAllIn()
    {
        return m_Data.m_EntryFee == -1;
    }

    public override void Init()
    {
        Util3D.SetItemVisible(light_UISprite, false); 
        SpriteName.UpdateVsLogoName(type,ItemId,logo_UISprite); 
        SpriteName.SetSprite(dsp_UISprite, VSRule.Get_RuleDsp(m_Data.m_Rule));

        if (IsAllIn())
        {
            prize_UILabel.parent.transform.localPosition = allInRewardPot;
            prize_UILabel.width = 116;
            entryFee_UILabel.text = "Least Coins " + 1000;
            prize_UILabel.text = "Your Coins X2";
        }
        else
        {
            prize_UILabel.parent.transform.localPosition = noramlRewardPot;
            entryFee_UILabel.text = "Entry Fee " + m_Data.m_EntryFee;
            prize_UILabel.text = MathUtil.GetNumByUnit(m_Data.m_Reward);
            prize_UILabel.width = 66;
        }

        UpdateUI_NumState();

        SetSgin();
        SetTName();

        isTutoraling = UIMgr2D.Instance().infPanelCtr.tutorialGroupCtr.tutorailing;
    }

    /// <summary>
    /// Turns the player count into 1 to 5 lit bars: under 10 gives 1, under 100 gives 2, under 200
    /// gives 3, under 300 gives 4, anything higher gives 5. For example, 150 players light three
    /// bars.
    /// </summary>
    void UpdateUI_NumState()
    {
        Util3D.SetItemVisible(playerNum_UILabel, false);

        long num = GetPlayerNum();

        int state = 1;
        if (num < 10)
        { state = 1; }
        else if (num < 100)
        { state = 2; }
        else if (num < 200)
        { state = 3; }
        else if (num < 300)
        { state = 4; }
        else
        { state = 5; }

        for (int i = 0; i < state_UISprites.Length; i++)
        {
            Util3D.SetItemVisible(state_UISprites[i], i < state);

        }



    }

    /// <summary>
    /// Looks up the room state by the raw grouped id, not ItemId. A missing state, or data.invalid
    /// being false, counts as 0 players.
    /// </summary>
    long GetPlayerNum()
    {
        RoomMgrData data = GameData.Instance().netData.roomMgrData;
        if (data.invalid)
        {
            RoomMgrState state = data.GetRoomMgrState2(id);
            if (state != null)
                return state.playerNum;
            else { return 0; }
        }
        else
        {
            return 0;
        }

    }

    /// <summary>
    /// Stacks the rule icons. The no-guideline icon goes to y 51. The 3D-only icon takes y 51 when
    /// it is alone and drops to y 29 when it sits below the no-guideline icon.
    /// </summary>
    void SetSgin()
    {
        int ruleType = m_Data.m_Rule;
        bool is3d = VSRule.IsOnlyIn3dView(ruleType);
        bool isNoGuidLine = !VSRule.IsHasGuidLine(ruleType);

        Util3D.SetItemVisible(noGuidelines_UISprite, isNoGuidLine);
        Util3D.SetItemVisible(view3d_UISprite, is3d);
        int pos = 0;
        if (isNoGuidLine)
        {
            Vector3 tv = noGuidelines_UISprite.transform.localPosition;
            tv.y = 51;
            noGuidelines_UISprite.transform.localPosition = tv;
            pos++;
        }
        if (is3d)
        {
            Vector3 tv = view3d_UISprite.transform.localPosition;
            tv.y = pos == 0 ? 51 : 29;
            view3d_UISprite.transform.localPosition = tv;
        }
    }

    /// <summary>
    /// Only tour cards (type 1) show the name sprite. The name uses the same "T8_Name" plus index
    /// pattern as the result panel's mark.
    /// </summary>
    void SetTName()
    {
        bool isv = type == 1;
        Util3D.SetItemVisible( tName_UISprite, isv);
        tName_UISprite.spriteName = "T8_Name" + ItemId; 
    }
}
