/*
 * Runs the slot panel: a ring of SlotItem cells with a selector that races around it. OnPlay uses
 * the free spin or charges 20, sends the spin request and starts Update's state machine. The
 * machine accelerates the selector, holds top speed until OnResponse_Spin supplies a target, then
 * brakes so the selector lands on that cell, after which ShowReward opens the matching dialog.
 * Travel is tracked in s in cell units, and the current cell is (int)s plus the start cell, modulo
 * SlotData.NUM. Init must run before ShowIn or UpdateUI, because both read m_SlotItems.
 */
using UnityEngine;
using DG.Tweening;
using com.zenradex.proto;

public class SlotGroupCtr : DoTweenAnimationPanel
{
    public int spanX=100;
    public int spanY=100;
    private SlotItem[] m_SlotItems;

    public Transform itemsNodeTf;
    public Transform selectedTf;
    Vector3 m_BaseStartPot;

    /// <summary>
    /// The limit is counted from the start of the spin, speed-up included, and Error(7) is called
    /// only while running at constant speed with no response yet.
    /// </summary>
    public float maxSlotingTime = 10f;
   
   
    /// <summary>
    /// This is true from OnPlay until Over or Error; while it is set, Update moves the selector and
    /// back and close are refused.
    /// </summary>
    bool m_Sloting=false;

    public UILabel cost_Label;

    public UILabel price_UILabel;
    public UILabel dsp_UILabel;

    void Awake()
    {

    }


	void Start () {
	
	}
	
	void Update () {
        if (m_Sloting)
        {
            UpdateLoc();
        }
	}

    public void Init()
    {
        // The selector's starting local position is the origin of the ring layout, so cell 0 sits
        // exactly there.
        m_BaseStartPot = selectedTf.transform.localPosition;
        int num = SlotData.NUM;
        m_SlotItems = new SlotItem[num];
        for (int i = 0; i < num; i++)
        {
            GameObject item = Instantiate(ResourceMgr.Instance().M_ObjResourceMgr.m_SlotItem_Prefab) as GameObject;
            m_SlotItems[i] = item.GetComponent<SlotItem>();
            m_SlotItems[i].Init(SlotData.GetSlotData(i));
            Util3D.SetParent(itemsNodeTf, item.transform);
            LayoutItem(m_SlotItems[i], i);
            item.SetActiveRecursively(false);       
        }
    }

    

    private void LayoutItem(SlotItem item, int locId)
    {
        Vector3 pot = m_BaseStartPot;
        // Cells 0-19 trace the border of an 8-by-4 grid clockwise: 0-7 run along the top, 8-9 go
        // down the right side, 10-17 run right to left along the bottom and 18-19 go up the left
        // side. For example, cell 12 gets x = base + 5*spanX and y = base - 3*spanY.
        if (locId <= 7)
        {
            pot.x=m_BaseStartPot.x + locId * spanX;
        }
        else if (locId <= 9)
        {
            pot.x = m_BaseStartPot.x + 7 * spanX;
            pot.y = m_BaseStartPot.y+ (7 - locId) * spanY;
        }
        else if (locId <= 17)
        {
            pot.x = m_BaseStartPot.x + (17 - locId) * spanX;
            pot.y = m_BaseStartPot.y - 3 * spanY;
        }
        else
        {
            pot.x = m_BaseStartPot.x;
            pot.y = m_BaseStartPot.y + (locId - 20) * spanY;
        }

        item.transform.localPosition = pot;
    }

    public override bool IOnBackHide()
    {
        if (m_Sloting)
        {
            return false;
        }
        HideOut(0.5f);
        return true;
    }

    bool showInIng = false;
    public void ShowIn(float duration)
    {
        // When the show starts the panel is placed at y 500, the same as endPot, and showInIng
        // keeps CanNextPanelShow false until ShowOver.
        startPot.Set(0, 0, 0);
        endPot.Set(0, 500, 0);

        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DOTween.Sequence();
            m_ShowInSequence.Append(MoveIn(duration)).SetAutoKill(false).OnComplete(ShowOver);
        }
        else
        {       
            m_ShowInSequence.Restart();
        }

        Vector3 pot = new Vector3(0, 500, 0);
        transform.localPosition = pot;

        Util3D.SetItemVisible(this, true);
        UpdateUI();
        m_IsVisible = true;

        showInIng = true;

