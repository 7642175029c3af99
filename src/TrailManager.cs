/*
 * Deals repeated trail damage to colliders that stay inside trails. The first entry hits a
 * collider immediately. While it remains inside, it is hit again at most once per second. Enter
 * and exit calls are counted, so overlapping trail pieces count as one presence. A record with no
 * remaining presence is dropped only after its second has passed.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrailManager : UnitySingleton<TrailManager>
{
    struct TrailHit
    {
        public Collider collider;
        public float time;
        public int triggerCount;
    }

    /// <summary>
    /// TrailHit is a struct, so each change is copied out, edited and written back into the list.
    /// </summary>
    private List<TrailHit> _hits;
    private HitResolver _hitResolver;

    public override void Init()
    {
        base.Init();

        _hits = new List<TrailHit>();
        _hitResolver = GetComponent<HitResolver>();
        _hitResolver.hitProperties = new HitProperties();
        _hitResolver.hitProperties.type = HitProperties.EHitType.Laser;
        _hitResolver.hitProperties.hitDamage = EDamage.Medium;
        // No impulse is applied, so trail hits only deal Medium laser damage.
        _hitResolver.hitProperties.hitImpulseForce = EImpulse.None; // To keep the system as before the Hit Resolver modifications
        _hitResolver.Start();
    }

    // Update is called once per frame
    void Update()
    {
        // Iterates backwards so RemoveAt does not skip the next record.
        for (int i = _hits.Count - 1; i >= 0; --i)
        {
            if (Time.timeSinceLevelLoad - _hits[i].time >= 1f)
            {
                if (_hits[i].triggerCount > 0)
                {
                    _hitResolver.Process(_hits[i].collider);
                    TrailHit hit = _hits[i];
                    hit.time = Time.timeSinceLevelLoad;
                    _hits[i] = hit;
                }
                else
                {
                    _hits.RemoveAt(i);
                }
            }
        }
    }

    public int FindInHits(Collider aCollider)
    {
        for (int i = 0; i < _hits.Count; i++)
        {
            if (_hits[i].collider == aCollider)
            {
                return i;
            }
        }
        return -1;
    }

    public void OnTrailedEnter(Collider other)
    {
        int index = FindInHits(other);
        // A collider that is already recorded only gains a count, with no immediate hit. This also
        // covers re-entering within a second of leaving.
        if (index != -1)
        {
            TrailHit hit = _hits[index];
            hit.triggerCount += 1;
            _hits[index] = hit;
        }
        else
        {
            TrailHit newHit;
            newHit = new TrailHit();
            newHit.collider = other;
            newHit.time = Time.timeSinceLevelLoad;
            newHit.triggerCount = 1;
            _hits.Add(newHit);

            _hitResolver.Process(other);
        }
    }

    public void OnTrailedExit(Collider other)
    {
        int index = FindInHits(other);
        if (index != -1)
        {
            TrailHit hit = _hits[index];
            hit.triggerCount -= 1;
            _hits[index] = hit;
        }
    }
}
