/*
 * Show initializes the strip, jumps near card id, animates onto it and then resets the items.
 */
using UnityEngine;
using DG.Tweening;

public class MainGroupDragCtr : SimpleScrollDragPanel
{

    public void Show(int id)
    {
        Init();

        Set2LocNear(id, 1);
        Loc(id, true, 12f);
        ResetItems();
    }

    public void _Reset()
    {
        ResetItems();
    }

}
