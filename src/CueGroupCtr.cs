/*
 * Shows the cue shop as a virtual scroll list. Init builds one hidden VCueItem placeholder per
 * cue, a small pool of real CueItem cards and one card back, and records where each cue type
 * begins. Init_VItem lays the placeholders and type titles out top to bottom. Every frame
 * UpdateVItem moves the pooled cards onto the placeholders nearest the view, copying data,
 * position and flip rotation. The four type tabs scroll to their title through Loc, while
 * UpdateUI_TypeBtn relights the tab whose section is in view; Init must run before Show, which
 * relies on the arrays Init fills.
 */
using UnityEngine;

/// <summary>
/// cue 组控制
/// </summary>
public class CueGroupCtr : MonoBehaviour
{

    public UIScrollView uiScrollView;

    public Transform itemNodeTf;

    /// <summary>
    /// One placeholder per cue, in the same order as showCueDatas. Only their positions and flip
    /// state are read; the visible content comes from cueItems.
    /// </summary>
    private VCueItem[] vItems;

    /// <summary>
    /// Pool of realItemNum cards that UpdateVItem reassigns each frame to the window of
    /// placeholders around the view.
    /// </summary>
    private CueItem[] cueItems;

    /// <summary>
    /// A single back face, so only one turned card can show its back at a time.
    /// </summary>
    private CueItemBack[] cueItemBacks;

    /// <summary>
    /// When set, ShowItemBack and ShowItemFront turn this item back to its front instead of
    /// flipping another.
    /// </summary>
    public VCueItem lastRotatingVCueItem;



    public CueTypeBtn coinTypeBtn;

    public CueTypeBtn gemTypeBtn;

    public CueTypeBtn boxTypeBtn;

    public CueTypeBtn countryTypeBtn;


    public CueTitleItem[] cueTitleItems;

    private UIPanel scrollViewPanel;


    /// <summary>
    /// Size of the card pool; UpdateVItem keeps its window at exactly this many entries.
    /// </summary>
    private int realItemNum = 5;

    private int realItemBackNum = 1;

    private int itemTitleHeight = 50;

    /// <summary>
    /// Raw card height. ItemHeight adds span to give the 101-unit step between placeholders, while
    /// UpdateVItem's edge test uses this raw value.
    /// </summary>
    private int itemHeight = 96;

    private int span = 5;

    /// <summary>
    /// 下一个type的cue id
    /// </summary>
    int[] diffTypeStartIds;

    /// <summary>
    /// 类型的总数
    /// </summary>
    private int diffTypeNum = 4;

    private CueData[] showCueDatas;

    /// <summary>
    /// With the defaults this is 50 + 5 = 55 units.
    /// </summary>
    public int ItemTitleHeight
    {
        get
        {
            return itemTitleHeight + span;
        }
    }

    public int ItemHeight
    {

        get
        {
            return itemHeight + span;
        }
    }


    /// <summary>
    /// -1 differs from every valid tab id, so the first UpdateUI_TypeBtn call always lights a tab.
    /// </summary>
    private int lastSelectedTypeId = -1;//记录选中的id
    private int selectedTypeId = 0;


    /// <summary>
    /// Reused by UpdateVItem for each card's Euler rotation instead of allocating a vector per card
    /// every frame.
    /// </summary>
    private Vector3 tmp = new Vector3();

    #region Init

    void Start()
    {
        coinTypeBtn.Callback_TouchDown = OnCoinType;
        gemTypeBtn.Callback_TouchDown = OnGemType;
        boxTypeBtn.Callback_TouchDown = OnBoxType;
        countryTypeBtn.Callback_TouchDown = OnCountryType;

        // Cached for ForceInvalide, so that call depends on Start having run.
        scrollViewPanel = uiScrollView.transform.GetComponent<UIPanel>();

    }

