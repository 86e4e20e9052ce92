/*
 * Coroutine tests that build avatars from lists of part ids, create their models, wait and destroy
 * them, so memory and CPU use can be watched while avatars load and unload. Each test waits for
 * avatar.LoadAvatarCo to finish before it calls CreateAvatar, and it destroys the avatar last.
 * SysEnter starts only TestMultiLeakCo2, with a 0.4 second pause between steps.
 */
using UnityEngine;
using System.Collections;

public class CAvatarLoadUnLoadTest : CGameSystem 
{
    /// <summary>
    /// This is the pause between rounds in TestLongTimeLeakCo; the other tests take a waitTime
    /// parameter that hides this field.
    /// </summary>
    const float waitTime = 0.2f;

    public override bool SysEnter()
    {
        StartCoroutine(TestMultiLeakCo2(0.4f));
        return false;
    }

    /// <summary>
    /// 假设加载一个角色产生的泄露，每个角色模型和贴图只被加载了一次
    /// 1.内存不释放。
    /// 2.CPU使用率高
    /// </summary>
    /// <param name="waitTime"></param>
    /// <returns></returns>
    IEnumerator TestLeakCo1(float waitTime)
    {
        CAvatar avatar = new CAvatar(1);
        avatar.mAvatarList.Add(11080006);
        avatar.mAvatarList.Add(11060006);
        avatar.mAvatarList.Add(11020006);
        avatar.mAvatarList.Add(11050006);
        avatar.mAvatarList.Add(11040006);

        // Yielding the started coroutine suspends this test until loading ends, so CreateAvatar
        // runs only after that.
        yield return StartCoroutine(avatar.LoadAvatarCo());
        avatar.CreateAvatar();

        yield return new WaitForSeconds(waitTime);

        avatar.DestoryAvatar();
    }

    /// <summary>
    /// 假设加载两个角色产生的泄露，每个角色模型和贴图被加载了2次
    /// 1.内存不释放
    /// 2.CPU使用率高
    /// </summary>
    /// <param name="waitTime"></param>
    /// <returns></returns>
    IEnumerator TestLeakCo2(float waitTime)
    {
        CAvatar avatar = new CAvatar(2);
        avatar.mAvatarList.Add(12080002);
        avatar.mAvatarList.Add(12060004);
        avatar.mAvatarList.Add(12020002);
        avatar.mAvatarList.Add(12040002);

        yield return StartCoroutine(avatar.LoadAvatarCo());

        avatar.CreateAvatar();

        // A zero or negative waitTime skips the pause, so the avatar is destroyed in the same
        // frame it was created.
        if (waitTime > 0.0f)
        {
            yield return new WaitForSeconds(waitTime);
        }

        avatar.DestoryAvatar();
    }

    /// <summary>
    /// 很长时间泄漏内容
    /// </summary>
    /// <returns></returns>
    IEnumerator TestLongTimeLeakCo()
    {
        while (true)
        {
            // Runs forever. Each round loads one avatar of each test, shows it for 0.01 seconds
            // and destroys it, then pauses for the 0.2 second field before the next round.
            yield return StartCoroutine(TestLeakCo1(0.01f));
            yield return StartCoroutine(TestLeakCo2(0.01f));
            yield return new WaitForSeconds(waitTime);
        }
    }

    /// <summary>
    /// 假设部件替换,除部件外，每个角色和贴图被加了1次
    /// </summary>
    /// <returns></returns>
    IEnumerator TestChangeCo1()
    {
        CAvatar avatar = new CAvatar(2);
        avatar.mAvatarList.Add(12080002);
        avatar.mAvatarList.Add(12060002);
        avatar.mAvatarList.Add(12020002);
        avatar.mAvatarList.Add(12040002);

        yield return StartCoroutine(avatar.LoadAvatarCo());

        avatar.CreateAvatar();

        yield return new WaitForSeconds(5.0f);

        // GetNeedPartInfo is called before the second LoadAvatarCo and PutOn only after that load
        // finishes, so the new part is loaded before it is put on.
        avatar.GetNeedPartInfo(12060004);

        yield return StartCoroutine(avatar.LoadAvatarCo());

        avatar.PutOn(12060004);

        yield return new WaitForSeconds(5.0f);
        avatar.DestoryAvatar();
    }

    /// <summary>
    /// 泄露低于360MB,这里没有泄露
    /// </summary>
    /// <param name="waitTime"></param>
    /// <returns></returns>
    IEnumerator TestMultiLeakCo2(float waitTime)
    {
        System.Collections.Generic.List<CAvatar> avatarList = new System.Collections.Generic.List<CAvatar>();

        for (int i = 0; i < 5; i++)
        {
            CAvatar avatar = new CAvatar(2);
            // Even passes (i = 0, 2 and 4) use the first part list and odd passes (1 and 3) use
            // the second, so three avatars share one set and two share the other.
            if (i % 2 == 0)
            {
                avatar.mAvatarList.Add(12080002);
                avatar.mAvatarList.Add(12060004);
                avatar.mAvatarList.Add(12020002);
                avatar.mAvatarList.Add(12040002);
            }
            else
            {
                avatar.mAvatarList.Add(12080002);
                avatar.mAvatarList.Add(12060002);
                avatar.mAvatarList.Add(12020004);
                avatar.mAvatarList.Add(12040002);
            }
            yield return StartCoroutine(avatar.LoadAvatarCo());

            avatar.CreateAvatar();
            // Kept in the list so all five stay alive together before any of them is destroyed.
            avatarList.Add(avatar);

            if (waitTime > 0.0f)
            {
                yield return new WaitForSeconds(waitTime);
            }
        }

        for (int i = 0; i < avatarList.Count; i++)
        {
            avatarList[i].DestoryAvatar();
            if (waitTime > 0.0f)
                yield return new WaitForSeconds(waitTime);
        }
        // Once every avatar is destroyed, Unity is asked to free the assets that are no longer
        // referenced.
        Resources.UnloadUnusedAssets();
    }
}
