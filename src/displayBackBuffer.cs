/*
 * Shows the scene render texture on a quad scaled to the screen size, or destroys itself when
 * there is no texture.
 */
using UnityEngine;

public class displayBackBuffer : MonoBehaviour
{
    public MeshRenderer m_MeshRender;
    public Camera m_CameraforBackBuffer;

    void Awake()
    {
        SceneLODSys pSvr  = CGameRoot.GetGameSystem<SceneLODSys>();
        if (null != pSvr && null != pSvr.GetSceneRenderTexture())
        {
            m_MeshRender.gameObject.transform.localScale = new Vector3(pSvr.m_Width, pSvr.m_Height, 1.0f);
            // The orthographic size is half the visible height, so the quad fills the view; a
            // height of 1080 gives 539.
            m_CameraforBackBuffer.orthographicSize = (pSvr.m_Height / 2 - 1);
            m_MeshRender.material.mainTexture = pSvr.GetSceneRenderTexture();
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
