/*
 * Gender selection guide: clicking the female or male listener passes that gender to
 * CRoleSelectSys and then ends the guide through GuiderSys.
 */
using UnityEngine;

public class RoleSelectGuiderUICtrl : CBaseUICtrl
{
    public GameObject goMask;
    public UIEventListener m_FemaleEvtListener;
    public UIEventListener m_MaleEvtListener;

    void Start()
    {
        m_FemaleEvtListener.onClick = OnSelectFemale;
        m_MaleEvtListener.onClick = OnSelectMale;

        // 动态设置遮罩的大小，以保证遮罩足够大
        BoxCollider boxCollider = goMask.GetComponent<BoxCollider>();
        // Adding the collider when it is absent means the size assignment below always has a
        // component to set. The two-argument Vector3 leaves the depth at zero.
        if (boxCollider == null)
        {
            boxCollider = goMask.AddComponent<BoxCollider>();
        }

        boxCollider.size = new Vector3(Screen.width, Screen.height);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ReleaseTexture();
        UnityEngine.Debug.Log("ReleaseTexture");
    }


    private void OnSelectFemale( GameObject go )
    {
        CGameRoot.GetGameSystem<CRoleSelectSys>().SelectGender( ResTable.EResGender.RES_GENDER_FEMALE );
        // The gender is recorded before the guide is ended.
        CGameRoot.GetGameSystem<GuiderSys>().EndGuider();
    }

    private void OnSelectMale( GameObject go )
    {
        CGameRoot.GetGameSystem<CRoleSelectSys>().SelectGender( ResTable.EResGender.RES_GENDER_MALE );
        CGameRoot.GetGameSystem<GuiderSys>().EndGuider();
    }
}
