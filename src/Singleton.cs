/*
 * Lazily creates a single T per closed type on first access to instance and calls Init on it once.
 * Release drops the reference so the next access creates and initializes a new object; Release
 * does not call Dispose.
 */
using UnityEngine;

/// <summary>
/// 配合泛型 1. 使用自身作为泛型限制 2. 公共无参数构造函数
/// </summary>
public abstract class Singleton<T> where T : class,new()
{
    public abstract void Dispose();

    private static T m_instance;
    public static T instance
    {
        get {
            if (m_instance == null)
            {

                m_instance = new T();
                if (m_instance != null)
                {
                    ((m_instance as Singleton<T>)).Init();
                }
            }

            return m_instance;
        }
    }

    public static void Release()
    {
        if (m_instance != null)
        {
            m_instance = null;
        }
    }

    public virtual void Init()
    {
    }
}
