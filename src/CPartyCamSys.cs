/*
 * Third-person camera that follows the local character's root transform. Each SysUpdate, a
 * two-finger pinch sets mDis between cMinDis and cMaxDis. The camera is then placed behind the
 * focus point along the mEuler direction, pulled in when a ray hits layer 10 or 16.
 * EnterChildSceneCam freezes the camera at a fixed pose until LeaveChildSceneCam. SysEnter needs
 * CPartyRoleSys to already hold SelfRole.
 */
using UnityEngine;

public class CPartyCamSys : CGameSystem
{
    public Camera mMainCamera;
    public Transform mFocus;

    public float cCollideSpace = 0.05f;
    public float cMaxDis = 5f;
    public float cMinDis = 1f;
    public float cMaxPitch = 65f;
    public float cMinPitch = -3f;
    public float cYawSensity = 0.1f;
    public float cPitchSensity = 0.1f;
    public float cWheelSensity = 10f;

    public Vector3 mEuler = new Vector3(18f, 180, 0);
    public float mDis = 5.0f;
    /// <summary>
    /// Starts at −1, so the first frames ease outward from the focus. For example, with a target of
    /// 5 it goes −1 → 0.8 → 2.06 at 30% per frame.
    /// </summary>
    public float mDisAfterCollide = -1f;
    public float mHeight = 1.2f;

    bool mScaleVaild;
    float mScaleStartTouchDis;
    float mScaleStartDis;

    bool mDoChildSceneCam;

    public override bool SysEnter()
    {
        CPartySceneCfg cfg = CPartySceneCfg.GetCurSceneCfg();
        mMainCamera = cfg.mMainCamera.camera;

        CPartyRoleSys roleSys = CGameRoot.GetGameSystem<CPartyRoleSys>();
        mFocus = roleSys.SelfRole.Character.RootObj.transform;
        return false;
    }

    public override void SysUpdate()
    {
        if (!mDoChildSceneCam)
        {
            HandleInput();
            UpdateCameraPos();
        }
    }

    void HandleInput()
    {
        var touches = TouchSimulator.Touches;
        if(touches.Length == 2)
        {
            var touch1 = TouchSimulator.Touches[0];
            var touch2 = TouchSimulator.Touches[1];
            // Any finger touching down resets the pinch baseline to the current finger spread and
            // camera distance.
            if(touch1.phase == TouchPhase.Began || touch2.phase == TouchPhase.Began)
            {
                mScaleVaild = true;
                mScaleStartTouchDis = (touch1.position - touch2.position).magnitude;
                mScaleStartDis = mDis;
            }
            else if(touch1.phase == TouchPhase.Ended || touch2.phase == TouchPhase.Ended)
            {
                mScaleVaild = false;
            }
            else if(mScaleVaild && mScaleStartTouchDis > 0)
            {
                float dis = (touch1.position - touch2.position).magnitude;
                // Distance is inversely proportional to finger spread, so spreading zooms in. For
                // example, a 200 px start at distance 4 followed by 400 px gives 2, then the value
                // is clamped to 1–5.
                float destDis = (mScaleStartTouchDis * mScaleStartDis) / dis;
                mDis = Mathf.Clamp(destDis, cMinDis, cMaxDis);
            }
        }
    }

    void UpdateCameraPos()
    {
        if(mFocus == null)
        {
            return;
        }
        Vector3 forward = Quaternion.Euler(mEuler) * Vector3.forward;
        Vector3 selfPos = mFocus.position + Vector3.up * mHeight;
        Ray ray = new Ray(selfPos, -forward);
        // The ray is cast from the focus point backwards over the full cMaxDis regardless of the
        // current mDis, and only hits on layers 10 and 16 limit the distance.
        RaycastHit[] hits = Physics.RaycastAll(ray, cMaxDis);
        float disAfterCollide = cMaxDis;
        for(int i=0;i<hits.Length;i++)
        {
            if(hits[i].collider.gameObject.layer == 10
                || hits[i].collider.gameObject.layer == 16)
            {
                disAfterCollide = Mathf.Min(disAfterCollide, hits[i].distance);
            }
        }

        // A gap of cCollideSpace is kept in front of the nearest blocking hit.
        float totalDis = Mathf.Min(mDis, disAfterCollide - cCollideSpace);

        // The camera snaps inward at once when blocked but eases back out by 30% of the gap each
        // frame.
        if(mDisAfterCollide > totalDis)
        {
            mDisAfterCollide = totalDis;
        }
        else
        {
            mDisAfterCollide = Mathf.Lerp(mDisAfterCollide, totalDis, 0.3f);
        }

        Vector3 destPos = selfPos - forward * mDisAfterCollide;
        mMainCamera.transform.position = destPos;
        mMainCamera.transform.rotation = Quaternion.LookRotation(selfPos - destPos);
    }

    public void EnterChildSceneCam(Transform trans, float fov)
    {
        // The flag stops SysUpdate from handling input and moving the camera, so the pose set here
        // holds.
        mDoChildSceneCam = true;

        mMainCamera.transform.position = trans.position;
        mMainCamera.transform.rotation = trans.rotation;
        mMainCamera.fieldOfView = fov;
    }

    public void LeaveChildSceneCam()
    {
        mDoChildSceneCam = false;
        // Repositions the camera immediately rather than waiting for the next SysUpdate.
        UpdateCameraPos();
    }
}
