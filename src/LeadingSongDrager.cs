/*
 * Passes drag deltas to the nearest LeadingSongUICtrl, searching up from this object and including
 * it. Only the first match receives the delta, and with no match the drag is dropped.
 */
using UnityEngine;

public class LeadingSongDrager : MonoBehaviour
{
    #region 生命周期
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    #endregion

    public void OnDrag(Vector2 delta)
    {
        for(Transform tran = transform; tran  != null; tran = tran.parent)
        {
            LeadingSongUICtrl ctrl = tran.GetComponent<LeadingSongUICtrl>();
            if(ctrl != null)
            {
                ctrl.OnDrag(delta);
                break;
            }
        }
    }
}
