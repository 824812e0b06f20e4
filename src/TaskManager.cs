using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Persistent singleton that hosts coroutines and relays Update and OnGUI to subscribers for code
/// that is not a MonoBehaviour.
/// </summary>
public class TaskManager : MonoBehaviour
{
    //////////////////////////////////////////////////
    //TASK MANAGER
    
    static TaskManager s_instance;
        
    public static TaskManager Instance
    {
        get
        {
            if(s_instance != null)
			{
                return s_instance;
			}
            
            // Returns null during shutdown instead of recreating an object that would outlive
            // scene teardown; callers must handle null then.
            if(InitGame.ApplicationIsQuitting == true)
			{
                return null;
			}
            
            
            GameObject go = new GameObject("TaskManager");
            s_instance = go.AddComponent<TaskManager>();
            DontDestroyOnLoad(s_instance.gameObject);
            
            return s_instance;
        }
    }
    
    /// <summary>
    /// Empty delegates let the events be raised without a null check.
    /// </summary>
    public event Action OnUpdate = delegate { };
    public event Action OnOnGUI = delegate { };
    
    /// <summary>
    /// Calling this only forces the Instance getter to create the object early.
    /// </summary>
    public void Poke()
    {
		// Nothing to do.
    }
    
    /// <summary>
    /// Start a new coroutine.
    /// </summary>
    public void StartNewCoroutine(IEnumerator coroutine)
    {
        StartCoroutine(coroutine);
    }
    
	/// <summary>
    /// Create a instance of a GameObject prefab.
    /// </summary>
    /// <param name='prefab'>GameObject prefab</param>
    /// <example><code>
    /// public GameObject prefab;
    /// void Awake()
    /// {
    ///   TaskManager.Instance.NewObject(prefab);
    /// }
    /// </code></example>
    public GameObject NewObject(GameObject prefab)
    {
        GameObject go = Instantiate(prefab) as GameObject;
        
        return go;
    }
 
    /// <summary>
    /// Create a instance of a GameObject prefab.
    /// </summary>
    /// <param name='prefab'>GameObject prefab</param>
    /// <param name='position'>Position in the World</param>
    /// <param name='rotation'>Rotation</param>
    /// <example><code>
    /// public GameObject prefab;
    /// void Awake()
    /// {
    ///   TaskManager.Instance.NewObject(prefab);
    /// }
    /// </code></example>
    public GameObject NewObject(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        GameObject go = Instantiate(prefab, position, rotation) as GameObject;
        
        return go;
    }
    

    private void Update()
    {
        OnUpdate();
    }
    
    private void OnGUI()
    {
        OnOnGUI();
    }
    
    /// <summary>
    /// Destroy a GameObject instance.
    /// </summary>
    /// <param name='go'> GameObject instance</param>
    public void DestroyNew(GameObject go)
    {
        // Skips null or already destroyed objects, since the Unity null check also covers
        // destroyed ones.
        if(go == null)
		{
            return;
		}
        
        Destroy(go);
    }
    
    /// <summary>
    /// Destroy immediate a GameObject instance.
    /// </summary>
    /// <param name='go'> GameObject instance</param>
    public void DestroyImmediateNew(GameObject go)
    {
        if(go == null)
		{
            return;
		}
        
        DestroyImmediate(go);
    }
    
    
    
}
