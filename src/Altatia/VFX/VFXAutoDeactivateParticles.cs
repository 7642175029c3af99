/*
 * Turns its GameObject off once the attached particle system, including children when
 * CheckChildren is set, reports it is no longer alive. It also exposes that state to a pool: an
 * inactive object counts as ready to use, and a game reset deactivates an active one.
 */
using Altatia.VFX;
using UnityEngine;

namespace Altatia.VFX
{

[RequireComponent(typeof(ParticleSystem))]
public class VFXAutoDeactivateParticles : MonoBehaviour, IPoolable
{
    [Tooltip("Frequency to check if ParticleSystem is stopped (0 = every frame)")]
    public float CheckRate;
    public bool CheckChildren = true;

    private ParticleSystem ps;
    private float t;

    void Awake() {
        ps = GetComponent<ParticleSystem>();
    }

    void LateUpdate() {
        t -= Time.deltaTime;
        // With CheckRate 0, t only keeps falling, so the check runs every frame.
        if (t <= CheckRate) {
            if (!ps.IsAlive(CheckChildren)) {
                gameObject.SetActive(false);
            }
            t += CheckRate;
        }
    }

    public void Desactivate() {
        gameObject.SetActive(false);
    }

    #region IPoolable implementation

    public void PoolableReset() {
        
    }

    public void OnGameReset() {
        if (gameObject.activeSelf) {
            Desactivate();
        }
    }

    public bool readyToUse {
        get {
            return !gameObject.activeSelf;
        }
    }
    #endregion
}

}
