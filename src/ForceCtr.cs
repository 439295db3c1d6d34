/*
 * Drives the shot power slider: dragging down builds force from 0 to 1, pulling the cue sprite
 * back and updating the slider and power number, and releasing hands the force to the play scene's
 * Strick. Touches are ignored unless PullCue accepts the current force. For the opponent, force
 * either comes from network responses, eased toward the target each frame in Update, or is set
 * directly by the AI_Pull calls, and each value is forwarded to the pool controller.
 */
using UnityEngine;

public class ForceCtr : MonoBehaviour
{

    public UISprite cue_UISprite;
    public UISprite tip_UISprite;

    public GameObject powerObj;
    public UISlider power_UISlider;
    public UILabel powerNum_UILabel;

    float cueY = 24f;
    int cueLength;
    float force = 0f;

    // smooth to target force
    bool smoothToTargetForce = false;
    float target_Force;


    void Awake()
    {
        // The cue can slide back by up to 90% of its sprite width; its starting Y is the
        // zero-force position.
        cueLength = (int)(cue_UISprite.width * 0.9f);
        cueY = cue_UISprite.transform.localPosition.y;

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Update_SmoothToTargetForce();
    }

    void SetCuePot()
    {
        // Full force moves the cue down by cueLength from its rest Y.
        float y = (cueY - force * cueLength);
        Vector3 pos = cue_UISprite.transform.localPosition;
        pos.y = y;
        cue_UISprite.transform.localPosition = pos;
    }


    void OnPress(bool state)
    {
        if (state)
        {
            OnTouchDown();
        }
        else
        {
            OnTouchUp();
        }
    }

    public int PowerNum
    {
        get {
            int cueId =GameData.Instance().poolData.selfData.cue_id;
            return (int)GameData.Instance().poolData.GetCueStrength(cueId, force);
        }
    }

    public int PowerNumOppo
    {
        get
        {
            PoolData data = GameData.Instance().poolData;
            // Outside network play the opponent uses the player's own cue id, so the AI's power
            // reads with the same cue.
            if (!data.isNetVs)
            {
                int cueId = data.selfData.cue_id;
                return (int)data.GetCueStrength(cueId, force);
            }
            int cueId1 = data.opponentData.cue_id;
            return (int)data.GetCueStrength(cueId1, force);
            
        }
    }

    void OnTouchDown()
    {
        if (!GameMgr.Instance().M_PlaySceneCtr.PullCue(force))
        {
            return;
        }
      
        // Each press starts a new pull from zero.
        force = 0f;
        SetCuePot();
        power_UISlider.value = 0f;
        powerNum_UILabel.text = "" + PowerNum;
        Util3D.SetItemVisible(powerObj, true, true);

    }

    void OnTouchUp()
    {
        PoolCtr poolCtr = GameMgr.Instance().M_PlaySceneCtr.poolCtr;
        poolCtr.M_PvpEventMgr.adjustStrength.Exit();

        power_UISlider.value = 0f;
        Util3D.SetItemVisible(powerObj, false, true);

        // A release with almost no pull ends here without a strike.
        if (force < 0.0001f)
        {
            return;
        }
        // Force resets even when the play controller refuses the strike.
        if (poolCtr.CanResponsePlayUIEvent())
        {
            GameMgr.Instance().M_PlaySceneCtr.Strick(force);
        }
        force = 0f;
        SetCuePot();
       
        // The tutorial group refreshes after a shot when the pool type is 100.
        if (GameData.Instance().poolData.poolType == 100)
        {
            UIMgr2D.Instance().infPanelCtr.tutorialGroupCtr.OnUpdateUI();
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (!GameMgr.Instance().M_PlaySceneCtr.PullCue(force))
        {
            return;

        }
        // Dragging 200 units down adds full force: a 50-unit downward drag adds 0.25, and upward
        // drags reduce it, clamped to 0..1.
        force += (-delta.y) / 200.0f;
        force = Mathf.Clamp(force, 0, 1);
        power_UISlider.value = force;
        powerNum_UILabel.text = "" + PowerNum;
        SetCuePot();
    }

    public bool IsSmoothToTargetForceOver()
    {
        return !smoothToTargetForce;
    }

    void Update_SmoothToTargetForce()
    {
        if (!smoothToTargetForce)
            return;
        // At 60 fps each frame closes about a sixth of the gap; once within 0.001 the force snaps
        // to the target and smoothing stops.
        force = Mathf.Lerp(force, target_Force, Time.deltaTime*10f);
        if (Mathf.Abs(force - target_Force) < 0.001f)
        {
           force = target_Force;
            smoothToTargetForce = false;
         }

      power_UISlider.value = force;
      powerNum_UILabel.text = "" + PowerNumOppo;
      SetCuePot();

      GameMgr.Instance().M_PlaySceneCtr.poolCtr.OnNetResponse_PullCue(force);

    }
    
    public void OnNetResponse(float force)
    {
        smoothToTargetForce = true;
        target_Force = force;
        

        // A target near zero hides the power bar, but smoothing still eases the force down to it.
        if (force < 0.001f) 
        {
         
            Util3D.SetItemVisible(powerObj, false);
            return;
        }
        Util3D.SetItemVisible(powerObj, true);
    }

    public void OnNetResponseOver()
    {
        _Reset();
    }

    public void AI_Pull_Start()
    {
        Util3D.SetItemVisible(powerObj, true);
      
    }

    public void AI_Pull(float force)
    {
        this.force = force;
        power_UISlider.value = force;
        powerNum_UILabel.text = "" + PowerNumOppo;
        SetCuePot();
        GameMgr.Instance().M_PlaySceneCtr.poolCtr.OnNetResponse_PullCue(force);
    }

    public void AI_Pull_Over()
    {
        _Reset();
    }
    

    public void _Reset()
    {
        Util3D.SetItemVisible(powerObj, false);
        power_UISlider.value = 0f;
        smoothToTargetForce = false;
        force = 0f;
        SetCuePot();
    }

    public void Show()
    {
        Util3D.SetItemVisible(this, true);

        _Reset();
    }

    public void Hide()
    {
        Util3D.SetItemVisible(this, false);
    }

    public void UpdateUI_CueIcon(bool isSelf)
    {
        int cueId = GameData.Instance().poolData.GetCueId(isSelf);
        cue_UISprite.spriteName = "Cue" + cueId;
        UISpriteData data = cue_UISprite.GetAtlasSprite();
        // Height follows the atlas sprite so cues of different lengths keep their own proportions.
        cue_UISprite.height = data.height;
    }


    public void SetGray(bool gray)
    {
        cue_UISprite.color = gray ? Color.black : Color.white;
        tip_UISprite.color = gray ? Color.black : Color.white;
    }

    public void HideTipUISprite()
    {
        Util3D.SetItemVisible(tip_UISprite, false);
    }

    public void ShowForTutorial()
    {
        Show();
        HideTipUISprite();
    }
}
