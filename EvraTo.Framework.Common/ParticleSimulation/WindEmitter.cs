namespace EvraTo.Framework.Common.ParticleSimulation
{
    /// <summary>
    /// Emits the particles of the map's wind layer.
    /// </summary>
    public class WindEmitter : Emitter
    {
        protected override Particle CreateParticle(double x, double y)
        {
            return new Particle { X = x, Y = y };
        }
    }
}