    /// <summary>
    /// Both run every frame: the card window follows scrolling, and the lit tab follows the section
    /// in view.
    /// </summary>
    void Update()
    {
        UpdateVItem();

        UpdateUI_TypeBtn();

    }

    public void ForceInvalide()
    {

        scrollViewPanel.SetDirty();
    }

    void UpdateDirty()
    {
    }

    public void OnCoinType()
    {
        LightBtn(0);

        selectedTypeId = 0;

        Loc();

        // Only the coin tab wires the scroll view tap to ShowItemFront. Gem and box clear it, and
        // the country tab leaves whatever was set before.
        UIMgr2D.Instance().shopPanelCtr.shopGroupCtr.scrollViewBtn.Callback_TouchDown = ShowItemFront;

    }

    public void OnGemType()
    {

        LightBtn(1);

        selectedTypeId = 1;

        Loc();

        UIMgr2D.Instance().shopPanelCtr.shopGroupCtr.scrollViewBtn.Callback_TouchDown = null;
    }

    public void OnBoxType()
    {
        LightBtn(2);

        selectedTypeId = 2;

        Loc();

        UIMgr2D.Instance().shopPanelCtr.shopGroupCtr.scrollViewBtn.Callback_TouchDown = null;
    }

    public void OnCountryType()
    {
        LightBtn(3);

        selectedTypeId = 3;

        Loc();
    }

    private void LightBtn(int id)
    {
        coinTypeBtn.OnLight(id == 0);

        gemTypeBtn.OnLight(id == 1);

        boxTypeBtn.OnLight(id == 2);

        countryTypeBtn.OnLight(id == 3);

    }

    /// <summary>
    /// Placeholders and titles are laid out before OnCoinType, because Loc reads the coin title's
    /// position to scroll there.
    /// </summary>
    public void Show()
    {
        Util3D.SetItemVisible(this, true);

        Init_VItem();

        OnCoinType();

        uiScrollView.movement = UIScrollView.Movement.Vertical;//对动上下滚动

        uiScrollView.UpdateScrollbars();

        uiScrollView.ResetPosition();

        UpdateTitle();
    }

    public void Hide()
    {
        Util3D.SetItemVisible(this, false);
    }

    /// <summary>
    /// 初始化 item ..数据是从dataMgr中获取
    /// </summary>
    public void Init(CueData[] datas)
    {
        // Every object is created here once; later scrolling only moves and refills them.
        int totalCueNum = datas.Length;

        cueItems = new CueItem[realItemNum];

        vItems = new VCueItem[totalCueNum];

        for (int i = 0; i < totalCueNum; i++)
        {
            GameObject obj = Instantiate(ResourceMgr.Instance().M_ObjResourceMgr.m_VCueItem_Prefab) as GameObject;
            VCueItem item = obj.GetComponent<VCueItem>();

            item.id = i;
            item.name = "item" + i;

            item.SetCueGroupCtr(this);

            vItems[i] = item;

            vItems[i].height = ItemHeight;

            Util3D.SetParent(itemNodeTf, obj.transform);

            Util3D.SetItemVisible(obj, false);

        }

        for (int i = 0; i < diffTypeNum; i++)
        {
            GameObject obj = Instantiate(ResourceMgr.Instance().M_ObjResourceMgr.m_VCueItem_Prefab) as GameObject;
            VCueItem item = obj.GetComponent<VCueItem>();

            item.id = i;
            item.name = "item" + i;

            item.SetCueGroupCtr(this);

            item.height = ItemTitleHeight;

            Util3D.SetParent(itemNodeTf, obj.transform);

            Util3D.SetItemVisible(obj, false);

        }

        for (int i = 0; i < realItemNum; i++)
        {
            GameObject obj = Instantiate(ResourceMgr.Instance().M_ObjResourceMgr.m_CueItem_Prefab) as GameObject;

            CueItem cdata = obj.GetComponent<CueItem>();
            cdata.SetCueGroupCtr(this);

            cueItems[i] = cdata;

            Util3D.SetParent(itemNodeTf, obj.transform);
            
            Util3D.SetItemVisible(obj, false);

        }

        cueItemBacks = new CueItemBack[realItemBackNum];

        for (int i = 0; i < realItemBackNum; i++)
        {
            GameObject obj = Instantiate(ResourceMgr.Instance().M_ObjResourceMgr.m_CueItemBack_Prefab) as GameObject;

            CueItemBack cdata = obj.GetComponent<CueItemBack>();
            cdata.name = "back" + i;
            cueItemBacks[i] = cdata;
            cdata.SetCueGroupCtr(this);

            Util3D.SetParent(itemNodeTf, obj.transform);

            Util3D.SetItemVisible(obj, false);


        }

         diffTypeStartIds = new int[diffTypeNum];
        int lastDiffType = -1;

        showCueDatas = new CueData[totalCueNum];

        // The data must arrive grouped by m_Type with at most diffTypeNum runs, since j indexes a
        // four-slot array. For types [0,0,1,1,1,2,3] the starts become [0,2,5,6].
        for (int i = 0, j = 0; i < totalCueNum; i++)
        {
            showCueDatas[i] = datas[i];

            if (lastDiffType != datas[i].m_Type)
            {
                lastDiffType = datas[i].m_Type;
                diffTypeStartIds[j++] = i;
            }
        }
    }

