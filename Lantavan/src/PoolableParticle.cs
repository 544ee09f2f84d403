/*
 * Pooled particle effect: Begin restarts the system from a cleared state and shows the object, and
 * Update returns it to the pool once playback stops.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class PoolableParticle : PoolableMonoBehaviour
{
    # region Particle

    [SerializeField]
    private ParticleSystem _particle;
    public ParticleSystem Particle {
        get
        {
            // Falls back to the required component when the serialized field is unset.
            if (_particle == null)
            {
                _particle = GetComponent<ParticleSystem>();
            }

            return _particle;
        }
    }

    #endregion

    public override void Begin()
    {
        base.Begin();

        Particle.Stop(true);
        Particle.Clear(true);

        gameObject.SetActive(true);

        Particle.Play(true);
    }

    private void Update()
    {
        if (Particle.isPlaying) { return; }
        Return();
    }
}
