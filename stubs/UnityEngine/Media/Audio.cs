// Stand-in for the game engine: audio clips and sources. Nothing is heard; a source holds its state
// and its play position, and each sound played and each volume change of a playing source is
// reported when the engine traces. A playing source's output is a plain 440 Hz tone at its volume.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum FFTWindow { Triangle }

    public sealed class AudioClip : Object
    {
        private float _length = 1f;

        private AudioClip() { }

        /// <summary>A blank clip for the host's scene content (placeholders from Resources last 1 s too).</summary>
        public AudioClip(string name, float length = 1f)
        {
            this.name = name;
            _length = length;
        }

        public float length { get { return _length; } }
    }

    public sealed class AudioSource : Behaviour
    {
        private AudioClip _clip;
        private float _volume = 1f;
        private float _pitch = 1f;
        private float _time;
        private bool _loop;
        private bool _isPlaying;

        public AudioClip clip { get { return _clip; } set { _clip = value; } }
        public float volume
        {
            get { return _volume; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (_isPlaying && _clip != null && v != _volume) Engine.TraceLine($"volume {_clip.name} on {gameObject.name} {Format(v)}");
                _volume = v;
            }
        }
        public float pitch { get { return _pitch; } set { _pitch = value; } }
        public bool loop { get { return _loop; } set { _loop = value; } }
        public float time { get { return _time; } set { _time = Mathf.Max(0f, value); } }
        public bool isPlaying { get { return _isPlaying; } }
        public bool bypassEffects { get; set; }
        public bool bypassListenerEffects { get; set; }
        public bool bypassReverbZones { get; set; }

        // Plays the clip from the current position (0 after it ended or stopped; kept after Pause).
        public void Play()
        {
            if (_clip == null) return;
            Engine.TraceLine($"sound {_clip.name} on {gameObject.name} volume {Format(_volume)} (play)");
            _isPlaying = true;
        }

        public void Stop()
        {
            _isPlaying = false;
            _time = 0f;
        }

        public void Pause() { _isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            Engine.TraceLine($"sound {clip.name} on {gameObject.name} volume {Format(_volume * volumeScale)}");
        }

        public void GetSpectrumData(float[] samples, int channel, FFTWindow window) { Array.Clear(samples, 0, samples.Length); }
        public void GetOutputData(float[] samples, int channel)
        {
            for (int i = 0; i < samples.Length; i++) samples[i] = _isPlaying ? _volume * Mathf.Sin((_time + i / 44100f) * 2764.6f) : 0f;
        }

        // Sound runs in real time, whatever Time.timeScale is.
        private void Update()
        {
            if (!_isPlaying || _clip == null) return;
            _time += Time.unscaledDeltaTime * Mathf.Abs(_pitch);
            if (_time < _clip.length) return;
            if (_loop && _clip.length > 0f) _time %= _clip.length;
            else Stop();
        }

        private static string Format(float value) { return value.ToString("0.###", CultureInfo.InvariantCulture); }
    }
}
