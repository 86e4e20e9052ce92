/*
 * Drives a CAvatar preview. CreateActor builds the avatar, and after that the part, visibility and
 * animation methods act on it and its Animation. Those methods need CreateActor to have run first,
 * because m_TestAvatar and m_Action start null. A replacement prefab is instantiated, passed to
 * CAvatar, and then the copy is destroyed.
 */
using System;
using System.IO;

using UnityEngine;


public class AvatarChange : MonoBehaviour
{
    /// <summary>
    /// These names follow the AVATARPART order, and GetPartName takes an index from 0 to 6.
    /// </summary>
    private String[] g_AvatarPartString = new string[]{  "boot","bottom","face","hair","hand" ,"leg","top"};
    private enum AVATARPART
    {
        boot,
        bottom,
        face,
        hair,
        hand,
        leg,
        top,
    }
    public GameObject[] m_PartObj;
    CAvatar m_TestAvatar = null;
    Animation m_Action;
    public int mPartCount;//部件个数
    void Awake()
    {
    }
    public void SetPartCount()
    {
        mPartCount = g_AvatarPartString.Length;
        // Makes one empty slot per part name (7 in all), dropping any earlier contents.
        m_PartObj = new GameObject[mPartCount];
    }
    public string GetPartName(int index)
    {
       return g_AvatarPartString[index];//点击textUI选中的模型名字
    }
    public void SetVisible(bool b)
    {
        m_Action.Stop();
        m_TestAvatar.SetAvatarVisible(b);
    }
    public void ReplaceItemHair(GameObject obj)
    {
        if (obj)
        {
            GameObject a = (GameObject)Instantiate(obj);
            m_TestAvatar.ReplaceHairPhysx(1000, "hair", a, null);
            DestroyImmediate(a);
        }
    }
/// <summary>
/// 替换部件
/// </summary>
/// <param name="index">模型对应的index</param>
/// <param name="partname">模型名称</param>
/// <param name="obj">模型</param>
    public void ReplaceItem(int index,string partname, GameObject obj)
    {
        if (obj)
        {
            GameObject a= (GameObject)Instantiate(obj);
            m_TestAvatar.ReplaceRolePartByPath(index, partname, a, null);
            DestroyImmediate(a);
        }
        else
        {
            // With no prefab, null is passed on, and no copy is made or destroyed.
            m_TestAvatar.ReplaceRolePartByPath(index,partname, obj, null);
        }
    }
    public void TestAnimation()
    {
        m_Action.Play("walk");

    }
    public void PlayAnimation(string animationName, string Path)
    {
        
    }
    public void PlayAnimation(AnimationClip clip)
    {
        string name = clip.name;
        // The clip is added under its own name only once, so repeat calls just play it again.
        if (m_Action[name] == null)
        {
            m_Action.AddClip(clip, name);
        }
        m_Action.Play(name);
    }
    void Start()
    {
        
       
       
    }
    public void CreateActor(int sex)
    {
        if (m_TestAvatar != null)
        {
            m_TestAvatar.DestoryAvatar();
        }
        // A sex of 0 becomes 1 for CAvatar and 1 becomes 2; 0 also selects the m_ stand clip
        // below.
        m_TestAvatar = new CAvatar(sex+1);   //此处为性别决定 目前 1为男  2:女
        // In the model's own space, this shifts it 0.9 down and 2 forward, then turns it 180
        // degrees.
        m_TestAvatar.mAvatarModel.transform.Translate(0, -0.9f, (float)2.0);
        m_TestAvatar.mAvatarModel.transform.Rotate(0, 180, 0);
        // An existing Animation is reused; otherwise one is added so later Play and AddClip calls
        // have a target.
        m_Action = (Animation)m_TestAvatar.mAvatarModel.GetComponent<Animation>();
        if (m_Action == null)
        {
            m_Action = m_TestAvatar.mAvatarModel.AddComponent<Animation>();
        }
        string name = "f_stand";
        if (sex == 0)
        {
            name = "m_stand";
        }
       if (m_Action[name] == null)
        {
        }
        
    }
    public void DeleteActor()
    {
        if (m_TestAvatar != null)
        {
            m_TestAvatar.DestoryAvatar();
        }

    }
    void Update()
    {
    }
    void LateUpdate()
    {
    }
}
