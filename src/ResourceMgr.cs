/*
 * Loads prefabs from Unity Resources folders and exposes them through one shared manager.
 * ResourceMgr lazily creates a single instance that holds a texture loader and a prefab loader,
 * and Init or Load fills both, textures first. ObjResourceMgr.Load fills the fixed ball and UI
 * prefabs, while the two cue prefabs are loaded on demand by id. Because of the 'as' cast, each
 * field holds null if its resource is absent or is not a GameObject.
 */
using UnityEngine;

public class ObjResourceMgr
{
    public GameObject m_Ball_Prefab;
    public GameObject m_BallSlot_Prefab;
    public GameObject m_BallShadow_Prefab;
    public GameObject m_BallLight_Prefab;

    public GameObject m_VsModeCard_Prefab;
    public GameObject m_RankItem_Prefab;
    public GameObject m_CueItem_Prefab;
    public GameObject m_CueItemBack_Prefab;
    public GameObject m_VItem_Prefab;
    public GameObject m_VCueItem_Prefab;
    public GameObject m_AchItem_Prefab;
    public GameObject m_DailyTaskItem_Prefab;

    public GameObject m_SelfCue_Prefab;
    public GameObject m_OppoCue_Prefab;
    public GameObject m_SlotItem_Prefab;
    public GameObject m_CoinItem_Prefab;
    public GameObject m_GemItem_Prefab;
    public GameObject m_LeagueItem_Prefab;
    public GameObject m_DailyBounsItem_Prefab;
    public GameObject m_ChatItem_Prefab;

    public GameObject m_AvatarIconItem_Prefab;


    public GameObject m_Table_Prefab;

    public GameObject m_CoinDE_Prefab;



    /// <summary>
    /// Must run before any prefab field is read; the cue and table fields are not set here.
    /// </summary>
    public void Load()
    {
        m_Ball_Prefab = Resources.Load("Ball") as GameObject;
        m_BallSlot_Prefab = Resources.Load("BallSlot") as GameObject;
        m_BallShadow_Prefab = Resources.Load("BallShow") as GameObject;
        m_BallLight_Prefab = Resources.Load("BallLight") as GameObject;
        m_VsModeCard_Prefab = Resources.Load("UI/VsModeCard") as GameObject;
        m_RankItem_Prefab = Resources.Load("UI/RankItem") as GameObject;
        m_CueItem_Prefab = Resources.Load("UI/CueItem") as GameObject;
        m_CueItemBack_Prefab = Resources.Load("UI/CueItemBack") as GameObject;
        m_VItem_Prefab = Resources.Load("UI/VItem") as GameObject;
        m_VCueItem_Prefab = Resources.Load("UI/VCueItem") as GameObject;
        m_AchItem_Prefab = Resources.Load("UI/AchItem") as GameObject;
        m_DailyTaskItem_Prefab = Resources.Load("UI/DailyTaskItem") as GameObject;
        m_SlotItem_Prefab = Resources.Load("UI/SlotItem") as GameObject;
        m_CoinItem_Prefab = Resources.Load("UI/CoinItem") as GameObject;
        m_GemItem_Prefab = Resources.Load("UI/GemItem") as GameObject;
        m_LeagueItem_Prefab = Resources.Load("UI/LeagueInfoItem") as GameObject;
        m_DailyBounsItem_Prefab = Resources.Load("UI/DailyBounsItem") as GameObject;
        m_ChatItem_Prefab = Resources.Load("UI/ChatItem") as GameObject;
        m_AvatarIconItem_Prefab = Resources.Load("UI/AvatarIconItem") as GameObject;
        
        



        m_CoinDE_Prefab = Resources.Load("UI/CoinDynamicEffect") as GameObject;
    }

    /// <summary>
    /// Builds the path from the id, so id 3 loads Cue/Cue3, then asks Unity to release assets no
    /// longer referenced, such as a cue prefab this field held before.
    /// </summary>
    public void Load_SelfCue_Prefab(int id)
    {
        m_SelfCue_Prefab = Resources.Load("Cue/Cue"+id) as GameObject;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Works like the self cue but stores its result in a separate field, so both players' cues can
    /// be held at once.
    /// </summary>
    public void Load_OppoCue_Prefab(int id)
    {
        m_OppoCue_Prefab = Resources.Load("Cue/Cue" + id) as GameObject;
        Resources.UnloadUnusedAssets();
    }

    public void Load_Table_Prefab(int id)
    {
    }
}

public class ResourceMgr
{
    /// <summary>
    /// Created on the first call to Instance and returned by every later call.
    /// </summary>
    static ResourceMgr g_Instance;
    TexResourceMgr m_TexResourceMgr;
    ObjResourceMgr m_ObjResourceMgr;
    /// <summary>
    /// Creating the sub-managers loads nothing; Init or Load must be called before their fields are
    /// used.
    /// </summary>
    public ResourceMgr()
    {
        m_TexResourceMgr = new TexResourceMgr();
        m_ObjResourceMgr = new ObjResourceMgr();
    }
    public static ResourceMgr Instance()
    {
        if (g_Instance == null)
        {
            g_Instance = new ResourceMgr();
        }
        return g_Instance;
    }
    public void Init()
    {
        Load();
    }
    public TexResourceMgr M_TexResourceMgr
    {
        get { return m_TexResourceMgr; }
    }
    public ObjResourceMgr M_ObjResourceMgr
    {
        get { return m_ObjResourceMgr; }
    }
    /// <summary>
    /// Textures load before prefabs, and calling this again replaces the earlier results.
    /// </summary>
    public void Load()
    {
        m_TexResourceMgr.Load();
        m_ObjResourceMgr.Load();
    }
}
