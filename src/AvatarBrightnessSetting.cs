using UnityEngine;

public class AvatarBrightnessSetting : MonoBehaviour
{

    public GameObject m_Palyer;
    float startTime = 0;
    public AnimationCurve curve;

    float fadeInTime = 2.0f;

    void Start()
    {
        startTime = Time.time;
    }
    void Update()
    {

        // The curve is sampled at time since Start, so its keys are seconds since the component
        // started.
        float b = curve.Evaluate(Time.time - startTime);

        SkinnedMeshRenderer[] smr =
            m_Palyer.GetComponentsInChildren<SkinnedMeshRenderer>(true);

        foreach (SkinnedMeshRenderer r in smr)
        {
            
            // Reading materials gives per-renderer instances, so shared material assets keep their
            // brightness.
            Material[] mat = r.materials;
            foreach (Material m in mat)
            {
                if (m.HasProperty("_Brightness"))
                {
                    m.SetFloat("_Brightness", b);
                }
            }
        }
    }
}
