/*
 * Keeps string key–value preferences in memory and stores them in a binary file in a folder under
 * the user's Documents directory. The single instance is created on first access through Instanse,
 * and its constructor loads the file if it exists. The Set, Delete and pattern methods change only
 * the in-memory dictionary, and nothing reaches disk until Save rewrites the whole file. Numbers
 * are stored as text and parsed back on each Get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

namespace Assets.scripts_shared
{
    public class PcWinGamePreferences
    {
        private Dictionary<string,string> saveDictionary;
        private string pathToSaveFolder;
        private readonly string pathToDocumentsOfUser = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        private readonly string fileNameOfSave = "saveData";
        private static PcWinGamePreferences instance;
        private PcWinGamePreferences()
        {
            // CreateDirectory also returns an existing folder, so this one call makes sure the
            // folder exists and gets its full path.
            pathToSaveFolder = Directory.CreateDirectory(pathToDocumentsOfUser + "/MiniChess by Zaldaria").FullName;
            var fileName = Path.Combine(pathToSaveFolder, fileNameOfSave);
            if (File.Exists(fileName))
            {
                using (var file = File.OpenRead(fileName))
                {
                    Deserialize(file);
                }        
            }
            else
            {
                saveDictionary = new Dictionary<string, string>();
            }
        }
        public static PcWinGamePreferences Instanse
        {
            // The save file is read at this first access, not earlier.
            get { return instance ?? (instance = new PcWinGamePreferences()); }
        }
        public void DeleteKey(string key)
        {
            saveDictionary.Remove(key);
        }

        public float GetFloat(string key, float defaultValue = 0)
        {
            string value;
            // A missing key returns defaultValue. A stored text that is not a valid float makes
            // float.Parse throw.
            return saveDictionary.TryGetValue(key, out value) ? float.Parse(value) : defaultValue;
        }

        public int GetInt(string key, int defaultValue = 0)
        {
            string value;
            return saveDictionary.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        public string GetString(string key, string defaultValue = "")
        {
            string value;
            return saveDictionary.TryGetValue(key, out value) ? value : defaultValue;
        }

        public bool HasKey(string key)
        {
            return saveDictionary.ContainsKey(key);
        }

        public void Save()
        {
            Directory.CreateDirectory(pathToSaveFolder);
            // File.Create truncates any existing file, so each Save replaces everything written
            // before.
            using (var file = File.Create(Path.Combine(pathToSaveFolder, fileNameOfSave)))
            {
                Serialize(saveDictionary, file);
            }
        }

        public void SetFloat(string key, float value)
        {
            // The "R" round-trip format gives text that float.Parse turns back into the same
            // value.
            var stringValue = value.ToString("R");
            saveDictionary[key] = stringValue;
        }

        public void SetInt(string key, int value)
        {
            var stringValue = value.ToString();
            saveDictionary[key] = stringValue;
        }

        public void SetString(string key, string value)
        {
            saveDictionary[key] = value;
        }

        /// <summary>
        /// Writes an Int32 count, then each key and value as length-prefixed strings, which is the
        /// order Deserialize reads. For example, one entry "a"→"1" takes 4 + 2 + 2 = 8 bytes.
        /// </summary>
        private void Serialize(Dictionary<string, string> dictionary, FileStream stream)
        {
            var writer = new BinaryWriter(stream);
            writer.Write(dictionary.Count);
            foreach (var keyValuePair in dictionary)
            {
                writer.Write(keyValuePair.Key);
                if (keyValuePair.Value == null)
                {
                    // A null value is stored as "Enter " plus the key, so after reloading it reads
                    // back as that text, not as null.
                    writer.Write("Enter " + keyValuePair.Key);
                }
                else
                {
                    writer.Write(keyValuePair.Value);
                }
            }
            writer.Flush();
        }

        private void Deserialize(FileStream stream)
        {
            var reader = new BinaryReader(stream);
            var count = reader.ReadInt32();
            // Replaces the current dictionary. A key that appears twice in the file makes Add
            // throw.
            saveDictionary = new Dictionary<string, string>(count);
            for (int i = 0; i < count; i++)
            {
                var key = reader.ReadString();
                var value = reader.ReadString();
                saveDictionary.Add(key, value);
            }
        }

        public void SetValuesForKeysWithPattern(string pattern, string newValue)
        {
            // The keys are copied to a list first because changing a dictionary while enumerating
            // its Keys throws. Contains is a substring test, so pattern "lvl" matches both "lvl1"
            // and "bestlvl".
            foreach (var key in saveDictionary.Keys.ToList())
            {
                if (key.Contains(pattern))
                {
                    saveDictionary[key] = newValue;
                }
            }
        }

        public void DeleteKeysWithPattern(string pattern)
        {
            foreach (var key in saveDictionary.Keys.ToList())
            {
                if (key.Contains(pattern))
                {
                    saveDictionary.Remove(key);
                }
            }
        }
    }
}