    /// <summary>
    /// Lays titles and placeholders downward from y=0. A title sits at startPos, its first item
    /// half a title plus half an item lower, and each later item one ItemHeight lower. With the
    /// defaults the first title is at 0, its first cue at -78 and the next at -179. Each
    /// placeholder is then shown and reset, and the card back starts hidden.
    /// </summary>
    public void Init_VItem()
    {
        float startPos = 0;
        for (int i = 0, j = 0; i < vItems.Length; i++)
        {

            // Titles are matched by walking diffTypeStartIds in step with i, so the starts must be
            // ascending, as Init records them.
            if (j < diffTypeStartIds.Length && diffTypeStartIds[j] == i)
            {
                Transform itemTf = cueTitleItems[j].transform;
                Vector3 posVec = new Vector3(0, startPos, itemTf.localPosition.z);
                itemTf.localPosition = posVec;
                startPos -= ItemTitleHeight * 0.5f + ItemHeight * 0.5f;
                Debug.Log(" ****************** difftypestart ids : j=" + j + " value=" + diffTypeStartIds[j]);

                Util3D.SetItemVisible(cueTitleItems[j], true);
                j++;

            }

            Transform itemTf2 = vItems[i].transform;
            Vector3 posVec2 = new Vector3(0, startPos, itemTf2.localPosition.z);
            itemTf2.localPosition = posVec2;
            startPos -= ItemHeight;

            Util3D.SetItemVisible(vItems[i], true);

            vItems[i]._Reset();
        }

        Util3D.SetItemVisible(cueItemBacks[0],false);

        UpdateVItem();
    }


