// Stands in for the Unity engine: audio keeps its values and plays nothing.
namespace UnityEngine
{
    public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, IT = 10, MOD = 12, MPEG = 13, OGGVORBIS = 14, S3M = 17, WAV = 20, XM = 21 }

    public sealed class AudioClip : Object
    {
        public float length { get; set; }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    // A clip counts as playing for its length (a blank clip is over at once), or until stopped when it loops.
    public sealed class AudioSource : Behaviour
    {
        float m_PlayStart = -1f;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float time { get { return isPlaying ? Time.time - m_PlayStart : 0f; } set { } }

        public bool isPlaying
        {
            get { return m_PlayStart >= 0f && clip != null && (loop || Time.time - m_PlayStart < clip.length); }
        }

        public void Play() { m_PlayStart = Time.time; }
        public void Play(ulong delay) { Play(); }
        public void Stop() { m_PlayStart = -1f; }
        public void Pause() { m_PlayStart = -1f; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
