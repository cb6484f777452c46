// A stand-in for the Unity engine: audio keeps what is set and plays nothing (AudioClip,
// AudioSource, AudioMixer, AudioMixerGroup).
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public AudioMixerGroup outputAudioMixerGroup;
        public bool isPlaying { get; private set; }
        // the clip of the last PlayOneShot
        public AudioClip lastOneShot { get; private set; }

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
    }
}

namespace UnityEngine.Audio
{
    // exposed parameters by name
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;
    }
}
