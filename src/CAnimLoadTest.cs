/*
 * Loads one animation clip through CAnimLoadSys, logs it, builds avatar 1 and plays that clip on
 * its model.
 */
using UnityEngine;
public class CAnimLoadTest : CGameSystem 
{
    public override bool SysEnter()
    {
        CAnimLoadSys animLoadSys = CGameRoot.GetGameSystem<CAnimLoadSys>();
        AnimationClip action = animLoadSys.LoadAnim("animation/ingame/m_score_triple_m");
        Debug.Log(action);

        CAvatar avatar = new CAvatar(1);
        avatar.CreateAvatar();
        // AddClip registers the clip under its own name so that Play can find it by that name.
        avatar.mAvatarModel.animation.AddClip(action, action.name);
        avatar.mAvatarModel.animation.Play(action.name);

        return false;
    }
}
