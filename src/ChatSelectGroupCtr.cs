/*
 * Holds the chat phrase list: Init creates one hidden ChatItemCtr per ChatData entry, Show makes
 * the group visible and fills each row with its phrase, and a touch on the background hides it.
 * Init must run before Show, since items stays null until then.
 */
using UnityEngine;

public class ChatSelectGroupCtr : MonoBehaviour
{

    public SimpleBtn bgBtn;
    public Transform itemsNodeTf;

    ChatItemCtr[] items;

    public void Init()
    {
        int num = ChatData.NUM;
        items = new ChatItemCtr[num];
        GameObject prefab = ResourceMgr.Instance().M_ObjResourceMgr.m_ChatItem_Prefab;

        for (int i = 0; i < num; i++)
        {
            GameObject go = Instantiate(prefab) as GameObject;
            items[i] = go.GetComponent<ChatItemCtr>();
            Util3D.SetParent(itemsNodeTf, go.transform);
            Util3D.SetItemVisible(go, false);

            Vector3 pos = Vector3.zero;
            // Rows stack downward 46 apart from y = 166, so row 2 sits at 74.
            pos.y = 166 - 46*i;
            items[i].transform.localPosition = pos;
        }


    }
    void Awake()
    {
        bgBtn.Callback_TouchDown = OnBgTouchDown;
    }

    public void Show()
    {
        Util3D.SetItemVisible(this, true);

        UpdateUI();
    }

    public void Hide()
    {
        Util3D.SetItemVisible(this, false);
    }

    public void _Reset()
    {
        Util3D.SetItemVisible(this, false);
    }

    public void OnBgTouchDown()
    {
        Hide();
    }

    public void UpdateUI()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].UpdateUI(i, ChatData.GetChatDataById(i).m_Talking);
        }
    }





}
