/*
 * Makes an object breakable. When its Damageable health reaches zero, its collider and renderer
 * switch off, and unless liveOnlyOnce is set it respawns with full health after respawnCooldown
 * seconds. Respawn enables both, refills health, resets the tint and subscribes to health changes.
 * Breaking unsubscribes, so there is one subscription per life. The tint goes from white at full
 * health toward red as health drops.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Collider), typeof(DontDestroyOnKillDamageable))]
public class BreakableCollision : MonoBehaviour
{
    public bool liveOnlyOnce;
    public float respawnCooldown = 3;

    Damageable damageable;

    //----------------------------------------------------------------------//
    //////////////////////////////// Events //////////////////////////////////

    void Awake()
    {
        damageable = GetComponent<Damageable>();
    }

    void Start()
    {
        Respawn();
    }

    //----------------------------------------------------------------------//
    //////////////////////////////// Desabler/Unsubcribing //////////////////////////////////

    void OnHealthChanged(float HP)
    {
        UpdateFeedBack(HP);

        if (HP <= 0)
        {
            GetComponent<Collider>().enabled = false;
            // Unsubscribing here keeps Respawn's later subscription from adding the handler twice.
            damageable.OnHealthChanged -= OnHealthChanged;

            if (!liveOnlyOnce)
            {
                StartCoroutine(WaitAndRespawn());
            }
        }
    }

    void OnDisable()
    {
        // This cancels any pending WaitAndRespawn.
        StopAllCoroutines();
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    IEnumerator WaitAndRespawn()
    {
        yield return Yielders.WaitForSeconds(respawnCooldown);
        Respawn();
    }

    void Respawn()
    {
        GetComponent<Collider>().enabled = true;
        GetComponent<Renderer>().enabled = true;
        damageable.GiveFullHP();

        UpdateFeedBack(damageable.maxHP);
        damageable.OnHealthChanged += OnHealthChanged;
    }

    void UpdateFeedBack(float HP)
    {
        if (HP > 0)
        {
            // For example, 25 HP of 100 gives gbVal 0.25, so the color is (1, 0.25, 0.25).
            float gbVal = HP / damageable.maxHP;
            GetComponent<Renderer>().material.color = new Color(1, gbVal, gbVal);
        }
        else
        {
            GetComponent<Renderer>().enabled = false;
        }
    }
}
