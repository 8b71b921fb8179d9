/*
 * Serialises the player dog and ship into one byte buffer and a file in the current directory.
 * Save clears the buffer, lets each savable append fields through the Write methods, then writes
 * the file. Load rebuilds the world, drops any quest and resets each savable, then, if the file
 * exists, reads it back from the start through the Read methods. The format has no field tags, so
 * each Load must read the same types in the same order its Save wrote them.
 */
using GameEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace PupperPirates
{
    static class SaveManager
    {
        const string saveFile = "pupperpirates.sav3";

        static List<byte> saveBuffer = new List<byte>();
        static int bufferIndex = 0;

        public static void DeleteSaveFile()
        {
            if (!File.Exists(saveFile))
                return;
            File.Delete(saveFile);
        }

        static void ResetBuffer()
        {
            saveBuffer.Clear();
            bufferIndex = 0;
        }

        static ISavable[] GetSavables()
        {
            // Order matters: saving and loading walk this array the same way.
            return new ISavable[]
            {
                PlayerDog.I, PlayerShip.I
            };
        }

        public static void Save()
        {
            ResetBuffer();
            foreach(var s in GetSavables())
                s.Save();
            File.WriteAllBytes(saveFile, saveBuffer.ToArray());
        }

        public static void Load()
        {
            ResetBuffer();
            GameWorld.Setup();
            Quest.AbandonQuest();
            foreach (var s in GetSavables())
                s.SaveReset();
            // With no save file, the freshly reset state stands as a new game.
            if (!File.Exists(saveFile))
                return;

            saveBuffer = File.ReadAllBytes(saveFile).ToList();
            foreach (var s in GetSavables())
                s.Load();
        }

        public static int ReadInt()
        {
            // Ints and floats take 4 bytes in the machine's byte order; reading past the end
            // throws.
            int i = BitConverter.ToInt32(saveBuffer.ToArray(), bufferIndex);
            bufferIndex += 4;
            return i;
        }
        public static float ReadFloat()
        {
            float f = BitConverter.ToSingle(saveBuffer.ToArray(), bufferIndex);
            bufferIndex += 4;
            return f;
        }
        public static string ReadString()
        {
            // A string is a 4-byte byte count followed by its UTF-8 bytes, so "abc" takes 7 bytes;
            // the count is in bytes, not characters.
            int stringLength = ReadInt();
            string result = Encoding.UTF8.GetString(saveBuffer.ToArray(), bufferIndex, stringLength);
            bufferIndex += stringLength;
            return result;
        }
        public static bool ReadBool()
        {
            // Any non-zero byte reads as true.
            bool result = saveBuffer[bufferIndex] > 0;
            bufferIndex++;
            return result;
        }
        public static byte ReadByte()
        {
            var result = saveBuffer[bufferIndex];
            bufferIndex++;
            return result;
        }

        public static void WriteByte(byte b)
        {
            saveBuffer.Add(b);
            bufferIndex++;
        }
        public static void WriteBool(bool b)
        {
            saveBuffer.Add(b ? (byte)1 : (byte)0);
            bufferIndex++;
        }
        public static void WriteString(string str)
        {
            byte[] strBytes = Encoding.UTF8.GetBytes(str);
            WriteInt(strBytes.Length);
            saveBuffer.AddRange(strBytes);
            bufferIndex += strBytes.Length;
        }
        public static void WriteFloat(float f)
        {
            saveBuffer.AddRange(BitConverter.GetBytes(f));
            bufferIndex += 4;
        }
        public static void WriteInt(int i)
        {
            saveBuffer.AddRange(BitConverter.GetBytes(i));
            bufferIndex += 4;
        }
    }
}
