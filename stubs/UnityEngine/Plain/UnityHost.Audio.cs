// The host side of the audio and random stand-ins (not Unity API): the clips a source was asked to play, and a fixed
// random seed so that a test meets the same chance rolls every run.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        public static IReadOnlyList<AudioClip> PlayedClips(AudioSource source) { return source.playedClips; }

        public static void SeedRandom(int seed) { Random.InitState(seed); }
    }
}
