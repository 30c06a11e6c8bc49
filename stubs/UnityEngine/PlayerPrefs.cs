// Stand-in for UnityEngine.PlayerPrefs: ints kept in a file, PlayerPrefs.txt in the working
// folder or the file that the environment setting PLAYERPREFS_FILE names; Save writes it.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> ints;

        private static string path
        {
            get { return System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; }
        }

        private static Dictionary<string, int> store
        {
            get
            {
                if (ints == null)
                {
                    ints = new Dictionary<string, int>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            string[] kv = line.Split('=');
                            if (kv.Length == 2 && int.TryParse(kv[1], out int v))
                            {
                                ints[kv[0]] = v;
                            }
                        }
                    }
                }
                return ints;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return store.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            store[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(path, store.OrderBy(kv => kv.Key).Select(kv => kv.Key + "=" + kv.Value));
        }

        /// <summary> Empties the store (the file is written at the next Save). </summary>
        public static void DeleteAll()
        {
            ints = new Dictionary<string, int>();
        }
    }
}
