/*
 * Drives a scrolling achievements panel that shows a long list with only six real AchItem rows.
 * Init builds 60 hidden VItem placeholders and the six-row pool. ShowIn plays a reusable DOTween
 * slide, lays the first 42 placeholders out in a column and scrolls to the first rewardable
 * achievement. Every frame Update finds which placeholders sit under the visible area and moves
 * the six rows onto them, rebinding each row to the achievement with the same index. The showInIng
 * flag blocks the next panel until the slide-in ends, and Init must run before ShowIn or Update
 * use the arrays.
 */
using System;
using System.Linq;
using UnityEngine;
using DG.Tweening;

//AchGroupCtr
public class AchGroupCtr : DoTweenAnimationPanel
{
    public UIScrollBar uiScrollBar;
    public EScrollView uiScrollView;
    public UIGrid uiGrid;

    public Transform itemsTf;
    public Transform itemHideNodeTf;
    /// <summary>
    /// Number of placeholders Init creates; it bounds every placeholder index used in UpdateVItem.
    /// </summary>
    public int initItemNum = 60;
    /// <summary>
    /// Size of the recycled AchItem pool; UpdateVItem tries to keep this many consecutive
    /// placeholder slots covered.
    /// </summary>
    private int realItemNum = 6;
    /// <summary>
    /// Only placeholders with an index below this are laid out and given data; the rest stay
    /// inactive.
    /// </summary>
    private int showItemNum = 42;
    /// <summary>
    /// Row height without spacing; UpdateVItem and Loc use half of it as the offset from a row's
    /// position to its edge.
    /// </summary>
    private int itemHeight = 80;
    private int span = 5;

    private AchItem[] items;

    private VItem[] vItems;

    private Achievement[] achs;

    private UIPanel scrollViewPanel;

    /// <summary>
    /// True from ShowIn until the slide-in completes in ShowOver.
    /// </summary>
    private bool showInIng = false;

    void Start()
    {
        scrollViewPanel = uiScrollView.transform.GetComponent<UIPanel>();
    }

    public void Init()
    {
        // The achievement array is fetched once here, and UpdateVItem binds rows from this
        // reference.
        achs = AchievementMgr.Instance().achs;

        GameObject vItemPrefab = ResourceMgr.Instance().M_ObjResourceMgr.m_VItem_Prefab;

        // Placeholders are parked under the hidden node and deactivated; Init_VItem later
        // re-parents the first showItemNum of them into the list.
        vItems = new VItem[initItemNum];
        for (int i = 0; i < initItemNum; i++)
        {
            GameObject item = (GameObject)GameObject.Instantiate(vItemPrefab);
            Util3D.SetParent(itemHideNodeTf, item.transform);

            VItem vItem = item.GetComponent<VItem>();
            vItem.id = i;
            vItem.name = "vItem" + i;
            item.GetComponent<VItem>().height = itemHeight;
            vItem.width = 662;
            vItems[i] = vItem;
            vItems[i].gameObject.SetActiveRecursively(false);
        }


        GameObject achItemPrefab = ResourceMgr.Instance().M_ObjResourceMgr.m_AchItem_Prefab;

        // Real rows are also parked hidden until Init_RItem shows them.
        items = new AchItem[realItemNum];

        for (int i = 0; i < realItemNum; i++)
        {
            GameObject item = (GameObject)GameObject.Instantiate(achItemPrefab);

            AchItem achItem = item.GetComponent<AchItem>();
            achItem.id = i;
            items[i] = achItem;
            Util3D.SetParent(itemHideNodeTf, item.transform);
            Util3D.SetItemVisible(item, false);
        }
    }

    public override bool IOnBackHide()
    {
        HideOut(0.5f);
        return true;
    }

    public void ShowIn(float duration)
    {
        startPot.Set(0, 0, 0);
        endPot.Set(0, 500, 0);

        // The sequence is built once with auto-kill off, so later calls restart it and
        // OnComplete(ShowOver) fires on every show.
        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DOTween.Sequence();
            m_ShowInSequence.Append(MoveIn(duration)).SetAutoKill(false).OnComplete(ShowOver);
        }
        else
        {
            m_ShowInSequence.Restart(true);
        }
        // The panel is placed at y 500 before the move-in tween plays.
        Vector3 firstPot = new Vector3(0, 500, 0);
        gameObject.transform.localPosition = firstPot;

        Util3D.SetItemVisible(this, true);

        uiScrollBar.alpha = 1;

        //更新成就
        AchievementMgr.Instance().CheckOwnNum();
        
        // Runs after CheckOwnNum, so the rows are bound to refreshed achievement state.
        ShowItems();

