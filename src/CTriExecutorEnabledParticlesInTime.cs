/*
 * Turns emission on and plays this object's particle system on trigger, then after time seconds
 * turns emission off. Particles already emitted are left to finish. timer is negative while idle,
 * and each trigger restarts it from the full time.
 */
using UnityEngine;

[AddComponentMenu("Trigger/EnabledParticlesInTime")]
public class CTriExecutorEnabledParticlesInTime : CTriExecutor
{
    public float time;
    private float timer = -1f;

    protected override void OnTrigger(CTriggerEvent triEvt)
    {
        particleSystem.enableEmission = true;
        particleSystem.Play();
        timer = time;
    }

    void Update()
    {
        if (timer >= 0)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                particleSystem.enableEmission = false;
                timer = -1;
            }
        }
    }
}
