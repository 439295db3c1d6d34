/*
 * Drives a virtualised weekly leaderboard. Init creates initItemNum placeholder VItems stacked in
 * a column to give the scroll view its height, plus a pool of realItemNum RankItem rows. Enter
 * clears m_Valid, requests rank data, shows the loading object and selects the league tab;
 * LoadDataOver, if the panel is still visible, sets m_Valid, shows the content and re-runs the
 * current tab's handler. Each tab handler picks a list from RankData and clamps showItemNum to its
 * size, toggling placeholders and rows. While m_Valid, Update maps the scroll viewport onto a
 * placeholder index range and binds pool rows to those entries.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RankGroupCtr : DoTweenAnimationPanel
{
    /*------------------可以调参数---------------------------*/
    /// <summary>
    /// vItem 初始化的数量  滑动区域的大小为 vItem 高度 cellHeight*vItems.Length
    /// </summary>
    public int initItemNum = 200;
    /// <summary>
    /// 屏幕上显示的rItems 数量，比实际显示的多一个，rItem>=1
    /// </summary>
    private int realItemNum = 7;
    /// <summary>
    /// Item 高度 每隔的距离 = cellHeight = itemHeight + 5;
    /// </summary>
    private int itemHeight = 44;
    /// <summary>
    /// Width given to every placeholder; the column layout uses only the height.
    /// </summary>
    private int itemWidth = 622;
    /// <summary>
    /// 实际显示的 vItem 数量
    /// </summary>
    private int showItemNum = 2;
    /*--------------------------------------------------------*/

    public UIScrollBar uiScrollBar;
    public EScrollView uiScrollView;
    public UIGrid uiGrid;
    public Transform itemsTf;
    public Transform itemHideNodeTf;
    
    public GameObject loadingObj;
    public GameObject contentObj;
    public RankTopGroupCtr rankTopGroupCtr;

    public UISprite flag_UISprite;
    public UISprite rewardTip_UISprite;

    /// <summary>
    /// The pooled rows; their id is rewritten to the data index each frame by UpdateVItem.
    /// </summary>
    RankItem[] items;
    /// <summary>
    /// Placeholders whose index is the rank order and whose y falls with the index; GetCenterId
    /// relies on that order.
    /// </summary>
    VItem[] vItems;

    bool showInIng = false;

    public SimpleBtn leagueBtn;
    public SimpleBtn countryBtn;
    public SimpleBtn worldBtn;

    /// <summary>
    /// 4 is league, 2 is region, 1 is world; LoadDataOver switches on the same values, and they are
    /// passed to the top group and CanGetReward.
    /// </summary>
    private int m_TypeId;

    private List<WeekScoreItem> itemDatas;
    /// <summary>
    /// Becomes true only in LoadDataOver while visible; it gates Update and the data binding in the
    /// tab handlers.
    /// </summary>
    private bool m_Valid = false;

    /// <summary>
    /// Must run before Enter or ShowIn, since the tab handlers, Update and CellHeight index vItems
    /// and items.
    /// </summary>
    public void Init()
    {
        float time = Time.realtimeSinceStartup;
        // 初始化vItem
        GameObject vItemP = ResourceMgr.Instance().M_ObjResourceMgr.m_VItem_Prefab;
        vItems = new VItem[initItemNum];
        for (int i = 0; i < initItemNum; i++)
        {
            // Each placeholder is parented under the hidden node and deactivated until Init_VItem
            // shows it; its id equals its array index.
            GameObject go = Instantiate(vItemP) as GameObject;
            Util3D.SetParent(this.itemHideNodeTf, go.transform);
            VItem vItem = go.GetComponent<VItem>();
            vItem.id = i;
            vItem.name = "vItem" + i;
            vItems[i] = vItem;
            vItems[i].width = itemWidth;
            vItems[i].height = itemHeight;
            vItems[i].gameObject.SetActiveRecursively(false);
        }
        // Gives every placeholder its column position so CellHeight spacing holds before any data
        // arrives.
        Layout();
        time = Time.realtimeSinceStartup;

        // 初始化rItem
        GameObject rItemP = ResourceMgr.Instance().M_ObjResourceMgr.m_RankItem_Prefab;
        items = new RankItem[realItemNum];
        for (int i = 0; i < realItemNum; i++)
        {
            // Rows sit under itemsTf, the space in which UpdateVItem measures the viewport, and
            // stay hidden until Init_RItem.
            GameObject go = Instantiate(rItemP) as GameObject;
            RankItem rItem = go.GetComponent<RankItem>();
            rItem.id = i;
            items[i] = rItem;
            Util3D.SetParent(itemsTf, go.transform);
            Util3D.SetItemVisible(go, false);
        }

        leagueBtn.Callback_TouchDown = OnLeague;
        countryBtn.Callback_TouchDown = OnRegion;
        worldBtn.Callback_TouchDown = OnWorld;
    }

    public override bool IOnBackHide()
    {
        HideOut(0.5f);
        return true;
    }

    public void ShowIn(float duration)
    {
        this.startPot.Set(0f, 0f, 0f);
        this.endPot.Set(0f, 500f, 0f);
        if (this.m_ShowInSequence == null)
        {
            this.m_ShowInSequence = DOTween.Sequence().SetAutoKill(false).Append(MoveIn(duration)).OnComplete(ShowOver);
        }
        else
        {
            this.m_ShowInSequence.Restart(true);
        }
        Vector3 localPositon = new Vector3(0f, 500f, 0);
        this.transform.localPosition = localPositon;

        m_IsVisible = true;
        showInIng = true;

        // The rank request goes out while the panel is still sliding in.
        Enter();

        SoundManager.Instance().PlaySound2D(13, 1.0f);
    }

    public void HideOut(float duration)
    {
        this.endPot.y = 500;
        if (this.m_HideOutSequence == null)
        {
            this.m_HideOutSequence = DOTween.Sequence().SetAutoKill(false).Append(MoveOut(duration)).OnComplete(HideOver);
        }
        else
        {
            this.m_HideOutSequence.Restart(true);
        }
        Vector3 localPositon = new Vector3(0f, 0f, 0f);
        this.transform.localPosition = localPositon;
    }

    public override void ShowOver()
    {
        base.ShowOver();
        showInIng = false;
    }

    public override void HideOver()
    {
        M_Showing = false;
        Util3D.SetItemVisible(this, false);
        m_IsVisible = false;
    }

    public override bool CanNextPanelShow()
    {
        return (!showInIng);
    }

    public void OnClose()
    {
        GameMgr.Instance().M_MenuSceneCtr.OnBack();
        AudioManager.PlaySound_Btn();
    }
    /// <summary>
    /// 0 is league, 1 is country, 2 is world; exactly one button turns yellow.
    /// </summary>
    private void LightBtn(int id)
    {
        leagueBtn.bg_UISprite.spriteName = (id == 0) ? "Yellow_BTN_bg" : "Gray_BTN_bg";
        countryBtn.bg_UISprite.spriteName = (id == 1) ? "Yellow_BTN_bg" : "Gray_BTN_bg";
        worldBtn.bg_UISprite.spriteName = (id == 2) ? "Yellow_BTN_bg" : "Gray_BTN_bg";
    }

    public void OnLeague()
    {
        // The preset count is only a default; once data is valid it is replaced by the clamped
        // list size.
        showItemNum = 2;
        m_TypeId = 4;
        LightBtn(0);
        if (m_Valid)
        {
            RankData data = GameData.Instance().netData.rankData;
            itemDatas = data.cur_leagueLv_Statis.items;
            // Clamping caps the rows at the placeholder count: 350 entries with 200 placeholders
            // show 200, and an empty list shows none.
            showItemNum = Mathf.Clamp(itemDatas.Count, 0, initItemNum);
            ShowItems();
            UpdateUI_Tip();
        }
        // Runs even without data so the header shows its placeholder text.
        rankTopGroupCtr.UpdateUI(m_TypeId, m_Valid);

        Flurry.Statis_Rank_Click(m_TypeId);
    }

    public void OnRegion()
    {
        showItemNum = 20;
        m_TypeId = 2;
        LightBtn(1);
        if (m_Valid)
        {
            RankData data = GameData.Instance().netData.rankData;
            itemDatas = data.cur_region_Statis.items;
            showItemNum = Mathf.Clamp(itemDatas.Count, 0, initItemNum);
            ShowItems();
            UpdateUI_Tip();
        }
        rankTopGroupCtr.UpdateUI(m_TypeId, m_Valid);

        Flurry.Statis_Rank_Click(m_TypeId);
    }

    public void OnWorld()
    {
        // Same flow as OnLeague, with the world list and type 1.
        showItemNum = initItemNum;
        m_TypeId = 1;
        LightBtn(2);
        if (m_Valid)
        {
            RankData data = GameData.Instance().netData.rankData;
            itemDatas = data.cur_world_Statis.items;
            Debug.Log(" on World curworlItems=" + itemDatas.Count);
            showItemNum = Mathf.Clamp(itemDatas.Count, 0, initItemNum);
            ShowItems();
            UpdateUI_Tip();
        }
        rankTopGroupCtr.UpdateUI(m_TypeId, m_Valid);

        Flurry.Statis_Rank_Click(m_TypeId);
    }

    private void UpdateUI_Tip()
    {
        bool canGetReward = GameData.Instance().netData.rankData.CanGetReward(m_TypeId);
        Util3D.SetItemVisible(rewardTip_UISprite, canGetReward);
    }

    /// <summary>
    /// Placeholders are toggled first so the scroll bounds match the entry count, then rows, then
    /// the scroll view recomputes its scrollbars and resets its position.
    /// </summary>
    private void ShowItems()
    {
        Debug.Log(" show items num=" + showItemNum);
        Init_VItem();
        Init_RItem();

        uiScrollView.movement = UIScrollView.Movement.Vertical;
        uiScrollView.UpdateScrollbars();
        uiScrollView.ResetPosition();
    }

    void Update()
    {
        if (!m_Valid)
        {
            return;
        }
        UpdateVItem();
    }

    /// <summary>
    /// Orders two placeholder transforms by VItem id, so a sort by this comparer yields index
    /// order.
    /// </summary>
    private static int CompareFunc(Transform atf, Transform btf)
    {
        VItem avItem = atf.GetComponent<VItem>();
        VItem bvItem = btf.GetComponent<VItem>();

        return avItem.id.CompareTo(bvItem.id);
    }

    /// <summary>
    /// Stacks placeholders from y 135 downward one CellHeight apart: with 49 per cell, index 0 is
    /// at 135, 1 at 86 and 2 at 37.
    /// </summary>
    void Layout()
    {
        float y = 135f;
        for (int i = 0; i < vItems.Length; i++)
        {
            Transform tf = vItems[i].transform;
            Vector3 localPos = new Vector3(0, y, tf.localPosition.z);
            tf.localPosition = localPos;

            y -= CellHeight;
        }
    }

    /// <summary>
    /// Only the first showItemNum placeholders are activated and restacked, so the scrollable
    /// content ends at the last shown entry.
    /// </summary>
    void Init_VItem()
    {
        float y = 135f;
        for (int i = 0; i < vItems.Length; i++)
        {
            if (i < showItemNum)
            {
                Util3D.SetItemVisible(vItems[i], true);

                Transform tf = vItems[i].transform;
                Vector3 localPos = new Vector3(0, y, tf.localPosition.z);
                tf.localPosition = localPos;

                y -= CellHeight;
            }
            else
            {
                vItems[i].gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Rows beyond the entry count stay hidden; a league list of 3 shows 3 of the 7 pooled rows.
    /// </summary>
    void Init_RItem()
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (i < showItemNum)
            {
                Util3D.SetItemVisible(items[i], true);
            }
            else
            {
                Util3D.SetItemVisible(items[i], false);
            }
        }
    }

    void UpdateVItem()
    {
        // The panel corners are moved into itemsTf space so they compare directly with placeholder
        // y values; corners 0 and 2 are opposite corners, giving the viewport centre.
        Vector3[] corners = uiScrollView.panel.worldCorners;
        for (int i = 0; i < 4; i++)
        {
            Vector3 v = corners[i];
            v = itemsTf.InverseTransformPoint(v);
            corners[i] = v;
        }
        Vector3 centerPot = Vector3.Lerp(corners[0], corners[2], 0.5f);

        int centerId = Mathf.Clamp(GetCenterId(centerPot), 0, vItems.Length - 1);

        // Starts up to 4 cells above the centre and steps down past placeholders whose bottom edge
        // lies above the top edge. With the top edge at 100 and firstId 0, cell 0 at 135 has
        // bottom 113 and is skipped, while cell 1 at 86 has bottom 64, so firstId stops at 1.
        int firstId = Mathf.Clamp(centerId - 4, 0, centerId);
        for (int i = 0; i < 4; i++)
        {
            if ((vItems[firstId].transform.localPosition.y - itemHeight * 0.5f) > corners[2].y)
            {
                firstId++;
            }
            else
            {
                break;
            }
        }

        if (firstId > centerId)
        {
            firstId = centerId;
        }

        int firstVItemId = Mathf.Clamp(firstId, 0, vItems.Length - 1);
        // The end is exclusive and capped at the array length; near the end the window is pulled
        // back to full size, so a first of 196 with 200 placeholders becomes 193 to 200.
        int lastVItemId = Mathf.Clamp(firstVItemId + realItemNum, 0, vItems.Length);

        if ((lastVItemId - firstVItemId) < realItemNum)
        {
            firstVItemId = lastVItemId - realItemNum;
        }

        // Indexes at or beyond showItemNum are not bound, which leaves those rows hidden. The slot
        // is the offset from the window start, at most 6, and the row id is set to the rank index
        // before UpdateUI because RankItem reads it for badges and stripes.
        for (int i = firstVItemId; i < lastVItemId; i++)
        {
            if (i < showItemNum)
            {
                int id = i - firstVItemId;

                if (id > (items.Length - 1))
                {
                    id = items.Length - 1;
                }
                items[id].id = i;
                items[id].UpdateUI(itemDatas[i]);
                items[id].transform.localPosition = vItems[i].transform.localPosition;
            }
        }
    }

    /// <summary>
    /// Spacing between placeholder centres, 44 + 5 = 49; it reads vItems[0], so Init must have run.
    /// </summary>
    private float CellHeight
    {
        get
        {
            return vItems[0].height + 5f;
        }
    }

    /// <summary>
    /// Binary search over placeholders whose y falls as the index rises: it returns the first
    /// probed cell within one CellHeight of the target, otherwise the last probed index, which the
    /// caller clamps.
    /// </summary>
    public int GetCenterId(Vector3 centerPot)
    {
        int begin = 0;
        int end = vItems.Length - 1;
        int center = 0;
        while (begin <= end)
        {
            center = begin + ((end - begin) >> 1);
            if (Mathf.Abs(vItems[center].transform.localPosition.y - centerPot.y) <= CellHeight)
            {
                return center;
            }
            else if (vItems[center].transform.localPosition.y < centerPot.y)
            {
                end = center - 1;
            }
            else
            {
                begin = center + 1;
            }
        }
        return center;
    }

    public void Enter()
    {
        // Both flags are cleared before the request so old rank data is not drawn; with m_Valid
        // false, OnLeague only sets the highlight and the header.
        m_Valid = false;
        GameData.Instance().netData.rankData.valid = false;
        NetMgr.Instance().RankRequest();

        Util3D.SetItemVisible(this, true);
        Util3D.SetItemVisible(contentObj, false);
        Util3D.SetItemVisible(loadingObj, true);
        Util3D.SetItemVisible(rewardTip_UISprite, false);
        OnLeague();
        uiScrollBar.alpha = 1;
        rankTopGroupCtr.UpdateUI(m_TypeId, m_Valid);
    }
    public void LoadDataOver()
    {
        // A reply that arrives after the panel is hidden is ignored; the next Enter requests
        // again.
        if (!m_IsVisible)
        {
            return;
        }

        // Re-runs the handler for the open tab so its list, row count and reward tip are drawn now
        // that data exists.
        m_Valid = true;
        Util3D.SetItemVisible(contentObj, true);
        Util3D.SetItemVisible(loadingObj, false);
        UpdateUI_Flag();
        switch (m_TypeId)
        {
            case 4:
                OnLeague();
                break;
            case 2:
                OnRegion();
                break;
            case 1:
                OnWorld();
                break;
        }
    }
    private void UpdateUI_Flag()
    {
        int region = GameData.Instance().playerData.region;
        flag_UISprite.spriteName = CountryData.GetIconNameById(region);
    }
}
