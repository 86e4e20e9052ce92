/*
 * Adds layered arm and mouth clips to the local player's avatar and blends them. BeginStart must
 * run first: it finds the model, picks mouth clip names by gender, and loads any missing clips
 * onto layers limited to the clavicle or face bones. The other methods blend those clips by name,
 * raising or lowering the arm and switching between the mouth-open and resting mouth clips.
 */
using UnityEngine;

public class Mc_ctrl : MonoBehaviour
{
    private GameObject m_MainPlayer;
    /// <summary>
    /// These names are set by BeginStart, and the mouth names stay null unless Gender is Female or
    /// Male.
    /// </summary>
    private string aninmName=null;
    private string aninmName1 =null;
    private string aninmName4 =null;

    public void start()
    {


    }

    public void BeginStart()
    {
        CActorSys cActorSys = CGameRoot.GetGameSystem<CActorSys>();
        CCharacter e = cActorSys.GetSelfChar();

        if (e == null)
            return;
       
       m_MainPlayer = e.AvatarModel;

       CommonEnum.Sex sex = e.Gender;
        if (null == m_MainPlayer)
            return;
        // Bones are matched by exact name anywhere under the model, and each clip below is limited
        // to one of them.
        GameObject rightarm = Find(m_MainPlayer, "Bip001 L Clavicle");
        GameObject face = Find(m_MainPlayer, "face");

        Animation anim = m_MainPlayer.GetComponent<Animation>();
        if (sex == CommonEnum.Sex.Female)
        {
            aninmName4 = "f_mouth_open";
            aninmName1 = "f_mouth_01";
        }
        else if (sex == CommonEnum.Sex.Male)
        {
            aninmName4 = "m_mouth_open";
            aninmName1 = "m_mouth_01";
        }

        // The arm clip is the same for both genders and loads through CAnimLoadSys, while the
        // mouth clips load from Resources.
        aninmName = "f_hand_l";
        string aniLoadPath = "animation/ingame/" + aninmName;
        string aniLoadPath4 = "animation/mouth/" + aninmName4;
        string aniLoadPath1 = "animation/mouth/" + aninmName1;

        if (anim)
        {
            if (anim[aninmName] == null)
            {
                CAnimLoadSys sys = CGameRoot.GetGameSystem<CAnimLoadSys>();
                AnimationClip clip = sys.LoadAnim(aniLoadPath);

                anim.AddClip(clip, clip.name);

                if (anim[aninmName] != null)
                {
                    // Layer 2 plus a mixing transform lets this clip move only the clavicle and
                    // the bones below it, on top of the base animation.
                    m_MainPlayer.transform.animation[aninmName].layer = 2;

                    m_MainPlayer.transform.animation[aninmName].AddMixingTransform(rightarm.transform);
                }
                
            }
            if (anim[aninmName1] == null)
            {
                AnimationClip clip = (AnimationClip)Resources.Load(aniLoadPath1, typeof(AnimationClip)) as AnimationClip;
                anim.AddClip(clip, clip.name);

                if (anim[aninmName1] != null)
                {
                    // Both mouth clips share layer 5 and the face bones, so their weights decide
                    // which mouth pose shows.
                    m_MainPlayer.transform.animation[aninmName1].layer = 5;
                    m_MainPlayer.transform.animation[aninmName1].AddMixingTransform(face.transform);
                }
            }

            if (anim[aninmName4] == null)
            {
                AnimationClip clip = (AnimationClip)Resources.Load(aniLoadPath4, typeof(AnimationClip)) as AnimationClip;
                anim.AddClip(clip, clip.name);

                if (anim[aninmName4] != null)
                {
                    m_MainPlayer.transform.animation[aninmName4].layer = 5;
                    m_MainPlayer.transform.animation[aninmName4].AddMixingTransform(face.transform);
                }
            }

        }
    }
    public void mc_up()
    {

        
        if (m_MainPlayer)
        { 

            // Blend fades the weight over Unity's default 0.3 seconds and leaves other clips
            // playing.
            m_MainPlayer.animation.Blend(aninmName, 1.0f);
        }
       
    }
    public void mc_down()
    {
        if (m_MainPlayer)
        { 
            m_MainPlayer.animation.Blend(aninmName, 0.0f);
            m_MainPlayer.animation.Blend(aninmName4, 0.0f);
            // Lowering the arm also sets the mouth back to the resting clip.
            m_MainPlayer.animation.Blend(aninmName1, 1.0f);
        }

    }
    public void playlip()
    {
        if ((m_MainPlayer && m_MainPlayer.animation[aninmName4] != null))
        {
            // The open clip is rewound so each call restarts it; it plays at half speed and blends
            // to weight 0.8.
            m_MainPlayer.animation[aninmName4].time = 0;
            m_MainPlayer.animation.Blend(aninmName1, 0.0f);
            m_MainPlayer.animation[aninmName4].speed = 0.5f;
            m_MainPlayer.animation.Blend(aninmName4, 0.8f);
        }
    }
    public void stoplip()
    {
        if (m_MainPlayer)
        {
            m_MainPlayer.animation.Blend(aninmName4, 0.0f);
            m_MainPlayer.animation.Blend(aninmName1, 1.0f);
        }
    }
    public void longgerlip()
    {
        if (m_MainPlayer)
        {
            m_MainPlayer.animation.Blend(aninmName1, 0.0f);

            m_MainPlayer.animation[aninmName4].time = 0;
            // This is slower than playlip (0.2 against 0.5) and reaches full weight.
            m_MainPlayer.animation[aninmName4].speed = 0.2f;
            m_MainPlayer.animation.Blend(aninmName4, 1.0f);
        }
    }

    public GameObject Find(GameObject node, string szName)
    {
        if (node == null) return null;

        // Only active objects are searched, the node itself included, and the first match in
        // hierarchy order is returned.
        Transform[] trans = node.GetComponentsInChildren<Transform>();
        foreach (Transform t in trans) if (t.name == szName) return t.gameObject;

        return null;
    }
}
