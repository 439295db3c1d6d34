/*
 * Spawns a burst of pooled coin sprites that pop up, fall under gravity and then fly to a target
 * point. Each burst fills one shared DBData and passes it to the inherited StartEffect. Init must
 * run first, because it builds the pool behind ObtainDB and FreeDB.
 */
using UnityEngine;

/**
 * Coin effect manager
 */
public class CoinDynamicEffectMgr : DynamicEffect {



    private GameObject m_Prefab;

    /// <summary>
    /// Pool of reusable coin objects, with NewDynamicObject as its factory; the factory is assigned
    /// before m_Pool.Init is called.
    /// </summary>
    private ObjectPool<DynamicObject> m_Pool;
   



    private Transform m_GroupTf;


    /// <summary>
    /// One parameter object reused by every Start1v1WinEffect call. Each DynamicObject copies its
    /// values in Init, so refilling it for the next burst leaves coins already in flight unchanged.
    /// </summary>
    private DBData dbData;

    public void Init(Transform groupTf, GameObject prefab, int initPoolSize, int poolAddSize)
    {

        m_GroupTf = groupTf;
        m_Prefab = prefab;


        m_Pool = new ObjectPool<DynamicObject>(initPoolSize, poolAddSize);
        m_Pool.NewObject = NewDynamicObject;
        m_Pool.Init();

    }

    DynamicObject NewDynamicObject()
    {
        GameObject go = GameObject.Instantiate(m_Prefab) as GameObject;
        // DontDestroyOnLoad keeps pooled coins alive across scene loads.
        GameObject.DontDestroyOnLoad(go);
        DynamicObject db = new DynamicObject(go);
        // Set before IReset, because _Reset parents the object under defaultParentTf and
        // deactivates it, so a new coin starts hidden inside the group.
        db.defaultParentTf = m_GroupTf;

        db.IReset();
        return db;
    }

    /*  override            */

    public override void FreeDB(DynamicObject db)
    {
        m_Pool.Free(db);
    }
    public override DynamicObject ObtainDB()
    {
        return m_Pool.Obtain() as DynamicObject;
    }



    /*  interface           */



    /**
     * 开始1v1胜利效果
     */ 
    public CoinDynamicEffectMgr Start1v1WinEffect(int num, Vector3 startPot, Vector3 endPot, float delay)
    {
        if (dbData == null)
        {
            dbData = new DBData();
        }
        // IReset clears only num, type and parentTf; every other field is overwritten below.
        dbData.IReset();

        dbData.spriteName = "Coin";
        dbData.num = num;
        dbData.startPot = startPot;
        dbData.endPot = endPot;
        dbData.delayTime = delay;
        dbData.startScale = Vector3.one;
        dbData.endScale = Vector3.one;
        dbData.type = DynamicEffectType.COIN;
        dbData.parentTf = m_GroupTf;

        // Each coin starts with an x velocity between -2 and 2 and a y velocity between 2 and 5.
        // It switches to its flight toward endPot once its falling y velocity drops below -5.
        dbData.spawnOverVy = -5f;
        dbData.minVelocity = new Vector3(-2f, 2f, 0f);
        dbData.maxVelocity = new Vector3(2f, 5f, 0f);

        StartEffect(dbData);
        return this;
    }

    /// <summary>
    /// Same as the overload above, but the caller chooses the launch velocity range and the fall
    /// threshold.
    /// </summary>
    public CoinDynamicEffectMgr Start1v1WinEffect(int num,Vector3 minVelocity, Vector3 maxVelocity,float spawnOverVy, Vector3 startPot, Vector3 endPot, float delay)
    {
        if (dbData == null)
        {
            dbData = new DBData();
        }
        dbData.IReset();

        dbData.spriteName = "Coin";
        dbData.num = num;
        dbData.startPot = startPot;
        dbData.endPot = endPot;
        dbData.delayTime = delay;
        dbData.startScale = Vector3.one;
        dbData.endScale = Vector3.one;
        dbData.type = DynamicEffectType.COIN;
        dbData.parentTf = m_GroupTf;
        dbData.spawnOverVy = spawnOverVy;
        dbData.minVelocity = minVelocity;
        dbData.maxVelocity = maxVelocity;
        StartEffect(dbData);
        return this;
    }
   

   
}
