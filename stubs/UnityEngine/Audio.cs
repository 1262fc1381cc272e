// Stand-in for the Unity engine (UnityEngine): plain audio. A source "plays" while its clip's
// length has not yet passed in scaled time (or until stopped). Nothing is heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; } = 44100;
        public int channels { get; private set; } = 1;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        /// <summary>A clip of lengthSamples samples (a blank placeholder here).</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { nomeProprio = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, spatialBlend;
        public bool playOnAwake = true;
        [NonSerialized] bool tocando;
        [NonSerialized] float inicio;

        public bool isPlaying => tocando && clip != null && Time.time - inicio < clip.length;

        public void Play()
        {
            tocando = clip != null;
            inicio = Time.time;
        }

        public void Stop() => tocando = false;

    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

}
