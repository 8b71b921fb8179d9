/*
 * Loads images, sound sources and font families from fixed folders under Assets, relative to the
 * current working directory. Each result is cached by its file name, so repeated requests return
 * the same object. A name whose file does not exist returns null and is not cached, so every later
 * call checks the disk again.
 */
using IrrKlang;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;

namespace GameEngine
{
    /// <summary>
    /// Handle local resources
    /// </summary>
    static class Resources
    {
        static string localImageFolder = "Assets/Images/";
        static string localAudioFolder = "Assets/Audio/";
        static string localFontFolder = "Assets/Fonts/";

        /// <summary>
        /// A single engine is shared by all loaded sound sources and is created when the class is
        /// first used.
        /// </summary>
        static ISoundEngine soundEngine = new ISoundEngine();

        static Dictionary<string, Image> loadedImages = new Dictionary<string, Image>();
        static Dictionary<string, ISoundSource> loadedAudio = new Dictionary<string, ISoundSource>();
        static Dictionary<string, PrivateFontCollection> loadedFont = new Dictionary<string, PrivateFontCollection>();

        public static Image GetImage(string name)
        {
            if(loadedImages.ContainsKey(name))
                return loadedImages[name];
            
            if(File.Exists(localImageFolder + name))
            {
                loadedImages.Add(name, Image.FromFile(localImageFolder + name));
                return loadedImages[name];
            }

            // Unlike audio and fonts, a missing image is not logged.
            return null;
        }

        public static ISoundSource GetAudio(string name)
        {
            if(loadedAudio.ContainsKey(name))
                return loadedAudio[name];

            if (File.Exists(localAudioFolder + name))
            {
                loadedAudio.Add(name, soundEngine.AddSoundSourceFromFile(localAudioFolder + name));
                return loadedAudio[name];
            }

            Debug.Log("No audio found with name: " + name);

            return null;
        }

        public static FontFamily GetFontFamily(string name)
        {
            if(loadedFont.ContainsKey(name)) return loadedFont[name].Families[0];
            if (File.Exists(localFontFolder + name))
            {
                // The whole collection is kept in the cache, but only its first family is
                // returned, so a file holding several families exposes just one.
                PrivateFontCollection pfc = new PrivateFontCollection();
                pfc.AddFontFile(localFontFolder + name);
                loadedFont.Add(name, pfc);
                return loadedFont[name].Families[0];
            }

            Debug.Log("No font found with name: " + name);

            return null;
        }
    }
    }
