/*
 * Gives a MonoBehaviour subclass a static Instance. The first access finds a component of type T
 * in the scene, or else creates a GameObject with one under a "Boot" object kept across scene
 * loads. Awake registers the first instance and calls Init on every instance. DestroySelf runs
 * Dispose, clears the reference and destroys the GameObject, so the next access builds a new one.
 */
using UnityEngine;

// 配合泛型1. 使用自身作为泛型限制 2. 支持公共无参数构造函数
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T mInstance = null;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(T)) as T;
                if (mInstance == null)
                {
                    GameObject goInstance = new GameObject(typeof(T).Name);
                    // AddComponent runs Awake at once, which finds mInstance still null, registers
                    // the component and calls Init; the assignment then stores the same object.
                    mInstance = goInstance.AddComponent<T>();

                    // 非销毁节点
                    GameObject bootModule = GameObject.Find("Boot");  
                    if (bootModule == null)
                    {
                        bootModule = new GameObject("Boot");
                        // Only a newly created Boot is marked persistent; an existing object named
                        // Boot is used as it is.
                        DontDestroyOnLoad(bootModule);
                    }
                    if (bootModule != null)
                    {                        
                        goInstance.transform.parent = bootModule.transform;                        
                    }
                    
                }
            }
            return mInstance;
        }
    }

    public void Startup()
    {

    }

    private void Awake()
    {
        if (mInstance == null)
        {
            // A later instance leaves the first as Instance but still runs Init.
            mInstance = this as T;
        }

        Init();
    }

    protected virtual void Init()
    {

    }

    /// <summary>
    /// 销毁单例
    /// </summary>
    public void DestroySelf()
    {
        Dispose();
        mInstance = null;
        Destroy(gameObject);
    }

    public virtual void Dispose()
    {

    }
}
