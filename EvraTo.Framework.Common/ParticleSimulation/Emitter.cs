using System;
using System.Collections.Generic;
using Telerik.Windows.Controls.Map;

namespace EvraTo.Framework.Common.ParticleSimulation
{
    /// <summary>
    /// Creates the particles of a map layer over the visible part of the map.
    /// </summary>
    public abstract class Emitter
    {
        private readonly Random _random = new Random();

        /// <summary>
        /// How many particles GenerateParticles creates.
        /// </summary>
        public int MaxParticles { get; set; }

        public int ZoomLevel { get; set; }

        /// <summary>
        /// The lowest Beaufort force the layer shows.
        /// </summary>
        public int BeaufortFilter { get; set; }

        /// <summary>
        /// North-west corner of the visible map.
        /// </summary>
        public Location GeoBoundsNW { get; set; }

        /// <summary>
        /// South-east corner of the visible map.
        /// </summary>
        public Location GeoBoundsSE { get; set; }

        /// <summary>
        /// Width of the visible map in pixels.
        /// </summary>
        public double VisibleMapX { get; set; }

        /// <summary>
        /// Height of the visible map in pixels.
        /// </summary>
        public double VisibleMapY { get; set; }

        /// <summary>
        /// Creates MaxParticles particles, each at a random point of the visible map.
        /// </summary>
        public List<Particle> GenerateParticles()
        {
            var particles = new List<Particle>();
            for (var i = 0; i < MaxParticles; i++)
            {
                particles.Add(CreateParticle(_random.NextDouble() * VisibleMapX, _random.NextDouble() * VisibleMapY));
            }

            return particles;
        }

        /// <summary>
        /// Creates one particle at the given pixel position.
        /// </summary>
        protected abstract Particle CreateParticle(double x, double y);
    }
}