        Flurry.FlurryLogEvent(Flurry.SPIN_ENTER, 1);
    }

    public void HideOut(float duration)
    {     
        endPot.y =500;

        if (m_HideOutSequence == null)
        {
            m_HideOutSequence = DOTween.Sequence();
            m_HideOutSequence.Append(MoveOut(duration)).SetAutoKill(false).OnComplete(HideOver);
        }
        else
        {
            m_HideOutSequence.Restart();
        }

        Vector3 pot = new Vector3(0,0,0);
        transform.localPosition = pot;

    }

    public override void ShowOver()
    {
        base.ShowOver();
        showInIng = false;
    }

    public override void HideOver()
    {
        Util3D.SetItemVisible(this,false);    
        UIMgr2D.Instance().menuPanelCtr.bottomGroupCtr.UpdateUI_Tip();
        m_IsVisible = false;
    }

    public override bool CanNextPanelShow()
    {
        return !showInIng;
    }

 
    public void OnClose()
    {
        if (m_Sloting)
        {
            return;
        }
        GameMgr.Instance().M_MenuSceneCtr.OnBack();
        AudioManager.PlaySound_Btn();
    }

    public void UpdateUI()
    {
        for (int i = 0; i < m_SlotItems.Length; i++)
        {
            m_SlotItems[i].UpdateUI(SlotData.GetSlotData(i));
        }
        UpdateUI_Price();
        dsp_UILabel.text = "Slot free once a day";
    }

    public void UpdateUI_Price()
    {

        if (GameData.Instance().playerData.other_data.freeSlot)
        {
            price_UILabel.text = "Free";
        }
        else
        {
            price_UILabel.text = 20 + string.Empty;
        }
    }

    public void OnPlay()
    {
        // CheckCanPlay both checks and pays, deducting 20 when the spin isn't free, and it refuses
        // while a spin is already running.
        if (!CheckCanPlay())
            return;
        UpdateUI_Price();
        m_Sloting = true;
        Request();
        StartSpeedUp();

        AchievementMgr.Instance().CheckUnlock(33,1);
    }

    private bool CheckCanPlay()
    {
        if (m_Sloting)
            return false;

        if (GameData.Instance().playerData.other_data.freeSlot)
        {
            Flurry.FlurryLogEvent(Flurry.SPIN_PLAY, 0);
            return true;
        }
        bool canBuy = DealMgr.Instance().CheckCanBuy(1, 20);
        if (canBuy)
        {
            DealMgr.Instance().Cost(1, 20);
            Flurry.FlurryLogEvent(Flurry.SPIN_PLAY, 1);
        }
        else
        {
            Flurry.CUR_CHARGESOURCE = Flurry.CHARGESOURCE_SLOT;
            Flurry.Statis_ChargeSource(Flurry.SHOW);
        }
        return canBuy;
    }

    private void Request()
    {
        // Clearing ok and response first stops a previous spin's result from starting the slowdown
        // or the reward.
        ok = false;
        response = null;
        DealMgr.Instance().Spin();
    }

    private void UpdateLoc()
    {
        // State 0 accelerates, 1 holds speed until a response arrives, 2 brakes toward the target,
        // and -1 (set by Over or Error) does nothing.
        switch (state)
        {
            case 0:
                SpeedUp();
                break;
            case 1:
                SpeedConstant();
                break;
            case 2:
                SlownDown();
                break;
        }

        if (m_Sloting)
        {
            Loc();
        }
    }


    public float v_Min = 1f;
    public float v_Max = 20f;
    public float speedUpDuration=3f;
   
    int state = 0;
    float a;
    float v = 1f;   
    float s;//每个item长度位1，共%SlotData.NUM个

    float slotingTime = 0;

    private void StartSpeedUp()
    {
        state = 0;
        slotingTime = 0;
        v = v_Min;
        // With the defaults, a = (20 - 1) / 3 ≈ 6.33 cells/s², so v reaches v_Max after about
        // three seconds.
        a = (v_Max - v_Min) / speedUpDuration;
        s = 0f;
     
    }

    private void SpeedUp()
    {
        v += a * Time.deltaTime;
        s += v * Time.deltaTime;

        if (v >= v_Max)
        {
            StartSpeedConstant();
            v = v_Max;
        }

        slotingTime += Time.deltaTime;
    }

    private void StartSpeedConstant()
    {
        state = 1;
    }

    private void SpeedConstant()
    {
        s += v * Time.deltaTime;
        slotingTime += Time.deltaTime;

        // A response that arrives during speed-up is only acted on here, once top speed has been
        // reached.
        if (ok)
        {
            StartSlownDown();
        }
        else if (slotingTime > maxSlotingTime)
        {
            Error(7);
        }
        
    }

    public int slownDownTurn = 2;

    float targetS;
    float downS;
    float targetDownS;
    private void StartSlownDown()
    {
        state = 2;

        // Distance is counted forward only. If SlotData.NUM were 20, with the selector on 15 and
        // the target 3, deltaLoc -12 becomes 8 and addTurnCount becomes 2*20 + 8 = 48.
        int deltaLoc=targetId-curLocId;
        int addTurnCount = slownDownTurn * SlotData.NUM + (deltaLoc >= 0 ? deltaLoc : SlotData.NUM + deltaLoc);
        float sInt=s-(int)s;
        // Subtracting the fraction of s makes the stop land on a whole cell: from s = 100.4 the
        // run is 47.6, ending at s = 148, which is 48 cells on.
        targetDownS=(addTurnCount - sInt);
        targetS = s + addTurnCount;

        // Uniform braking from v to 0 over a distance d takes t = 2d/v, so at v = 20 over 47.6
        // cells, t ≈ 4.76 s and a ≈ -4.2.
        float t=targetDownS*2/v;
        a=-v/t;
        downS = 0;
    }

    private void SlownDown()
    {
        v += a * Time.deltaTime;
        s += v * Time.deltaTime;
        downS += Mathf.Abs(v) * Time.deltaTime;
        
        // The spin stops once less than one cell of distance is left or the speed reaches zero; s
        // is then snapped to targetS, and Over places the selector on targetId.
        if (downS + 1f >= targetDownS || v <= 0)
        {
            s=targetS;
            Over();
        }
    }

   int curLocId = 0;
   int startPlay_LocId = 0;
    
   
    private void Loc()
    {
        int si = (int)s;
        // startPlay_LocId carries over the previous landing cell, since StartSpeedUp resets s to 0
        // for each spin.
        curLocId = (si + startPlay_LocId) % SlotData.NUM;

        selectedTf.transform.position =m_SlotItems[curLocId].transform.position;

        if (oldLoc != curLocId)
        {
            SoundManager.Instance().PlaySound2D(7, 1);
            oldLoc=curLocId;
        }


    }
    int oldLoc ;

    bool ok = false;
    int targetId = 0;
    CCSpinResponse response = null;
    void Test()
    {
        if (slotingTime > 6f)
        {
            ok = true;
            targetId = 2;
        }
    }

    private void Error(int type)
    {
        state = -1;
        m_Sloting = false;
        // The current cell is kept as the next spin's start, so the selector doesn't jump back.
        startPlay_LocId = curLocId;
   
        ShowError(type);
    }

    private void Over()
    {
        state = -1;
        curLocId = targetId;
        selectedTf.transform.position = m_SlotItems[curLocId].transform.position;
        startPlay_LocId = curLocId; 
        m_Sloting = false;

        // The reward dialog appears half a second after landing, and the true argument makes the
        // delay ignore Time.timeScale.
        DOVirtual.DelayedCall(0.5f,ShowReward,true);
      
    }

    public void OnResponse_Spin(CCSpinResponse response)
    {
        // Results 0 and 100 both carry a target cell, and any other result stops the spin through
        // Error with that result code.
        switch (response.Result)
        {
            case 0:
            case 100:
                ok = true;
                targetId = response.Id;
                this.response = response;
                Debug.Log(" slot response id=" + targetId);
                break;
            default:
                Error(response.Result);
                break;
        }
        UpdateUI_Price();
    }

    private void ShowReward()
    {
        if (response == null)
            return;
        // Only a result of 0 with item type 13 opens the cue dialog, with its fragment id
        // converted to a cue id. Everything else, including result 100, shows one reward item with
        // a message chosen by the result.
        bool isCue = response.Result==0&&response.Item.Type == 13;
        if (isCue)
        {
            int fragmentId = response.Item.Id;
            int cueId = FragmentData.GetCueIdByFragmentId(fragmentId);
            UIMgr2D.Instance().dlgPanelCtr.ShowCueDlg(cueId);
        }
        else
        {
            System.Collections.Generic.List<RewardDlgData> rewardDatas = new System.Collections.Generic.List<RewardDlgData>();
            RewardDlgData data = RewardDlgData.Instance().pool.Obtain();
            data.id = response.Item.Id;
            data.type = response.Item.Type;
            data.num = response.Item.Num;
            rewardDatas.Add(data);
           string dsp = response.Result==0? "You get a new gift!":"Here is another gift instead of the original one you owned.";
            UIMgr2D.Instance().dlgPanelCtr.rewardDlgCtr.StartShowRewardData(rewardDatas, dsp);
        }
    }

    private void ShowError(int errorType)
    {
        UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(4);
        UIMgr2D.Instance().dlgPanelCtr.operationResponseDlgCtr.OnResponse_SpinError(errorType);
    }
}
