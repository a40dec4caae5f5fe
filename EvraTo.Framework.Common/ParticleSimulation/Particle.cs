namespace EvraTo.Framework.Common.ParticleSimulation
{
    /// <summary>
    /// One particle of a map layer, at a pixel position of the visible map.
    /// </summary>
    public class Particle
    {
        public double X { get; set; }

        public double Y { get; set; }
    }
}
