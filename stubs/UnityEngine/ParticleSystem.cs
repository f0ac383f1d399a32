// Engine stand-in: a particle emitter; the stand-in draws no particles.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
    }
}
