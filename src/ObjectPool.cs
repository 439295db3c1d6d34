using System.Collections.Generic;

/// <summary>
/// Keeps freed objects for reuse. Init makes initSize objects through NewObject; when none is
/// free, Obtain makes growBy more. Free resets the object and puts it back.
/// </summary>
public class ObjectPool<T> where T : IPoolable
{
    public delegate T NewObjectDelegate();

    public NewObjectDelegate NewObject;

    private int m_InitSize;
    private int m_GrowBy;
    private Stack<T> m_FreeObjects = new Stack<T>();

    public ObjectPool(int initSize, int growBy)
    {
        m_InitSize = initSize;
        m_GrowBy = growBy;
    }

    public void Init()
    {
        Grow(m_InitSize);
    }

    public T Obtain()
    {
        if (m_FreeObjects.Count == 0)
        {
            Grow(m_GrowBy);
        }
        return m_FreeObjects.Pop();
    }

    public void Free(T obj)
    {
        obj.IReset();
        m_FreeObjects.Push(obj);
    }

    private void Grow(int count)
    {
        for (int i = 0; i < count; i++)
        {
            m_FreeObjects.Push(NewObject());
        }
    }
}
