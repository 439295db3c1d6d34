/*
 * Builds a shop dialog with six purchase items in a 3-by-2 grid. It uses the coin item prefab when
 * id is 0 and the gem item prefab for any other id. Init has to run before ShowIn, because ShowIn
 * calls UpdateUI, which walks the item array that Init creates. Opening and closing use DOTween
 * sequences that are built on first use and replayed after that. Closing ends in HideOver, which
 * hides the panel and fires a one-shot callback.
 */
using UnityEngine;
using DG.Tweening;

public class PurchaseDlgCtr : DoTweenAnimationPanel
{
    public Transform itemsNodeTf;
    public GameObject content;
    public int id;
    private PurchaseItem[] m_Items;

    public int spanX=100;
    public int spanY=100;
    public void Init()
    {
        int len = 6;
        this.m_Items = new PurchaseItem[len];
        GameObject item_obj = id == 0 ? ResourceMgr.Instance().M_ObjResourceMgr.m_CoinItem_Prefab : ResourceMgr.Instance().M_ObjResourceMgr.m_GemItem_Prefab;
        for (int i = 0; i < len; i++)
        {
            GameObject item = Object.Instantiate(item_obj) as GameObject;
            m_Items[i] = item.GetComponent<PurchaseItem>();
            // Item ids are offset by six per dialog, so id 0 gives items 0 to 5 and id 1 gives
            // items 6 to 11.
            m_Items[i].Init(i + id*6);
            Util3D.SetParent(itemsNodeTf, item.transform);
            LayoutItem(m_Items[i], i);
            item.SetActiveRecursively(false);
        }
    }
    
    private void LayoutItem(PurchaseItem item, int locId)
    {
        int line = locId / 3;
        int col = locId % 3;

        Vector3 itemPos = Vector3.zero;
        itemPos.x = (col - 1) * spanX;
        itemPos.y = 0.5f * (line == 0 ? spanY : -spanY);

        item.transform.localPosition = itemPos;
    }
    #region
    public override bool IOnBackHide()
    {
        this.HideOut(0.5f);
        return true;
    }

    public void ShowIn(float duration)
    {
        content.transform.localScale = Vector3.one * 0.5f;
        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DG.Tweening.DOTween.Sequence();
            // SetAutoKill(false) keeps the sequence alive so Restart can replay it, so the
            // duration passed on later calls does not change the fade.
            m_ShowInSequence.Append(FadeIn(duration)).Join(
                content.transform.DOScale(1.1f, 0.2f)).Append(
                content.transform.DOScale(1.0f, 0.2f)).SetAutoKill(false).OnComplete(this.ShowOver);
        }
        else
        {
            m_ShowInSequence.Restart(true);
        }
        Util3D.SetItemVisible(this, true);
        UpdateUI();
        this.m_IsVisible = true;
    }

    public void HideOut(float duration)
    {
        if (m_HideOutSequence == null)
        {
            m_HideOutSequence = DG.Tweening.DOTween.Sequence();
            m_HideOutSequence.Append(content.transform.DOScale(1.1f, 0.2f)).Append(
                content.transform.DOScale(0.4f, 0.5f)
            ).Join(
                    FadeOut(duration)).SetAutoKill(false).OnComplete(this.HideOver);
        }
        else
        {
            m_HideOutSequence.Restart(true);
        }
    }

    public override void HideOver()
    {
        Util3D.SetItemVisible(this, false);
        this.m_IsVisible = false;
        if (this.callBack_HideOver != null)
        {
            this.callBack_HideOver();
            this.callBack_HideOver = null;
        }
    }

    public void OnClose()
    {
        OnBack();
        AudioManager.PlaySound_Btn();
    }

    public void OnBack()
    {
        GameMgr.Instance().M_CurSceneCtr.OnBack();
    }
    #endregion


    #region update ui
    public void UpdateUI()
    {
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].UpdateUI();
        }
    }

    #endregion
}
