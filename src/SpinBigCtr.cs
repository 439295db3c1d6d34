/*
 * Runs the cue-ball spin pad: the small SpinCtr opens the enlarged SpinBigCtr, whose point the
 * player taps or drags within radius r. The offset divided by r gives spx and spy, which
 * SpinCtr.UpdateSpin passes to the play scene, and a small point mirrors the offset scaled by s.
 * MoveIn and MoveOut tween the pad between the small control and full size, and moving blocks new
 * shows and touch-ups mid-tween. In network matches showing and closing are sent to the opponent,
 * whose adjustments are eased in each frame toward target_Spx and target_Spy.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 拨杆
/// </summary>
public class SpinBigCtr : MonoBehaviour
{

    public SpinCtr spinCtr;

    public UISprite smallSpin_UISprite;
    public UISprite smallSpinPoint_UISprite;

    public UISprite spin_UISprite;
    public UISprite spinPoint_UISprite;
    public UISprite bg_UISprite;

    private float r = 100;
    private float s = 1;//小拨缩放系数

    private Vector3 spanVec = Vector3.zero;//移动差值

    private float spinW = 100;
    private float smallSpinW = 100;

    private float spx = 1;
    private float spy = 1;

    private bool moving = false;

    /// <summary>
    /// Set only by network adjustments; while true, Update eases the point toward the target
    /// values.
    /// </summary>
    private bool smoothToTargetSp = false;
    private float target_Spx = 0;
    private float target_Spy = 0;
    void Awake()
    {
        //大圈w
        spinW = spin_UISprite.width;
        smallSpinW = smallSpin_UISprite.width;
        s = smallSpinW / spinW;

        // The limit leaves a 20-unit margin inside each edge of the pad, so a 240-wide pad gives r
        // = 100.
        r = (spinW - 40) * 0.5f;
    }

    void Start()
    {

    }


    void Update()
    {
        Update_SmoothToTargetSp();
    }

    public void _Reset()
    {
        spinPoint_UISprite.transform.localPosition = Vector3.zero;

        smallSpinPoint_UISprite.transform.localPosition = Vector3.zero;

        spanVec = Vector3.zero;

        spx = 0;
        spy = 0;
        smoothToTargetSp = false;
        moving = false;


    }

    /// <summary>
    /// 拖拽拨杆
    /// </summary>
    /// <param name="delta"></param>
    void OnDrag(Vector2 delta)
    {
        if (!GameMgr.Instance().M_PlaySceneCtr.poolCtr.CanResponsePlayUIEvent())
        {

            return;
        }
        // Deltas accumulate in spanVec, and a step that would leave the radius-r circle is undone
        // entirely, so the point stops at its last inside position. With r=100, (90,40) plus
        // (10,10) gives (100,50), whose squared length 12500 exceeds 10000, so it reverts to
        // (90,40).
        spanVec.x += delta.x;
        spanVec.y += delta.y;

        float distanceSqr = spanVec.x * spanVec.x + spanVec.y * spanVec.y;
        if (distanceSqr > r * r)
        {
            spanVec.x -= delta.x;
            spanVec.y -= delta.y;
        }

        spinPoint_UISprite.transform.localPosition = spanVec;

        smallSpinPoint_UISprite.transform.localPosition = spanVec * s;

        // Because spanVec stays within r, spx and spy stay within -1 to 1.
        spx = spanVec.x / r;

        spy = spanVec.y / r;

        spinCtr.UpdateSpin(spx, spy);
        Debug.Log(" spx=" + spx + " spy=" + spy + " r=" + r + " s=" + s + " spanVec=" + spanVec);
    }

    /// <summary>
    /// 拨杆点击
    /// </summary>
    /// <param name="state"></param>
    public void OnPress(bool state)
    {
        if (!GameMgr.Instance().M_PlaySceneCtr.poolCtr.CanResponsePlayUIEvent())
        {

            return;
        }
        if (state)
        {
            OnTouchDown();
        }
        else
        {
            OnTouchUp();
        }
    }

    void OnTouchDown()
    {
        Vector2 touchPot = UICamera.currentTouch.pos;
        Vector3 wordPot = UICamera.currentCamera.ScreenToWorldPoint(touchPot);

        // The tap is taken into the pad's local plane. Its angle from the right axis sets per-axis
        // limits of r times the absolute cosine and sine, so a tap beyond the rim lands on the rim
        // in the same direction and one inside stays put. A tap at (150,0) with r=100 has angle
        // zero, giving maxX=100 and maxY=0, so the point lands at (100,0).
        Vector3 clickPot = this.transform.InverseTransformPoint(wordPot);
        clickPot.z = 0;

        float cueAngle = MathUtil.AngleAroundAxis(Vector3.right, clickPot, Vector3.forward);

        float maxX = r * Mathf.Abs(MathUtil.Cos(cueAngle));
        float maxY = r * Mathf.Abs(MathUtil.Sin(cueAngle));

        spanVec.x = Mathf.Clamp(clickPot.x, -maxX, maxX);
        spanVec.y = Mathf.Clamp(clickPot.y, -maxY, maxY);

        spinPoint_UISprite.transform.localPosition = spanVec;

        smallSpinPoint_UISprite.transform.localPosition = spanVec * s;

        spx = spanVec.x / r;

        spy = spanVec.y / r;

        spinCtr.UpdateSpin(spx, spy);

        AudioManager.PlaySound_Btn();
    }

    public void OnTouchUp()
    {
        // Ignored while a tween runs. Otherwise the pad collapses, and in a network match the
        // final spx and spy go to the pool controller.
        if (moving)
        {
            return;
        }
        MoveOut();

        if (GameData.Instance().poolData.isNetVs)
        {
            GameMgr.Instance().M_PlaySceneCtr.poolCtr.CloseAdjustSpin(spx, spy);
        }

    }

    public void Show()
    {
        if (moving)
        {
            return;
        }

        Util3D.SetItemVisible(gameObject, true);


        Util3D.SetItemVisible(bg_UISprite, true);
        MoveIn();

        if (GameData.Instance().poolData.isNetVs)
        {
            // In a network match the opponent is told that the pad opened.
            NetMgr.Instance().Pvp((int)PT.SPIN_SHOW, -1, -1f, -1f, -1f, -1f, null);
        }

    }

    #region Net

    public void OnNetResponseShow()
    {
        Util3D.SetItemVisible(gameObject, true);

        Util3D.SetItemVisible(bg_UISprite, true);

        MoveIn();

    }

    public void OnNetResponseClose()
    {
        // Ends any easing and snaps the point to the last received target before collapsing.
        smoothToTargetSp = false;


        spanVec.x = target_Spx * r;
        spanVec.y = target_Spy * r;

        spinPoint_UISprite.transform.localPosition = spanVec;

        smallSpinPoint_UISprite.transform.localPosition = spanVec * s;

        MoveOut();
    }


    private void Update_SmoothToTargetSp()
    {
        if (!smoothToTargetSp)
        {
            return;
        }

        // spx and spy are rederived from spanVec, then moved a fraction Time.deltaTime*5 of the
        // way to the target; at 60 frames a second that is about 8% of the gap per frame. Once
        // both are within 0.001 they snap to the target and easing stops.
        spx = spanVec.x / r;

        spy = spanVec.y / r;

        spx = Mathf.Lerp(spx, target_Spx, Time.deltaTime * 5);

        spy = Mathf.Lerp(spy, target_Spy, Time.deltaTime * 5);

        float detlaX = Mathf.Abs(spx - target_Spx);

        float detlaY = Mathf.Abs(spy - target_Spy);
        if (detlaX < 0.001f && detlaY < 0.001f)
        {
            spx = target_Spx;
            spy = target_Spy;
            smoothToTargetSp = false;
        }

        spanVec.x = spx * r;
        spanVec.y = spy * r;

        spinPoint_UISprite.transform.localPosition = spanVec;

        smallSpinPoint_UISprite.transform.localPosition = spanVec * s;


    }

    /// <summary>
    /// Only records the target; the movement happens in Update_SmoothToTargetSp.
    /// </summary>
    public void OnNetResponseAdjust(float spx, float spy)
    {
        smoothToTargetSp = true;

        target_Spx = spx;
        target_Spy = spy;
    }
    #endregion


    #region Move

    /// <summary>
    /// Starts the pad at the small control's position, shrunk by s, and grows it to the parent's
    /// origin at full size over 0.6 seconds. moving stays true until the tween completes.
    /// </summary>
    private void MoveIn()
    {
        moving = true;

        Sequence sq = DOTween.Sequence();


        Vector3 spinCtrPot = transform.parent.InverseTransformPoint(spinCtr.transform.position);
        Vector3 startScale = Vector3.one * s;

        transform.localPosition = spinCtrPot;
        transform.localScale = startScale;

        Vector3 toScale = Vector3.one;
        Vector3 toLocalPot = Vector3.zero;

        float time = 0.6f;

        sq.Append(transform.DOLocalMove(toLocalPot, time)).Join(transform.DOScale(toScale, time));

        sq.OnComplete(MoveInCompleted);

    }

    /// <summary>
    /// Shrinks the pad back to scale s while moving it toward the small control over 0.6 seconds.
    /// It is hidden when the tween completes.
    /// </summary>
    public void MoveOut()
    {
        moving = true;

        Sequence sq = DOTween.Sequence();

        Vector3 spinCtrPot = transform.InverseTransformPoint(spinCtr.transform.position); ;
        Vector3 endScale = Vector3.one * s;
        float time = 0.6f;

        sq.Append(transform.DOLocalMove(spinCtrPot, time)).Join(transform.DOScale(endScale, time));

        sq.OnComplete(MoveOutCompleted);

    }

    private void MoveInCompleted()
    {
        moving = false;
        Debug.Log(" move in completed");
    }

    private void MoveOutCompleted()
    {
        moving = false;
        Hide();
        Debug.Log(" move out completed");
    }

    #endregion

    /// <summary>
    /// Also clears moving, so a Hide during a tween lets Show run again.
    /// </summary>
    public void Hide()
    {
        Util3D.SetItemVisible(gameObject, false);

        Util3D.SetItemVisible(bg_UISprite, false);
        moving = false;
    }
}

/// <summary>
/// 打杆控制
/// </summary>
public class SpinCtr : MonoBehaviour
{
    public SpinBigCtr spinBigCtr;//总拨杆控制器

    public UISprite point_UISprite;//点 控制拨杆大小

    public UISprite bg_UISprite;

    void Start()
    {

    }

    /// <summary>
    /// Clears the big pad's point, spin values and flags, then hides it at once without a tween.
    /// </summary>
    public void _Reset()
    {
        spinBigCtr._Reset();

        spinBigCtr.Hide();



    }

    public void UpdateSpin(float spx, float spy)
    {
        GameMgr.Instance().M_PlaySceneCtr.AdjustSpin(spx, spy);

    }

    public void OnPress(bool state)
    {
        if (state)
        {
            OnTouchDown();
        }
        else
        {
            OnTouchUp();
        }
    }

    /// <summary>
    /// Opens the big pad only when the play scene accepts UI input, and passes the spin help tip to
    /// the help group.
    /// </summary>
    void OnTouchDown()
    {
        if (GameMgr.Instance().M_PlaySceneCtr.CanResponsePlayUIEvent())
        {
            spinBigCtr.Show();

            UIMgr2D.Instance().playPanelCtr.helpInfoGroupCtr.HandleCurTip(Var.HELP_SPIN);

            AudioManager.PlaySound_Btn();
        }
    }

    void OnTouchUp()
    {
    }

    #region Net

    public void OnNetResponse_Show()
    {
        spinBigCtr.OnNetResponseShow();

        AudioManager.PlaySound_Btn();
    }

    public void OnNetResponse_Adjust(float spx, float spy)
    {
        spinBigCtr.OnNetResponseAdjust(spx, spy);
    }

    public void OnNetResponse_Close()
    {
        spinBigCtr.OnNetResponseClose();

        AudioManager.PlaySound_Btn();
    }



    #endregion


    /// <summary>
    /// Gray is drawn as a black tint on both the point and the background.
    /// </summary>
    public void SetGray(bool gray)
    {

        point_UISprite.color = gray ? Color.black : Color.white;

        bg_UISprite.color = gray ? Color.black : Color.white;
    }
}