    /// <summary>
    /// 只有主循环数据根据虚拟列表物体更新 , 虚拟列表不再更新.减少乱序 , 可以实现滚动可见
    /// </summary>
    private void UpdateVItem()
    {
        //修改坐标点为本地坐标点 , wrap中坐标下的中心坐标与  panel.worldConners中世界坐标引起的
        Vector3[] conerConners = uiScrollView.panel.worldCorners;

        // The corners are converted into itemNodeTf space so they compare directly with the
        // placeholders' local positions. Corner 0 is bottom-left and corner 2 top-right, so their
        // midpoint is the view centre.
        for (int i = 0; i < 4; i++)
        {
            Vector3 pot = conerConners[i];

            pot = itemNodeTf.InverseTransformPoint(pot);
            conerConners[i] = pot;

        }
        Vector3 centerPot = Vector3.Lerp(conerConners[0], conerConners[2], 0.5f);

        // GetCenterId can return an unmatched probe, so the result is clamped into the list.
        int centerItemId = Mathf.Clamp(GetCenterId(centerPot), 0, vItems.Length - 1);
        //越界问题

        int downPageOffsetCount = 4;

        // Starts up to four items above the centre, then skips forward past any item whose bottom
        // edge is above the view's top. The window thus begins at the first item reaching into
        // view, but never past the centre.
        int startItemId = Mathf.Clamp(centerItemId - downPageOffsetCount, 0, centerItemId);
        for (int i = 0; i < downPageOffsetCount; i++)
        {
            if (vItems[startItemId].transform.localPosition.y - itemHeight * 0.5f > conerConners[2].y)
            {
                startItemId++;
            }
            else
            {

                break;
            }
        }
        if (startItemId > centerItemId)
        {
            startItemId = centerItemId;
        }
        startItemId = Mathf.Clamp(startItemId, 0, vItems.Length - 1);

        // Near the list end the window is pulled back to keep realItemNum cards. With 20 cues and
        // a start of 17, endId clamps to 20 and the start becomes 15.
        int endId = Mathf.Clamp(startItemId + realItemNum, 0, vItems.Length);

        if (endId - startItemId < realItemNum)
        {
            startItemId = endId - realItemNum;

        }

        for (int i = startItemId; i < endId; i++)
        {
            // Pooled card k always shows item startItemId + k, so cards are reassigned in place as
            // the window slides.
            int mainItemIndex = i - startItemId;

            cueItems[mainItemIndex].id = i;

            cueItems[mainItemIndex].UpdateUI(showCueDatas[i]);

            cueItems[mainItemIndex].transform.localPosition = vItems[i].transform.localPosition;

            VCueItem vItem = vItems[i];

            // The placeholder's flip angle is copied onto the card as a rotation about the x axis.
            tmp.Set(vItem.rotate, 0, 0);
            cueItems[mainItemIndex].transform.rotation = Quaternion.Euler(tmp);
            if (vItem.showBacking)
            {
                // Between 90 and 270 degrees the card faces away, so the back is shown over it. If
                // several backing items fall in the window, the last one processed decides.
                if (vItem.rotate > 90 && vItem.rotate < 270)
                {
                    Util3D.SetItemVisible(cueItemBacks[0], true);

                }
                else
                {
                    Util3D.SetItemVisible(cueItemBacks[0], false);

                }
                cueItemBacks[0].id = i;
                cueItemBacks[0].transform.rotation = Quaternion.Euler(tmp);
                cueItemBacks[0].transform.localPosition = vItem.transform.localPosition;

                cueItemBacks[0].UpdateUI(showCueDatas[i]);
            }
        }

    }

    /// <summary>
    /// Binary search over the placeholders, whose y falls as the index grows, so a y below the
    /// centre sends the search to lower indices. It returns the first probe within one ItemHeight
    /// of the centre, or the last probe when none is; the caller clamps that result.
    /// </summary>
    public int GetCenterId(Vector3 centerPot)
    {
        int startId = 0;
        int endId = vItems.Length - 1;

        int mid = 0;
        while (startId <= endId)
        {
            mid = startId + ((endId - startId) >> 1);

            if (Mathf.Abs(vItems[mid].transform.localPosition.y - centerPot.y) <= ItemHeight)
            {
                return mid;
            }

            if (vItems[mid].transform.localPosition.y < centerPot.y)
            {
                endId = mid - 1;
            }
            else
            {
                startId = mid + 1;
            }
        }
        return mid;

 
    }



