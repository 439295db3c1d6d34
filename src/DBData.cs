/*
 * Holds the settings for one burst of dynamic objects, which DynamicObject.Init copies. IReset
 * clears only num, type and parentTf, so the other fields keep earlier values until they are
 * reassigned.
 */
using UnityEngine;

public class DBData : IPoolable
{

    public int num;
    public Vector3 startPot;
    public Vector3 endPot;
    public Vector3 startScale;
    public Vector3 endScale;
    public DynamicEffectType type;
    public Transform parentTf;

    public float delayTime;
    //----
    public string spriteName;
    public Vector3 minVelocity;
    public Vector3 maxVelocity;
    public float spawnOverVy = -5f;

    public void IReset()
    {
        num = 0;

        type = DynamicEffectType.EMPTY;
        parentTf = null;
    }
    public void IDestory()
    {
        
    }
}
