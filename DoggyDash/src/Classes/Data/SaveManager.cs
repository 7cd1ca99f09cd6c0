using System;
using System.IO;

namespace DoggyDash.Classes.Data
{
    /// <summary>
    /// Keeps the player's id and personal best in a file between starts: the GUID on the first
    /// line, the top score on the second.
    /// </summary>
    public class SaveManager
    {
        private string _path;

        public string PlayerGUID { get; private set; }
        public int TopScore { get; set; }

        /// <summary>
        /// Reads the file, or makes a new player id and writes it at once so it stays the same.
        /// </summary>
        public SaveManager(string path)
        {
            _path = path;
            if (File.Exists(path))
            {
                string[] lines = File.ReadAllLines(path);
                PlayerGUID = lines[0];
                TopScore = Convert.ToInt32(lines[1]);
            }
            else
            {
                PlayerGUID = Guid.NewGuid().ToString();
                Save();
            }
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllLines(_path, new[] { PlayerGUID, TopScore.ToString() });
        }
    }
}
