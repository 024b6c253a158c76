using UnityEngine;

/// <summary>
/// Destroys its particle effect once every particle system in it has stopped playing, so a
/// one-shot effect cleans itself up. A looping effect stays until its parent goes, and so does one
/// put away (inactive) to be shown again.
/// </summary>
public class ParticleSystemDestroyer : MonoBehaviour
{
    public float CheckInterval = 0.5f;

    protected ParticleSystem[] mParticleSystems;

    void Start()
    {
        mParticleSystems = GetComponentsInChildren<ParticleSystem>();
        // The first check waits one interval, so a system that starts playing on its first frame
        // is not taken for a finished one.
        InvokeRepeating("OnCheckFinished", CheckInterval, CheckInterval);
    }

    protected void OnCheckFinished()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        foreach (ParticleSystem ps in mParticleSystems)
        {
            if (ps != null && ps.isPlaying)
            {
                return;
            }
        }

        CancelInvoke("OnCheckFinished");
        Destroy(gameObject);
    }
}
