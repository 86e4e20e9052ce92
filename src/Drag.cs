/*
 * Forwards each drag delta from the OnDrag message to the assigned callback, and does nothing
 * while none is set.
 */
using UnityEngine;

/// <summary>
/// Drag
/// </summary>
public class Drag : MonoBehaviour
{

    private IDargCallback m_Callback;

    public IDargCallback DargCallback
    {
        set
        { 
            m_Callback = value;
        }
    }


    void OnDrag(Vector2 delta)
    {
        if (null != m_Callback)
        {
            m_Callback.OnDrag(delta);
        }
    }
}
