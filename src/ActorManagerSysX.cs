/*
 * Static helpers that set up a character GameObject: placing and resetting transforms, capping
 * shader LOD on its renderers, tagging camera-target bones, adding and removing the CAnimation
 * player, parenting effects to named dummy bones, and toggling the animations under the "b_back"
 * bone. Most helpers find child objects through Find, which matches names over every Transform
 * beneath a node, inactive ones included. Attach and remove helpers come in pairs. The attach side
 * reuses a component that is already there before adding one, so calling it twice does not stack
 * components.
 */
using UnityEngine;
using ResTable;
using csproto;

public static class ActorManagerSysX
{
    static int testavatar = 0;

    /// <summary>
    /// Zeroes local position and sets unit local scale, so an object that was just reparented or
    /// placed keeps no leftover offset or scale from earlier use.
    /// </summary>
    public static void TransformIdentity(Transform t)
    {
        t.localPosition = new Vector3(0, 0, 0);
        // A default-constructed Quaternion has all four components zero; it is assigned as-is to
        // the local rotation.
        t.localRotation = new Quaternion();
        t.localScale = new Vector3(1, 1, 1);
    }

    public static void SetPlayerPos(GameObject playerObj,GameObject AttachObj)
    {
        if (playerObj == null)
        {
            Debug.Log("playerobj null");
        }
        if (playerObj.transform == null)
        {
            Debug.Log("playerObj.transform  null");
        }
        playerObj.SetActive(true);
        // The local reset runs first so scale is back to 1 before world position and rotation are
        // copied from the attach point; scale is not copied from AttachObj.
        TransformIdentity(playerObj.transform);
        playerObj.transform.position = AttachObj.transform.position;
        playerObj.transform.rotation = AttachObj.transform.rotation;
        
    }

    public static  void ChangeShaderLod(GameObject plyer, int lod)
    {
        // Maps lod 0→100, 1→200, 2→300, and any other value, negative ones included, →200.
        int blodVal = 200;
        if (lod == 0)
        {
            blodVal = 100;
        }
        else if (lod == 1)
        {
            blodVal = 200;
        }
        else if (lod == 2)
        {
            blodVal = 300;
        }
        else
        {
            blodVal = 200;
        }
        // Passing true includes renderers on inactive children, so hidden parts of the avatar are
        // capped too.
        Renderer[] lodRenderers = plyer.GetComponentsInChildren<Renderer>(true);
        foreach (Renderer re in lodRenderers)
        {
            if (re.sharedMaterial && re.sharedMaterial.shader)
            {
                // maximumLOD belongs to the shader asset reached through sharedMaterial, so every
                // material and object using that shader is affected, not only this avatar.
                re.sharedMaterial.shader.maximumLOD = blodVal;
            }
            else{
                Debug.Log("no material in avatar");
            }
        }
    }


    /// <summary>
    /// For each camera target that actorInfo lists, looks up the bone by name under the player and
    /// stores the target id on a CTargetScene there. Names that match no bone are skipped.
    /// </summary>
    public static void AttachPlayerCameraTarget(GameObject player, SceneCfg.IActorInfo actorInfo)
    {
        int nCnt = actorInfo.GetCameraTargetCount();

        for (int i = 0; i < nCnt; i++)
        {
            string szCamerBone = actorInfo.GetCamerTargetBoneName(i);

            GameObject go = ActorManagerSysX.Find(player, szCamerBone);

            if (go)
            {
                CTargetScene sceneT = go.GetComponent<CTargetScene>();
                // Reusing an existing CTargetScene means a second call updates the id instead of
                // adding another component.
                if (sceneT == null)
                {
                    sceneT = go.AddComponent<CTargetScene>();
                }
                sceneT.mId = actorInfo.GetCamerTargetId(i);
            }
        }
    }

    public static void ClearPlayerCameraTarget(GameObject player)
    {
        if (player)
        {
            CTargetScene[] arr = player.GetComponentsInChildren<CTargetScene>(true);
            foreach (CTargetScene es in arr)
            {
                // DestroyImmediate removes the components before the call returns, unlike the
                // deferred Destroy used in RemoveTimeAble.
                Object.DestroyImmediate(es);
            }
        }
    }

