/*
 * Drives one pooled effect sprite through three phases, one step per frame. It first waits out its
 * delay while hidden, then flies under fixed gravity until its vertical velocity drops below
 * spawnOverVy. After that a TweenPosition carries it to endPot, where it reports isOver, while its
 * scale eases toward endScale throughout. Init loads a DBData and sizes the UISprite, and IReset
 * restores defaults for reuse; the GameObject needs TweenPosition and UISprite components.
 */
using UnityEngine;

/**
 * 效果对象
 */
public class DynamicObject : IPoolable
{

    public Transform defaultParentTf;


    public GameObject go;
    /// <summary>
    /// 延迟时间
    /// </summary>
    public float delayTime;
    /// <summary>
    /// 开始位置
    /// </summary>
    public Vector3 startPot;
    /// <summary>
    /// 结束位置
    /// </summary>
    public Vector3 endPot;
    /// <summary>
    /// 运动时间
    /// </summary>
    public float time;
    /// <summary>
    /// -----是否展示
    /// </summary>
    public bool isShow;
    /// <summary>
    /// -----生成结束
    /// </summary>
    public bool spawnOver;
    /// <summary>
    /// -----表示是否结束
    /// </summary>
    public bool isOver;

    public Vector3 velocity;


    public bool isScale;
    public Vector3 endScale;

    public DynamicEffectType type;

  
    public DynamicObject() { }
    public DynamicObject(GameObject go)
    {
        this.go = go;
    }


    /// <summary>
    /// 规则控制
    /// </summary>
    public void Update()
    {

        if (!isShow)//--延迟
        {
            // time is increased after this check, so a zero delay still shows the object on its
            // second Update rather than its first.
            if (time > delayTime)
            {
                isShow = true;
                go.SetActiveRecursively(true);

                // Runs a movement step in the same frame the object appears.
                _Update();
            }
            time += RealTime.deltaTime;
        }
        else
        {
            _Update();
        }
    }

    public virtual void _Update()
    {
        if (spawnOver)
        {
            UpdateTransformAndScale();
        }
        else
        {
            UpdateSpawn();
        }
    }

    /// <summary>
    /// Units per second squared added to velocity.y during the spawn phase.
    /// </summary>
    float gravity = -10f;
    public float spawnOverVy = -3f;
    Vector3 tmp;
    void UpdateSpawn()
    {
        //俯冲拉下
        velocity.y += gravity * RealTime.deltaTime;

        tmp = go.transform.position;
        tmp += velocity * RealTime.deltaTime;
        go.transform.position = tmp;

        // Example with spawnOverVy -5 and a launch y velocity of 3: velocity.y falls by 10 per
        // second and reaches -5 after 0.8 seconds, so the first frame below that starts the tween.
        if (velocity.y < spawnOverVy)
        {
            spawnOver = true;

            StartTweenPosition();

        }

     
    }

    public void StartTweenPosition()
    {
        TweenPosition tp = go.GetComponent<TweenPosition>();
        tp.worldSpace = true;
        // Starting from the current position makes the tween continue from where the fall ended.
        // ResetToBeginning then rewinds a tween left over from an earlier use.
        tp.from = go.transform.position;
        tp.to = endPot;
        tp.ResetToBeginning();
        tp.enabled = true;
    }

    void UpdateTransformAndScale()
    {

        //-表示到达目标
        if (Vector3.SqrMagnitude(endPot - go.transform.position) < 0.01f)
        {
            isOver = true;

            go.GetComponent<TweenPosition>().enabled = false;

        }


        //------scale
        if (isScale)
        {
            // Each frame closes a fraction of deltaTime*4 of the remaining gap, so the scale
            // approaches endScale without landing on it exactly.
            go.transform.localScale = Vector3.Lerp(go.transform.localScale, endScale, RealTime.deltaTime * 4f);
        }

    }


    public void IReset()
    {
        _Reset();
    }
    public virtual void _Reset()
    {
        // defaultParentTf must be set before this runs.
        go.transform.parent = defaultParentTf;
        go.SetActiveRecursively(false);

        delayTime = 0f;
        startPot = Vector3.zero;
        endPot = Vector3.zero;
        time = 0f;
        isShow = false;
        spawnOver = false;
        isOver = false;
        velocity = Vector3.zero;

        isScale = true;
        endScale = Vector3.one;

        type = DynamicEffectType.EMPTY;

        spawnOverVy = -3f;
        
    }
    public void IDestory()
    {
        if (go != null)
        {
            GameObject.Destroy(go);
        }
    }


    /**
     * interface
     */ 
    public virtual void Init(DBData data)
    {
        Util3D.SetParent(data.parentTf, go.transform);



        startPot = data.startPot;
        endPot = data.endPot;


        go.transform.position = data.startPot;
        go.transform.localScale = data.startScale;

        float x = Random.Range(data.minVelocity.x, data.maxVelocity.x);
        float y = Random.Range(data.minVelocity.y, data.maxVelocity.y);
        velocity = new Vector3(x, y, 0);

        delayTime = data.delayTime;

        type = data.type;
        spawnOverVy = data.spawnOverVy;

        UISprite sprite = go.GetComponent<UISprite>();
        sprite.spriteName = data.spriteName;
        UISpriteData spriteData = sprite.GetAtlasSprite();

        // Example: a sprite 40 wide with padding 2 on each side gets a width of 44.
        int wid = spriteData.width + spriteData.paddingLeft + spriteData.paddingRight;
        int hei = spriteData.height + spriteData.paddingTop + spriteData.paddingBottom;

        sprite.SetDimensions(wid, hei);
    }
}
