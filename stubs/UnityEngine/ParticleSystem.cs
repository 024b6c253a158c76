// Stand-in of the Unity engine, written for this game: a particle system draws nothing; it keeps
// whether it is playing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        [field: SerializeField] public Color startColor { get; set; } = Color.white;

        public void Play(bool withChildren = true) { ForEach(withChildren, p => p.isPlaying = true); }
        public void Stop(bool withChildren = true) { ForEach(withChildren, p => p.isPlaying = false); }

        void ForEach(bool withChildren, System.Action<ParticleSystem> action)
        {
            if (!withChildren) action(this);
            else foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) action(p);
        }
    }
}
