using UnityEngine;

public class ParticleControl : MonoBehaviour
{
    public float mStartSize;

    private ParticleSystem mParSys;

	// Use this for initialization
	void Start ()
	{
        mParSys = gameObject.GetComponent<ParticleSystem>();

        // Without a ParticleSystem, mStartSize keeps its Inspector value.
        if (mParSys != null)
            mStartSize = mParSys.startSize;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
