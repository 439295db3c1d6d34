/*
 * Base class for pooled multi-object effects. StartEffect gets num objects from a subclass's
 * ObtainDB, initialises each from a DBData and tracks them. Update then advances every tracked
 * object and frees each finished one through FreeDB. Once none remain, it fires the one-shot
 * callback set by SetOnComplete.
 */
using UnityEngine;
using System.Collections.Generic;


/**
 * 动态效果父类
 */

public class DynamicEffect
{


   
    public delegate void Callback();
    protected Callback callBack_OnComplete;

    /// <summary>
    ///  所有动态对象动态物体
    /// </summary>
    private List<DynamicObject> dynamicObjects = new List<DynamicObject>();

    /// <summary>
    /// 获取 动态物体
    /// </summary>
    /// <returns></returns>
    public virtual DynamicObject ObtainDB()
    {
        return null;
    }

    /// <summary>
    /// 释放 动态物体
    /// </summary>
    /// <param name="db"></param>
    public virtual void FreeDB(DynamicObject db)
    {
    }

    /// <summary>
    /// 动态效果创作完成
    /// </summary>
    public virtual void OnCompleted()
    {
        
        if (callBack_OnComplete != null)
        {
            // The field is cleared before the call, so the callback fires only once and a callback
            // installed from inside cb survives.
            Callback cb = callBack_OnComplete;
            callBack_OnComplete = null;
            cb();
        }
        
    }
    

    public void Update()
    {
        if (IsCompleted())
        {
            return;
        }

        Update_Object();
    }

   

    private void Update_Object()
    {
        
        //update
        for (int i = 0; i < dynamicObjects.Count; i++)
        {
            DynamicObject db = dynamicObjects[i] as DynamicObject;

            db.Update();


            //回收
            if (db.isOver)
            {
                FreeDB(db);
                dynamicObjects.Remove(db);
                // Removing an object shifts the next one into slot i, so i steps back to avoid
                // skipping it.
                i--;

                // Plays once for each arriving object.
                SoundManager.Instance().PlaySound2D((int)SoundType.S_23_COIN_01, 0.8f);
            }
        }
        

        if (IsCompleted())
        {
            OnCompleted();
        }
    }

    /// <summary>
    /// 判断是否结束
    /// </summary>
    /// <returns></returns>
    public bool IsCompleted()
    {
        // Also true before any StartEffect, so Update does nothing until objects are added.
        return dynamicObjects.Count == 0;
    }

    public void SetOnComplete(Callback callback)
    {
        callBack_OnComplete = callback;
    }
    
    /// <summary>
    /// 根据数据开始效果
    /// </summary>
    /// <param name="dbData"></param>
    /// <returns></returns>
    public DynamicEffect StartEffect(DBData dbData)
    {
        // With num 0 nothing is added, so Update stays idle and never reaches OnCompleted.
        for (int i = 0, len = dbData.num; i < len; i++)
        {
            // Relies on a subclass overriding ObtainDB, since the base version returns null.
            DynamicObject db = ObtainDB() as DynamicObject;
            db.Init(dbData);
            dynamicObjects.Add(db);
            db.go.SetActiveRecursively(true);
        }

        return this;

    }
}
