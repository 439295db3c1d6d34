/*
 * Runs the fine-adjust wheel: a vertical drag is offered to the play scene's FineAdjustCue, and
 * only when it accepts do the wheel's children scroll by the drag and wrap around so the strip
 * seems endless. A network response scrolls the wheel the same way. Releasing turns camera
 * smoothing back on, and pressing reports the fine-adjust help tip.
 */
using UnityEngine;

public class FineAdjustDirCtr : MonoBehaviour
{

   [SerializeField] public Transform[] mChildren;
   [SerializeField] public UIPanel mPanel;
    public int itemSize = 3;

    public UISprite arrow_UISprite;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDrag(Vector2 delta)
    {
        if (GameMgr.Instance().M_PlaySceneCtr.FineAdjustCue(delta))
        {

            UpdateChildrenPot(delta.y);
        }
    }

    void OnPress(bool state)
    {
        if (!state)
        {
            GameMgr.Instance().M_PlaySceneCtr.CameraSF.smoothPosition = true;
        }
        else
        {
            UIMgr2D.Instance().playPanelCtr.helpInfoGroupCtr.HandleCurTip(Var.HELP_FINEADJUST);
        }
    }

    void UpdateChildrenPot(float dy)
    {
        {
            Vector3 pos;
            for (int i = 0; i < mChildren.Length; ++i)
            {
                pos = mChildren[i].localPosition;
                pos.y += dy;
                mChildren[i].localPosition = pos;
            }
        }
        WrapContent();
    }

    void ResetChildPositions()
    {
        for (int i = 0; i < mChildren.Length; ++i)
        {
            Transform t = mChildren[i];
            // Child i sits at y = -i * itemSize, e.g. 0, -3, -6 with the default size.
            t.localPosition = new Vector3(0f, -i * itemSize, 0f);
        }
    }

    public void WrapContent()
    {
        // Half the strip height: with itemSize 3 and 5 children it is 7.5, and a child farther
        // than that from the panel center jumps 15 to the other end.
        float extents = itemSize * mChildren.Length * 0.5f;
        Vector3[] corners = mPanel.worldCorners;
        for (int i = 0; i < 4; ++i)
        {
            // Panel corners are turned into this object's local space so they compare with the
            // children's local positions.
            Vector3 v = corners[i]; v = transform.InverseTransformPoint(v); corners[i] = v;
        }
        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);

        for (int i = 0; i < mChildren.Length; ++i)
        {

            Transform t = mChildren[i];

            float offset = t.localPosition.y - center.y;

            if (offset < -extents)
            {
                t.localPosition += new Vector3(0f, extents * 2f, 0f);
                offset = t.localPosition.y - center.y;
            }
            else if (offset > extents)
            {
                t.localPosition -= new Vector3(0f, extents * 2f, 0f);
                offset = t.localPosition.y - center.y;
            }
        }

    }

    public void OnNetResponse(float deltaY)
    {
        Debug.Log("*** fine adjust net repsonse delaty=" + deltaY + " ***");
        UpdateChildrenPot(deltaY);
    }

    public void SetGray(bool gray)
    {
        arrow_UISprite.color = gray ? Color.black : Color.white;
    }
}
