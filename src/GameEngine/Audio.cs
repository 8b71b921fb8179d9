/*
 * Plays named sounds through one IrrKlang engine per SoundType, so each type has its own master
 * volume and can be stopped on its own. AssignNameToAudioFile maps short names to file names, and
 * OneOffSound turns a name into audio data through Resources.GetAudio. Play is the per-instance
 * entry point: it plays only while the component is enabled and keeps the sound in its type's
 * list. All engines, aliases and lists are static, so every Audio component shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IrrKlang;

namespace GameEngine {
    class Audio : Component {
        /// <summary>
        /// One engine per name in SoundType, looked up by the enum's integer value; the sounds
        /// array below is built and indexed the same way.
        /// </summary>
        private static ISoundEngine[] soundEngines = Enum.GetNames(typeof(SoundType)).Select( name => new ISoundEngine()).ToArray();
        private static Dictionary<string, string> assignedAudioFiles = new Dictionary<string, string>();
        private static List<ISound>[] sounds = Enum.GetNames(typeof(SoundType)).Select(name => new List<ISound>()).ToArray();

        public Audio(GameObject gameObject) : base(gameObject, true) { }

        public static void AssignNameToAudioFile(string name, string path) {
            // The first assignment for a name wins, and later calls with the same name are
            // ignored.
            if (!assignedAudioFiles.ContainsKey(name)) {
                assignedAudioFiles.Add(name, path);
            }
        }

        private static ISoundEngine GetSoundEngine(SoundType type) {
            return soundEngines[(int)type];
        }

        private static List<ISound> GetSoundList(SoundType type) {
            return sounds[(int)type];
        }

        public void Play(string name, SoundType type = SoundType.Audio, bool loop = false, float volume = 1) {
            if (enabled) {
                ISound sound = OneOffSound(name, type, loop, volume);
                // OneOffSound returns null when the type's master volume is muted, so in that case
                // nothing is added to the list.
                if (!(sound is null))
                    GetSoundList(type).Add(sound);
            }
        }

        public static void SetMasterVolume(float volume, SoundType type = SoundType.Audio) {
            GetSoundEngine(type).SoundVolume = volume;
        }

        public static float GetMasterVolume(SoundType type = SoundType.Audio) {
            return GetSoundEngine(type).SoundVolume;
        }

        private static void CheckFinishedSounds() {
            foreach (List<ISound> list in sounds) {
                // Drops sounds whose playback has ended; this runs only at the start of
                // OneOffSound, so lists are pruned only when a new sound is started.
                list.RemoveAll(sound => sound.Finished);
            }
        }

        public static void StopAllSounds() {
            foreach (ISoundEngine engine in soundEngines) {
                engine.StopAllSounds();
            }
        }
        public static void StopAllSounds(SoundType type) {
            soundEngines[(int)type].StopAllSounds();
        }

        public static ISound OneOffSound(string name, SoundType type = SoundType.Audio, bool looped = false, float vol = 1) {
            CheckFinishedSounds();
            if (assignedAudioFiles.ContainsKey(name)) {
                // A name with no alias is passed on unchanged, so a resource name can be used
                // directly.
                name = assignedAudioFiles[name];
            }
            ISoundEngine engine = GetSoundEngine(type);
            // A volume below 0.001, such as after SetMasterVolume(0), skips playback and returns
            // null.
            if (engine.SoundVolume < 0.001f) {
                return null;
            }
            ISound sound = engine.Play2D(Resources.GetAudio(name), looped, false, false);
            sound.Volume = vol;
            return sound;
        }
    }
}
