using System;
using System.Collections;
using System.IO;

namespace AgileNotes
{
    /// <summary>
    /// Named values kept in a small file beside the program, one "name=value" line each, so they
    /// are still there after a restart. Each instance reads the file when it is made.
    /// </summary>
    public class Settings
    {
        private static readonly string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AgileNotes.settings");
        private Hashtable values = new Hashtable();

        public Settings()
        {
            if (File.Exists(fileName))
            {
                foreach (string line in File.ReadAllLines(fileName))
                {
                    int i = line.IndexOf('=');
                    if (i > 0)
                    {
                        values[line.Substring(0, i)] = line.Substring(i + 1);
                    }
                }
            }
        }

        public string GetSetting(string name, string fallback)
        {
            return values.ContainsKey(name) ? (string)values[name] : fallback;
        }

        public void PutSetting(string name, string value)
        {
            values[name] = value;
            StreamWriter writer = new StreamWriter(fileName);
            foreach (DictionaryEntry entry in values)
            {
                writer.WriteLine(entry.Key + "=" + entry.Value);
            }
            writer.Close();
        }
    }
}
