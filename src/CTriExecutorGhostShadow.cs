/*
 * Produces a trail of afterimages. A trigger resets the counter, and Update then clones this
 * object every spaceTime seconds until shadowCount clones have been made. Each clone loses its
 * "bodyEffect" child and its copy of this component, stops animating, and gets a new ghost-shadow
 * material with the rim colour and power. clone and time are parallel lists of each clone and its
 * remaining lifetime. In a clone's last 0.3 s its rim colour fades a step each frame, and when the
 * lifetime runs out the clone is destroyed.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Trigger/GhostShadow")]
class CTriExecutorGhostShadow : CTriExecutor 
{
    /// <summary>
    /// Starting above the default shadowCount of 4 keeps Update from spawning clones before the
    /// first trigger.
    /// </summary>
    int shadowCountIdx = 5;
    private float curTime = 0;
    public int shadowCount = 4;
    public float spaceTime = 0.5f;

    ArrayList clone = new ArrayList();
    ArrayList time = new ArrayList();
    public float ShadowDelayTime = 0.5f;

    public Color rimColor = new Color(0.79F, 0.58F, 1F, 1F);
    public float rimPower = 1.8f;
    /// <summary>
    /// Subtracted from all four rim-colour channels once per frame while alpha is still above 0.12.
    /// </summary>
    Color colorOffset = new Color(0.12f, 0.12f, 0.12f, 0.12f);

    void Update()
    {
        if (clone.Count != 0)
        {
            // Expired clones are only marked in the first pass and destroyed in the second, so the
            // walk over the parallel lists is not disturbed.
            bool[] flag = new bool[clone.Count];
            for (int i = 0; i < this.time.Count; i++)
            {
                float tm = (float)this.time[i];

                GameObject instance = (GameObject)this.clone[i];
                if (tm > 0)
                {
                    tm -= Time.deltaTime;
                    if (tm < 0.3f)
                    {
                        SkinnedMeshRenderer[] renderers = instance.GetComponentsInChildren<SkinnedMeshRenderer>();
                        // The material is taken from the first skinned renderer, changed, and
                        // assigned to every renderer, so a clone's parts all fade together.
                        Material newMat = renderers[0].sharedMaterial;
                        Color tColor = newMat.GetColor("_RimColor");
                        if (tColor.a > colorOffset.a)
                            tColor -= colorOffset;
                        newMat.SetColor("_RimColor", tColor);
                        foreach (SkinnedMeshRenderer r in renderers)
                        {
                            r.sharedMaterial = newMat;
                        }
                        MeshRenderer[] mrs = instance.GetComponentsInChildren<MeshRenderer>();
                        foreach (MeshRenderer r in mrs)
                        {
                            r.sharedMaterial = newMat;
                        }
                    }

                    this.time[i] = tm;
                }
                else
                {
                    flag[i] = true;
                }
            }
            for (int i = 0; i < flag.Length; i++)
            {
                if (flag[i])
                {
                    GameObject.Destroy((GameObject)this.clone[i], 0);
                }
            }
        }
        // With spaceTime 0.5 and a trigger at t = 10, clones appear at about 10.5, 11.0, 11.5 and
        // 12.0, which makes four for shadowCount 4.
        if (shadowCountIdx < shadowCount && Time.time - curTime > spaceTime)
        {
            GameObject tobj;
            // The copy carries this component too; destroying it stops each clone from spawning
            // clones of its own.
            tobj = (GameObject)Instantiate(gameObject);
            Destroy(tobj.transform.Find("bodyEffect").gameObject);
            CTriExecutorGhostShadow obj = tobj.GetComponent<CTriExecutorGhostShadow>();
            GameObject.Destroy(obj, 0);
            tobj.animation.animation.Stop();

            Material newMat = new Material(Shader.Find("RP/Ghost Shadow"));
            newMat.SetColor("_RimColor", rimColor);
            newMat.SetFloat("_RimPower", rimPower);

            SkinnedMeshRenderer[] renderers = tobj.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach(SkinnedMeshRenderer r in renderers)
            {
                r.sharedMaterial = newMat;
            }
            MeshRenderer[] mrs = tobj.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer r in mrs)
            {
                r.sharedMaterial = newMat;
            }

            // Each clone lives ShadowDelayTime seconds; with the default 0.5, fading starts once
            // under 0.3 s remain, about 0.2 s after spawning.
            this.time.Add(ShadowDelayTime);
            this.clone.Add(tobj);
            shadowCountIdx++;
            curTime = Time.time;
        }
    }

    protected override void OnTrigger(CTriggerEvent triEvt)
    {
        curTime = Time.time;
        shadowCountIdx = 0;
    }

}
