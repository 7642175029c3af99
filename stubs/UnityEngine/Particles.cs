// Stand-in for UnityEngine: ParticleSystem and its modules. Nothing is drawn or moved: particles are kept with their
// lifetime (they die when it runs out of the system's clock), Play emits the bursts, Emit adds particles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float rotation { get; set; }
            public Color32 startColor { get; set; }
            public float startSize { get; set; }
            public float startLifetime { get; set; }
            public float remainingLifetime { get; set; }
        }

        public struct EmitParams
        {
            internal bool hasPosition, hasVelocity, hasColor, hasSize, hasLifetime;
            Vector3 pos, vel; Color32 col; float size, life;
            public Vector3 position { get { return pos; } set { pos = value; hasPosition = true; } }
            public Vector3 velocity { get { return vel; } set { vel = value; hasVelocity = true; } }
            public float rotation { get; set; }
            public Color32 startColor { get { return col; } set { col = value; hasColor = true; } }
            public float startSize { get { return size; } set { size = value; hasSize = true; } }
            public float startLifetime { get { return life; } set { life = value; hasLifetime = true; } }
            public uint randomSeed { get; set; }
        }

        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public MinMaxCurve(float constant) { this.constant = constant; }
        }

        public struct Burst
        {
            public float time { get; set; }
            public short minCount { get; set; }
            public short maxCount { get; set; }
            public Burst(float time, short count) { this.time = time; minCount = maxCount = count; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
            public MinMaxCurve rate { get { return ps.emissionRate; } set { ps.emissionRate = value; } }
            public void SetBursts(Burst[] bursts) => ps.bursts = (Burst[])bursts.Clone();
        }

        readonly List<Particle> live = new List<Particle>();
        [NonSerialized] float clockOffset;
        [NonSerialized] bool playing;
        internal bool emissionEnabled = true;
        /// <summary>
        /// The rate is only stored: nothing emits by it here, while Unity emits that many particles
        /// each second as the system plays.
        /// </summary>
        internal MinMaxCurve emissionRate = new MinMaxCurve(10f);
        internal Burst[] bursts = new Burst[0];

        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public uint randomSeed { get; set; }
        public int maxParticles { get; set; } = 1000;
        public Color startColor { get; set; } = Color.white;
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public EmissionModule emission => new EmissionModule(this);

        float Clock => Time.time + clockOffset;
        public int particleCount { get { Age(); return live.Count; } }

        // Drops the particles whose lifetime ran out of the system's clock.
        void Age()
        {
            float now = Clock;
            live.RemoveAll(p => p.remainingLifetime <= now);
        }

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            foreach (var ps in Systems(withChildren))
            {
                if (ps.playing) continue;
                ps.playing = true;
                // Every burst comes out in full, as maxCount particles, the moment Play is called,
                // whatever its time. Unity emits each burst when the system's time reaches it,
                // with a random count from minCount to maxCount.
                if (ps.emissionEnabled) foreach (var b in ps.bursts) ps.Emit(b.maxCount);
            }
        }

        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { foreach (var ps in Systems(withChildren)) ps.playing = false; }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { foreach (var ps in Systems(withChildren)) ps.live.Clear(); }
        public bool IsAlive(bool withChildren) { foreach (var ps in Systems(withChildren)) if (ps.playing || ps.particleCount > 0) return true; return false; }

        /// <summary>Runs the system t seconds ahead (from its start when restart), then holds it paused there.</summary>
        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            foreach (var ps in Systems(withChildren))
            {
                if (restart) { ps.live.Clear(); ps.clockOffset = 0f; ps.playing = false; ps.Play(false); }
                ps.clockOffset += t;
                ps.playing = false;
            }
        }

        IEnumerable<ParticleSystem> Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        public void Emit(int count)
        {
            for (int i = 0; i < count; i++) Add(new EmitParams(), false);
        }

        public void Emit(EmitParams emitParams, int count)
        {
            for (int i = 0; i < count; i++) Add(emitParams, true);
        }

        void Add(EmitParams e, bool given)
        {
            Age();
            if (live.Count >= maxParticles) return;
            float life = e.hasLifetime ? e.startLifetime : startLifetime;
            live.Add(new Particle
            {
                position = e.hasPosition ? e.position : transform.position,
                velocity = e.hasVelocity ? e.velocity : transform.forward * startSpeed,
                rotation = e.rotation,
                startColor = e.hasColor ? e.startColor : (Color32)startColor,
                startSize = e.hasSize ? e.startSize : startSize,
                startLifetime = life,
                remainingLifetime = Clock + life
            });
        }

        public int GetParticles(Particle[] particles)
        {
            Age();
            float now = Clock;
            int n = Math.Min(particles.Length, live.Count);
            for (int i = 0; i < n; i++) { var p = live[i]; p.remainingLifetime -= now; particles[i] = p; }
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            float now = Clock;
            live.Clear();
            for (int i = 0; i < size && i < particles.Length; i++)
                if (particles[i].remainingLifetime > 0f) { var p = particles[i]; p.remainingLifetime += now; live.Add(p); }
        }
    }
}
