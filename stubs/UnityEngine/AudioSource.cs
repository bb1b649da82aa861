// Stand-in for the Unity engine.
using System;

namespace UnityEngine
{
    // The stand-in's speaker: Play writes the clip's name. Clips are blank (length 0), so a source that
    // does not loop stops playing at the next frame.
    public sealed class AudioSource : Behaviour
    {
        private bool mPlaying;
        private int mPlayFrame;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool mute { get; set; }

        public bool isPlaying
        {
            get { return mPlaying && (loop || Time.frameCount == mPlayFrame); }
        }

        public void Play()
        {
            PlayOneShot(clip);
        }

        // Plays a clip once on top of what the source plays; the source's clip stays.
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                return;
            }
            mPlaying = true;
            mPlayFrame = Time.frameCount;
            if (!mute)
            {
                Console.WriteLine("[audio] play " + clip.name);
            }
        }

        public void Stop()
        {
            mPlaying = false;
        }
    }
}
