// Stand-in for Unity's Resources.Load: reads the Resources folder beside the program.
// A "<path>.layout" file gives a GameObject (a line per object: its slash path from the root,
// then its component types; a leading "-" marks an object that starts inactive), a sound file
// gives an AudioClip, any other file a TextAsset.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;
            string name = Path.GetFileName(path);
            switch (Path.GetExtension(file))
            {
                case ".layout":
                    return LoadLayout(name, File.ReadAllLines(file));
                case ".wav":
                case ".ogg":
                case ".mp3":
                    return new AudioClip { name = name };
                default:
                    return new TextAsset { name = name, text = File.ReadAllText(file) };
            }
        }

        static GameObject LoadLayout(string name, string[] lines)
        {
            GameObject root = new GameObject(name, null) { isAsset = true };
            foreach (string line in lines)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                bool active = !words[0].StartsWith("-");
                Transform t = root.transform;
                foreach (string part in words[0].TrimStart('-').Split('/').Skip(1))
                    t = t.Find(part) ?? new GameObject(part, t).transform;
                t.gameObject.activeSelf = active;
                foreach (string typeName in words.Skip(1))
                    t.gameObject.Attach((Component)Activator.CreateInstance(FindType(typeName), true));
            }
            return root;
        }

        static Type FindType(string typeName)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = assembly.GetType(typeName) ?? assembly.GetType("UnityEngine." + typeName);
                if (t != null)
                    return t;
            }
            throw new ArgumentException("No component type " + typeName);
        }
    }
}
