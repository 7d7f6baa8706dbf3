// Stand-in for Unity's animation, sprite and sound components (the engine is not on these machines): they hold state, nothing plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly Dictionary<int, float> layerTimes = new Dictionary<int, float>();

        /// <summary>Hash 0 is the layer's current state, the only state here.</summary>
        public void Play(int stateNameHash, int layer, float normalizedTime) { layerTimes[layer] = normalizedTime; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            float time;
            layerTimes.TryGetValue(layer, out time);
            return new AnimatorStateInfo { normalizedTime = time };
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class SpriteRenderer : Component
    {
        public Color color;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool loop;
        public float spatialBlend;
        public float spread;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
