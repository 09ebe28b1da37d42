/*
 * Stand-in for GDS.Monogame.ParticleSystem, which no package registry serves. A system emits bursts
 * of particles from a pool of howManyEffects full bursts; each particle flies off in the system's
 * direction and spread (every way when it has none), speeds up, turns, grows or shrinks and fades
 * out over its lifetime, then is dropped. A host names a system and carries its effects; fxFlame
 * makes its host emit by itself, rising from where the latest burst of any system was.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GDS.Monogame.ParticleSystem
{
    public class ParticleSystemBase
    {
        class Particle
        {
            public Vector2 Position, Velocity, Acceleration;
            public float Rotation, RotationSpeed, Scale, Growth, Age, Lifetime;
            public Color Color;
        }

        static readonly Random random = new Random();
        readonly List<Particle> particles = new List<Particle>();
        readonly int capacity, minNumParticles, maxNumParticles;
        readonly Texture2D texture;
        readonly Vector2 lifetime, speed, acceleration, rotationSpeed, scale, growth;
        readonly bool alphaBlend;
        readonly Color[] colors;
        readonly float direction, spread, opacity, layerDepth;

        /// <summary>Where the latest burst was emitted, or null before the first.</summary>
        internal Vector2? LastBurst { get; private set; }

        protected ParticleSystemBase(int howManyEffects, Texture2D texture, int minNumParticles, int maxNumParticles,
            Vector2 lifetime, Vector2 speed, Vector2 acceleration, Vector2 rotationSpeed, Vector2 scale,
            bool alphaBlend, Color[] colors, float direction, float spread, Vector2 growth, float opacity, float layerDepth)
        {
            capacity = howManyEffects * maxNumParticles;
            this.texture = texture;
            this.minNumParticles = minNumParticles;
            this.maxNumParticles = maxNumParticles;
            this.lifetime = lifetime;
            this.speed = speed;
            this.acceleration = acceleration;
            this.rotationSpeed = rotationSpeed;
            this.scale = scale;
            this.alphaBlend = alphaBlend;
            this.colors = colors;
            this.direction = direction;
            this.spread = spread;
            this.growth = growth;
            this.opacity = opacity;
            this.layerDepth = layerDepth;
        }

        static float Pick(Vector2 range)
        {
            return MathHelper.Lerp(range.X, range.Y, (float)random.NextDouble());
        }

        static Vector2 Heading(float angle, float spread)
        {
            angle += spread * ((float)random.NextDouble() - 0.5f);
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }

        public void AddParticles(Vector2 position)
        {
            LastBurst = position;
            int count = random.Next(minNumParticles, maxNumParticles + 1);
            for (int i = 0; i < count; i++)
                Emit(position, Heading(direction, spread) * Pick(speed));
        }

        /// <summary>Adds one particle with the given velocity, while the pool has room.</summary>
        internal void Emit(Vector2 position, Vector2 velocity)
        {
            if (particles.Count >= capacity)
                return;
            Vector2 heading = velocity == Vector2.Zero ? Vector2.Zero : Vector2.Normalize(velocity);
            particles.Add(new Particle
            {
                Position = position,
                Velocity = velocity,
                Acceleration = heading * Pick(acceleration),
                Rotation = MathHelper.TwoPi * (float)random.NextDouble(),
                RotationSpeed = Pick(rotationSpeed),
                Scale = Pick(scale),
                Growth = Pick(growth),
                Lifetime = Pick(lifetime),
                Color = colors[random.Next(colors.Length)]
            });
        }

        internal void Update(float seconds)
        {
            foreach (Particle p in particles)
            {
                p.Age += seconds;
                p.Velocity += p.Acceleration * seconds;
                p.Position += p.Velocity * seconds;
                p.Rotation += p.RotationSpeed * seconds;
                p.Scale = Math.Max(0, p.Scale + p.Growth * seconds);
            }
            particles.RemoveAll(p => p.Age >= p.Lifetime);
        }

        internal void Draw(Matrix transformation, SpriteBatch sb)
        {
            Vector2 origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
            sb.Begin(SpriteSortMode.Deferred, alphaBlend ? BlendState.AlphaBlend : BlendState.Additive,
                null, null, null, null, transformation);
            foreach (Particle p in particles)
                sb.Draw(texture, p.Position, null, p.Color * (opacity * (1 - p.Age / p.Lifetime)),
                    p.Rotation, origin, p.Scale, SpriteEffects.None, layerDepth);
            sb.End();
        }
    }

    public class ParticleSystem : ParticleSystemBase
    {
        /// <summary>A system of one colour that emits every way.</summary>
        public ParticleSystem(int howManyEffects, Texture2D texture, int minNumParticles, int maxNumParticles,
            float minLifetime, float maxLifetime, float minInitialSpeed, float maxInitialSpeed,
            float minAcceleration, float maxAcceleration, float minRotationSpeed, float maxRotationSpeed,
            float minScale, float maxScale, bool alphaBlend, Color color, float opacity, float layerDepth)
            : base(howManyEffects, texture, minNumParticles, maxNumParticles, new Vector2(minLifetime, maxLifetime),
                  new Vector2(minInitialSpeed, maxInitialSpeed), new Vector2(minAcceleration, maxAcceleration),
                  new Vector2(minRotationSpeed, maxRotationSpeed), new Vector2(minScale, maxScale), alphaBlend,
                  new[] { color }, 0, MathHelper.TwoPi, Vector2.Zero, opacity, layerDepth)
        {
        }

        /// <summary>A system of several colours that emits towards direction (radians), within spread, and grows.</summary>
        public ParticleSystem(int howManyEffects, Texture2D texture, int minNumParticles, int maxNumParticles,
            float minLifetime, float maxLifetime, float minInitialSpeed, float maxInitialSpeed,
            float minAcceleration, float maxAcceleration, float minRotationSpeed, float maxRotationSpeed,
            float minScale, float maxScale, bool alphaBlend, Color[] colors, float direction, float spread,
            float minGrowth, float maxGrowth, float opacity, float layerDepth)
            : base(howManyEffects, texture, minNumParticles, maxNumParticles, new Vector2(minLifetime, maxLifetime),
                  new Vector2(minInitialSpeed, maxInitialSpeed), new Vector2(minAcceleration, maxAcceleration),
                  new Vector2(minRotationSpeed, maxRotationSpeed), new Vector2(minScale, maxScale), alphaBlend,
                  colors, direction, spread, new Vector2(minGrowth, maxGrowth), opacity, layerDepth)
        {
        }
    }

    /// <summary>Makes its host emit particlesPerSecond by itself, rising at angle (degrees) within spread.</summary>
    public class fxFlame
    {
        readonly float particlesPerSecond, width, angle, spread, speed;
        float pending;
        static readonly Random random = new Random();

        public fxFlame(float particlesPerSecond, float width, float angle, float spread, float speed)
        {
            this.particlesPerSecond = particlesPerSecond;
            this.width = width;
            this.angle = MathHelper.ToRadians(angle);
            this.spread = MathHelper.ToRadians(spread);
            this.speed = speed;
        }

        internal void Apply(ParticleSystemBase system, Vector2 source, float seconds)
        {
            for (pending += particlesPerSecond * seconds; pending >= 1; pending--)
            {
                float a = angle + spread * ((float)random.NextDouble() - 0.5f);
                Vector2 offset = new Vector2(width * ((float)random.NextDouble() - 0.5f), 0);
                system.Emit(source + offset, new Vector2((float)Math.Cos(a), (float)Math.Sin(a)) * speed);
            }
        }
    }

    public class ParticleSystemHost
    {
        public string Name { get; private set; }
        public ParticleSystemBase ParticleSystem { get; private set; }
        public List<object> Effects { get; set; }

        public ParticleSystemHost(string name, ParticleSystemBase particleSystem)
        {
            Name = name;
            ParticleSystem = particleSystem;
        }
    }

    public class ParticleSystemManager
    {
        readonly List<ParticleSystemHost> hosts = new List<ParticleSystemHost>();

        public void Add(ParticleSystemHost host)
        {
            hosts.Add(host);
        }

        public ParticleSystemHost this[string name]
        {
            get { return hosts.Find(h => h.Name == name); }
        }

        public void Update(GameTime gameTime)
        {
            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            Vector2? source = null;
            foreach (ParticleSystemHost host in hosts)
                source = host.ParticleSystem.LastBurst ?? source;
            foreach (ParticleSystemHost host in hosts)
            {
                if (source.HasValue && host.Effects != null)
                    foreach (object effect in host.Effects)
                        if (effect is fxFlame)
                            ((fxFlame)effect).Apply(host.ParticleSystem, source.Value, seconds);
                host.ParticleSystem.Update(seconds);
            }
        }

        public void Draw(GameTime gameTime, Matrix transformation, SpriteBatch sb)
        {
            foreach (ParticleSystemHost host in hosts)
                host.ParticleSystem.Draw(transformation, sb);
        }
    }
}
