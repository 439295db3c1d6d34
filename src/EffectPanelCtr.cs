/*
 * Hosts the coin effect manager. Init creates it under coinDEGroup with the coin effect prefab and
 * the arguments 30 and 5, and Update forwards every frame to it.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 动态特效
/// </summary>
public class EffectPanelCtr : MonoBehaviour 
{
    public GameObject coinDEGroup;

    //动态效果管理器
    public CoinDynamicEffectMgr coinDynamicEffectMgr;

    public EffectPanelCtr()
    {

    }

    public void Init()
    {
        GameObject coinDE_Prefab = ResourceMgr.Instance().M_ObjResourceMgr.m_CoinDE_Prefab;

        coinDynamicEffectMgr = new CoinDynamicEffectMgr();
        coinDynamicEffectMgr.Init(coinDEGroup.transform, coinDE_Prefab, 30, 5);
    }

    // Update is called once per frame
    public void Update()
    {
        coinDynamicEffectMgr.Update();
    }
}
