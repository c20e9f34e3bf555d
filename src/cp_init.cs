/*
 * The first instance persists across scenes, and its Start hands itself to cp_manager.init once so
 * that campaign fetching runs on it.
 */
using UnityEngine;

public class cp_init : MonoBehaviour
{
    static bool _is_started_once = false;

    void Awake()
    {
        if (!_is_started_once)
        {
            DontDestroyOnLoad(transform.gameObject);
        }
    }

    void Start()
    {
        if (_is_started_once)
        {
            return;
        }
        _is_started_once = true;
        cp_manager.Instance.init(this);
    }
}