        m_IsVisible = true;

        // Cleared in ShowOver; while it is set, CanNextPanelShow returns false.
        showInIng = true;

        SoundManager.Instance().PlaySound2D(13);
    }

    public void HideOut(float duration)
    {
        // Mirrors ShowIn: endPot.y is 500 for MoveOut and the panel starts at y 0, and HideOver
        // hides it once the sequence ends.
        endPot.y = 500;

        if (m_HideOutSequence == null)
        {
            m_HideOutSequence = DOTween.Sequence();
            m_HideOutSequence.Append(MoveOut(duration)).SetAutoKill(false).OnComplete(HideOver);
        }
        else
        {
            m_HideOutSequence.Restart(true);
        }

        Vector3 firstPot = new Vector3(0, 0, 0);
        gameObject.transform.localPosition = firstPot;
    }

    public override void ShowOver()
    {
        base.ShowOver();

        // Bounds are recomputed from the placeholders, inactive ones included, after the panel
        // stops moving, and then the scrollbars are synced to them.
        uiScrollView.ReCalBounds();

        uiScrollView.UpdateScrollbars();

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
        GameMgr.Instance().M_MenuSceneCtr.OnBack();
        AudioManager.PlaySound_Btn();
    }

    private void ShowItems()
    {
        //Drag movement mode
        uiScrollView.movement = UIScrollView.Movement.Vertical;

        //一定要在此处调用，否则列表位置会很锌
        uiScrollView.ResetPosition();

        // Order matters: the view is reset first, then placeholders are laid out and rows shown,
        // and only then does Loc read a placeholder's position to scroll to it.
        Init_VItem();

        Init_RItem();

        Loc2FirstUnlockAch();
    }

    void Update()
    {
        UpdateVItem();
    }

    static int CompareFunc(Transform atf, Transform btf)
    {
        VItem a = atf.GetComponent<VItem>();
        VItem b = btf.GetComponent<VItem>();
        return a.id.CompareTo(b.id);
    }

    /// <summary>
    /// 初始化 显示内容数 个 虚拟物件
    /// </summary>
    private void Init_VItem()
    {
        float curY = 0;

        for (int i = 0; i < vItems.Length; i++)
        {
            VItem vitem = vItems[i];

            if (i < showItemNum)
            {
                Util3D.SetParent(itemsTf.transform, vitem.transform);
                Util3D.SetItemVisible(vitem, true);

                Transform vtf = vitem.transform;
                Vector3 localPot = new Vector3(0, curY, vtf.localPosition.z);
                vtf.localPosition = localPot;
                // Placeholder i gets y = -i × 85 in itemsTf space, keeping its current z; for
                // example, index 3 sits at -255.
                curY -= ItemHeight;
            }
            else
            {
                // Placeholders 42 to 59 stay inactive.
                vItems[i].gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// 初始化 显示内容数 个 真实物件
    /// </summary>
    private void Init_RItem()
    {
        for (int i = 0; i < items.Length; i++)
        {
            AchItem item = items[i];

            // With six rows and showItemNum at 42, every row becomes visible; the comparison only
            // matters if the pool grew past showItemNum.
            Util3D.SetItemVisible(item, (i < showItemNum));
        }
    }

    private void UpdateVItem()
    {
        // Works in itemsTf local space: the panel's world corners are converted there, corner 0
        // being bottom-left and corner 2 top-right, so their midpoint is the view's center.
        Vector3[] corners = uiScrollView.panel.worldCorners;
        for (int j = 0; j < 4; ++j)
        {
            Vector3 v = corners[j];
            v = itemsTf.InverseTransformPoint(v);
            corners[j] = v;
        }

        Vector3 centerPot = Vector3.Lerp(corners[0], corners[2], 0.5f);
        
        //真实的索引号
        int realID = Mathf.Clamp(GetCenterId(centerPot), 0, vItems.Length - 1);

        //zeroRealID 考虑 上下 区域个数
        int zeroRealID = Mathf.Clamp(realID - 4, 0, realID);

        //循环 得到的位置  区域底部 满足条件的为显示区域 的第一个物件
        for (int k = 0; k < 4; ++k)
        {
            // Starting up to four rows before the center row, this steps forward while a row's
            // bottom edge (y minus 40) is still above the view's top. Example: with the top at
            // -200, rows 0 and 1 have bottoms at -40 and -125, both above, but row 2's bottom is
            // at -210, so the start becomes 2.
            float yPos = vItems[zeroRealID].transform.localPosition.y - itemHeight * 0.5f;
            if (yPos > corners[2].y)
            {
                zeroRealID++;
            }
            else
            {
                break;
            }
        }

        // The start may not pass the center row.
        if (zeroRealID > realID)
        {
            zeroRealID = realID;
        }
        int fixZeroRealID = Mathf.Clamp(zeroRealID, 0, vItems.Length - 1);
        //最大 可使用 maxRealID
        int fixMaxRealID = Mathf.Clamp(fixZeroRealID + realItemNum, 0, vItems.Length);

        // If fewer than six slots remain after the start, the start is pulled back so the window
        // still spans six slots ending at the last placeholder.
        if (fixMaxRealID - fixZeroRealID < realItemNum)
        {
            fixZeroRealID = fixMaxRealID - realItemNum;
        }

        for (int i = fixZeroRealID; i < fixMaxRealID; i++ )
        {
            // Slots at or past showItemNum get no row, so a row mapped to one of them keeps its
            // previous data and position.
            if (i < showItemNum)
            {
                int leftID = i - fixZeroRealID;

                if (leftID > items.Length - 1)
                {
                    leftID = items.Length - 1;
                }

                // Row leftID takes slot i: it is tagged with i, bound to achs[i] and moved onto
                // that placeholder, which is how the six rows recycle as the window slides.
                items[leftID].id = i;

                items[leftID].UpdateUI(achs[i]);

                items[leftID].transform.localPosition = vItems[i].transform.localPosition;
            }
        }
    }

    /// <summary>
    /// Row pitch used for layout and search: 80 + 5 = 85.
    /// </summary>
    public int ItemHeight
    {
        get
        {
            return itemHeight + span;
        }
    }

    /// <summary>
    /// 二分查找 x离ID
    /// </summary>
    /// <param name="centerPot"></param>
    public int GetCenterId(Vector3 centerPot)
    {
        int left = 0;
        int right = Mathf.Min(showItemNum, vItems.Length) - 1;
        int mid = 0;
        while (left <= right)
        {
            mid = left + ((right - left) >> 1);

            float y = vItems[mid].transform.localPosition.y;

            if (Mathf.Abs(y - centerPot.y) <= ItemHeight)
            {
                return mid;
            }

            if (y < centerPot.y)
            {
                right = mid - 1;
            }
            else
            {
                left = mid + 1;
            }
        }
        return mid;
    }

    /// <summary>
    /// 定位到最先解锁成就的位置
    /// </summary>
    public void Loc2FirstUnlockAch()
    {
        int firstRewardAchID = AchievementMgr.Instance().GetFirstRewardAchId();

        // -1 means there is nothing to move to; larger ids are capped at 29 before Loc.
        if (firstRewardAchID != -1)
        {
            if (firstRewardAchID > 29)
            {
                firstRewardAchID = 29;
            }

            Loc(firstRewardAchID);
        }
    }

    /// <summary>
    /// Loc2FirstUnlockAch
    /// </summary>
    private void Loc(int id)
    {
        // Finds the scroll view position that brings placeholder id to the panel's top edge. The
        // world y gap between the top corner and the placeholder is added to the scroll view's
        // world position, converted into its parent's space and lowered by half a row pitch
        // (42.5).
        Bounds bounds = uiScrollView.bounds;

        Debug.Log(" bouns=" + bounds);

        Vector3[] corners = uiScrollView.panel.worldCorners;
        Vector3 topPot = corners[2];

        Vector3 itemPot = vItems[id].transform.position;
        Vector3 delta = topPot - itemPot;

        Vector3 svWorldPot = uiScrollView.transform.position;
        svWorldPot.y += delta.y;
        Vector3 svLocalPot = uiScrollView.transform.parent.InverseTransformPoint(svWorldPot);

        Debug.Log(" svWorldPot=" + svWorldPot + " svLocalPot=" + svLocalPot);
        svLocalPot.y -= ItemHeight * 0.5f;

        delta = svLocalPot - uiScrollView.transform.localPosition;

        // Long jumps happen instantly except for the last 300 units, which SpringPanel then
        // animates with strength 13 toward the rounded target; for example, a gap of 1000 moves
        // 700 at once.
        if (Mathf.Abs(delta.y) > 300)
        {
            if (delta.y > 300)
            {
                delta.y -= 300;
            }
            else if (delta.y < -300)
            {
                delta.y += 300;
            }
            uiScrollView.MoveRelative(delta);
        }

        svLocalPot.x = Mathf.Round(svLocalPot.x);
        svLocalPot.y = Mathf.Round(svLocalPot.y);

        SpringPanel.Begin(uiScrollView.gameObject, svLocalPot, 13f);
    }
}
