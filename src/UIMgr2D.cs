/*
 * Holds the single scene-persistent UI manager that other code reaches through Instance(). It
 * keeps references to the panel controllers, panels and atlases, runs the controllers' Init,
 * passes refresh calls on to them, and resets the anchors of active panels.
 */
using UnityEngine;

public class UIMgr2D : MonoBehaviour {

	//单例
    private static UIMgr2D g_Instance;
    public static UIMgr2D Instance()
    {
        // Null until the first instance wakes, so calls made before that get null.
        return g_Instance;
    }

    public static void RestPanelAnchors()
    {
        // Static entry that does nothing when no instance exists yet.
        if (g_Instance == null)
        {
            return;
        }
        g_Instance._ResetPanelAchors();
    }

    public void _ResetPanelAchors()
    {
        // Only active panels are re-anchored; fpsPanel is not in this list.
        if(Util3D.IsActive(loadingPanel))
        {
            loadingPanel.ResetAnchors();
        }
        if(Util3D.IsActive(infPanel))
        {
            infPanel.ResetAnchors();
        }
        if(Util3D.IsActive(eventShieldPanel))
        {
            eventShieldPanel.ResetAnchors();
        }
        if(Util3D.IsActive(menuPanel))
        {
            menuPanel.ResetAnchors();
        }
        if(Util3D.IsActive(playPanel))
        {
            playPanel.ResetAnchors();
        }
        if(Util3D.IsActive(fineAdjustClipPanel))
        {
            fineAdjustClipPanel.ResetAnchors();
        }
        if(Util3D.IsActive(forceClipPanel))
        {
            forceClipPanel.ResetAnchors();
        }
        if(Util3D.IsActive(dlgPanel))
        {
            dlgPanel.ResetAnchors();
        }
    }
   

    void Awake()
    {
        // A second copy, such as one in a reloaded scene, destroys itself so the first stays the
        // only instance.
        if (g_Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        g_Instance = this;
        // Kept across scene loads together with its child objects.
        DontDestroyOnLoad(g_Instance.gameObject);
    }

    // 各个界面调度中心
	public MenuPanelCtr menuPanelCtr;
    public PlayPanelCtr playPanelCtr;
    public InfPanelCtr infPanelCtr;
    public DlgPanelCtr dlgPanelCtr;
    public LoadingPanelCtr loadingPanelCtr;
    public ShopPanelCtr shopPanelCtr;
    public EffectPanelCtr effectPanelCtr;

    // panels
    public UIPanel loadingPanel;
	public UIPanel infPanel;
	public UIPanel dlgPanel;
	public UIPanel eventShieldPanel;
	public UIPanel menuPanel;
	public UIPanel playPanel;
    public UIPanel fineAdjustClipPanel;
    public UIPanel forceClipPanel;
	public UIPanel fpsPanel;

    // atlas
    public UIAtlas menuAtlas;
    public UIAtlas itemsAltas;
    public UIAtlas playAltas;
    public UIAtlas iconAltas;
    public UIAtlas tableAltas;
	
	//test
    public ChangeSeverBtn testChangeSeverBtn;
	
	public void UpdateUI_Out()
	{
        // Covers the menu refresh plus the shop, the cue box dialog and the player info group.
        UpdateUI_Menu();

        shopPanelCtr.UpdateUI_Out();
        dlgPanelCtr.buyCueBoxDlgCtr.UpdateUI_Out();
        infPanelCtr.playerInfGroupCtr.UpdateUI_Out();
	}

    public void UpdateUI_Menu()
    {
        menuPanelCtr.UpdateUI_Out();
        dlgPanelCtr.dailyBounsDlgCtr.UpdateUI_Out();
        dlgPanelCtr.avatarIconItemDlgCtr.UpdateUI_Out();
    }

    public void Reset_PlayUI()
    {
        playPanelCtr._Reset();
    }


    // ui init
    public void Init()
	{
		menuPanelCtr.Init();
        infPanelCtr.Init();
        shopPanelCtr.Init();
        dlgPanelCtr.Init();

        playPanelCtr.Init();
        effectPanelCtr.Init();
    }
    
}