    /// <summary>
    /// Adds or reuses a CAnimation on the player, sets its emotion for male or female, and starts
    /// playback at 0 from the track loader's AnimationStream.
    /// </summary>
    public static void AttachTimeAble(GameObject player, CommonEnum.Sex sex)
    {
        if (player)
        {
            GameObject goRoot = player;
            if (goRoot != null)
            {
                CAnimation ca = goRoot.GetComponent<CAnimation>();
                if (ca == null)
                {
                    ca = goRoot.AddComponent<CAnimation>();
                }
                CTrackDataLoader dta = CGameRoot.GetGameSystem<CTrackDataLoader>();
                bool isMale = false;
                // Only Male gives true; any other Sex value is treated as not male.
                if(sex == CommonEnum.Sex.Male)
                {
                    isMale = true;
                }
                ca.AttachEmotion(isMale);
                ca.BeginPlayAni(0, dta.AnimationStream);
            }
        }
    }

    /// <summary>
    /// Same as AttachTimeAble but with no emotion setup; instead it tags the animation with the
    /// player object's name before playback starts.
    /// </summary>
    public static void AttachTimeAbleCube(GameObject player)
    {
        if (player)
        {
            GameObject goRoot = player;
            if (goRoot != null)
            {
                CAnimation ca = goRoot.GetComponent<CAnimation>();
                if (ca == null)
                {
                    ca = goRoot.AddComponent<CAnimation>();
                }
                CTrackDataLoader dta = CGameRoot.GetGameSystem<CTrackDataLoader>();
                ca.playerid = player.name;
                ca.BeginPlayAni(0, dta.AnimationStream);
            }
        }
    }

    public static void RemoveTimeAble(GameObject player)
    {
        if (player)
        {
            CAnimation[] arr = player.GetComponentsInChildren<CAnimation>(true);
            foreach (CAnimation es in arr)
            {
                // Destroy is deferred to the end of the frame, so GetComponent can still return
                // these components later in the same frame.
                Object.Destroy(es);
            }
        }
    }

    /// <summary>
    /// Parents the effect under the named dummy bone and resets its local transform. If the bone is
    /// not found, the effect keeps its current parent but its local transform is still reset.
    /// </summary>
    public static void AttachEffect(GameObject player, string dummypoint, GameObject effect)
    {
        if (effect)
        {
            GameObject dummyObj = ActorManagerSysX.Find(player, dummypoint);
            if (dummyObj)
            {
                effect.transform.parent = dummyObj.transform;
            }
            ActorManagerSysX.TransformIdentity(effect.transform);
        }
    }


    /// <summary>
    /// Disables every Animation under the "b_back" bone, inactive children included;
    /// PlayWingAnimation re-enables them and plays each one's default clip.
    /// </summary>
    static public void StopWingAnimation(GameObject player)
    {
        GameObject backWing = ActorManagerSysX.Find(player, "b_back");
        Animation[] arr =backWing.GetComponentsInChildren<Animation>(true);
        foreach(Animation ani in arr)
        {
            ani.enabled=false;
        }
    }

    public static void PlayWingAnimation(GameObject player) 
    {
        GameObject backWing = ActorManagerSysX.Find(player, "b_back");
        Animation[] arr = backWing.GetComponentsInChildren<Animation>(true);
        foreach (Animation ani in arr)
        {
            ani.enabled=true;
            ani.Play();   
        }
    }

    /// <summary>
    /// Returns the first Transform named szName in GetComponentsInChildren order, which includes
    /// node itself and inactive descendants. With duplicate names, the earliest match wins. A null
    /// node gives null.
    /// </summary>
    public static GameObject Find(GameObject node, string szName)
    {
        if (node == null)
        {
            return null;
        }

        Transform[] arrTransfrom = node.GetComponentsInChildren<Transform>(true);
        foreach (Transform trans in arrTransfrom)
        {
            if (trans.name==szName)
            {
                return trans.gameObject;
            }
        }

        return null;
    }
}
