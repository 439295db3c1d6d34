/*
 * Builds a scrolling row of mode cards from a prefab and scrolls it to a chosen card. Each card's
 * id is startId plus its position, so the 0, 100 and 200 offsets separate 8-ball, 9-ball and tour
 * cards. The row starts hidden after Init.
 */
using UnityEngine;

public class VsGroupDragCtr : SimpleScrollDragPanel
{

    public void Init(GameObject prefab, int itemNum, int startId, int type)
    {
        Debug.Log(" **** vs group drag ctr *** "); 
        for (int i = 0; i < itemNum; i++)
        {
            GameObject go = Instantiate(prefab) as GameObject;
            VsModeCardBtn item = go.GetComponent<VsModeCardBtn>();
            item.vsGroupDragCtr = this;
            item.id = i + startId;
            item.type = type; 
            item.SetData(VsModeData.GetVsModeDataById(item.id));
            Util3D.SetParent(containerTf, go.transform);
        }
        Init();
        Util3D.SetItemVisible(this, false);
    }


    public void Show(int id)
    {
        Init();
        Set2LocNear(id, 1);
        Loc(id, true, 8);
        ResetItems();
    }
    
}
