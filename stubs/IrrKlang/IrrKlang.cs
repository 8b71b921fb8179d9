// Stand-in for the IrrKlang sound library, which no package registry serves. It is not an audio
// device and plays nothing: it keeps the volumes it is given, hands out a sound for each Play2D,
// and counts a sound finished once its engine stopped it or, when it does not loop, at once.
using System.Collections.Generic;

namespace IrrKlang
{
    public class ISoundEngine
    {
        List<ISound> sounds = new List<ISound>();

        public float SoundVolume { get; set; } = 1;

        public ISoundSource AddSoundSourceFromFile(string fileName)
        {
            return new ISoundSource();
        }

        public ISound Play2D(ISoundSource source, bool playLooped, bool startPaused, bool enableSoundEffects)
        {
            ISound sound = new ISound(playLooped);
            sounds.Add(sound);
            return sound;
        }

        public void StopAllSounds()
        {
            foreach (ISound sound in sounds)
            {
                sound.stopped = true;
            }
            sounds.Clear();
        }
    }

    public class ISoundSource
    {
    }

    public class ISound
    {
        readonly bool looped;
        internal bool stopped;

        internal ISound(bool looped)
        {
            this.looped = looped;
        }

        public float Volume { get; set; } = 1;

        public bool Finished => stopped || !looped;
    }
}
