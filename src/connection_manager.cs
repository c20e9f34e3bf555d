/*
 * The first init object to wake persists across scenes and starts a single request through the
 * shared manager. HasConnection stays false until that request ends without error.
 */
using UnityEngine;
using System.Collections;

public class connection_manager_init : MonoBehaviour {
    static bool _is_started_once = false;
    void Awake()
    {
        // Copies that wake in later scenes do nothing.
        if (!_is_started_once)
        {
            DontDestroyOnLoad(transform.gameObject);
            _is_started_once = true;
            connection_manager.Instance.init(this);
        }
    }
}


public class connection_manager {
    public static connection_manager Instance = new connection_manager();

	connection_manager()
    {
        HasConnection = false;
    }

    public bool HasConnection { get; private set; }
    public void init(MonoBehaviour target)
    {
        // The check runs once, and nothing here repeats it.
        target.StartCoroutine(tryGetConnection());
    }

    System.Collections.IEnumerator tryGetConnection()
    {
        WWW www = new WWW("http://google.com");
        yield return www;

        if (www.error != null)
        {
            HasConnection = false;
        }
        else
        {
            HasConnection = true;
        }
    }
}