    /// <summary>
    /// 定位到coin 的类型
    /// </summary>
    private void Loc()
    {
        // Scrolls the list so the title of selectedTypeId comes to the top of the view.
        Bounds bounds = uiScrollView.bounds;
        Debug.Log(" bouns=" + bounds);
        Vector3[] conerConners = uiScrollView.panel.worldCorners;


        //计算偏移量
        Vector3 topPot = conerConners[2];
        Vector3 coinPot = cueTitleItems[selectedTypeId].transform.position;

        // The distance that brings the chosen type's title to the view's top corner; the scroll
        // view is shifted by it, then by half a title height.
        Vector3 alertVec = topPot - coinPot;//能拨动的距离

        Vector3 svWorldPot = uiScrollView.transform.position;

        svWorldPot.y += alertVec.y;

        Vector3 svLocalPot = uiScrollView.transform.parent.InverseTransformPoint(svWorldPot);
        Debug.Log(" svWorldPot=" + svWorldPot + " svLocalPot=" + svLocalPot);

        // Lowering the target by half a title moves the title's top edge, rather than its centre,
        // to the top of the view.
        svLocalPot.y -= ItemTitleHeight * 0.5f;

        alertVec = svLocalPot - uiScrollView.transform.localPosition;


        float diffY = Mathf.Abs(alertVec.y);
        // Long distances are jumped at once, leaving only 300 units for the spring. An offset of
        // 1000 moves 700 immediately, and the spring covers the last 300.
        if (diffY > 300)
        {

            if (alertVec.y > 300)
            {
                alertVec.y -= 300;
            }
            else if (alertVec.y < -300)
            {
                alertVec.y += 300;
            }
            uiScrollView.MoveRelative(alertVec);
        }

        svLocalPot.x = Mathf.Round(svLocalPot.x);
        svLocalPot.y = Mathf.Round(svLocalPot.y);

        SpringPanel.Begin(uiScrollView.gameObject, svLocalPot, 13f);

    }

    private void UpdateUI_TypeBtn()
    {
        Vector3[] conerConers = uiScrollView.panel.worldCorners;

        Vector3 bottomPot = itemNodeTf.InverseTransformPoint(conerConers[0]);

        for (int i = 0; i < cueTitleItems.Length; i++)
        {
            // Scans the titles from last to first; the first one above the view's bottom corner
            // marks the lit type, so the tab follows scrolling.
            Vector3 pot = cueTitleItems[4 - i - 1].transform.localPosition;
            if (pot.y > bottomPot.y)
            {
                // If no title lies above the bottom corner, selectedTypeId keeps its last value,
                // such as one set by a tab press.
                selectedTypeId = 3 - i;//0 ,1 ,2 ,3
                break;
            }
        }

        // The tabs are relit only when the section changes, not on every frame.
        if (lastSelectedTypeId != selectedTypeId)
        {
            LightBtn(selectedTypeId);


        }


        lastSelectedTypeId = selectedTypeId;
    }

    #endregion
    /// <summary>
    /// Flips item id to its back only when no item is currently turned. Otherwise the turned one
    /// goes back to its front and id is ignored, so a tap first closes an open card; both turns
    /// last 0.5.
    /// </summary>
    public void ShowItemBack(int id)
    {
        if (lastRotatingVCueItem != null)
        {
            lastRotatingVCueItem.Rotating_ShowFront(0.5f);
        }
        else
        {
            vItems[id].Rotating_ShowBack(0.5f);
        }
    }

    public void ShowItemFront()
    {
        if (lastRotatingVCueItem != null)
        {
            lastRotatingVCueItem.Rotating_ShowFront(0.5f);
        }
    }

    /// <summary>
    /// Recounts cues per type, then refreshes every title so each shows the current counts.
    /// </summary>
    private void UpdateTitle()
    {
        CueData.StatisNum(); //统计个数

        for (int i = 0; i < cueTitleItems.Length; i++)
        {
            cueTitleItems[i].UpdateUI();
        }

    }

    /// <summary>
    /// 外部调用更新界面..主场景
    /// </summary>
    public void UpdateUI_Out()
    {
        UpdateTitle();
    }



}
