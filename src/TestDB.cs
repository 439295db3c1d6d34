using UnityEngine;

/**
 * 效果对象
 */
public class TestDb : DynamicObject
{

    
}
