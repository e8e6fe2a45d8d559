// Stand-in for the game engine: a particle system that simulates nothing and counts what it emits.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public struct EmitParams
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public Vector3 axisOfRotation { get; set; }
            public float rotation { get; set; }
            public float startSize { get; set; }
            public float startLifetime { get; set; }
            public Color32 startColor { get; set; }
        }

        private int _emittedCount;

        /// <summary>How many particles were emitted so far.</summary>
        public int EmittedCount { get { return _emittedCount; } }

        public void Play() { }
        public void Emit(int count) { _emittedCount += count; }
        public void Emit(EmitParams emitParams, int count) { _emittedCount += count; }
    }
}
