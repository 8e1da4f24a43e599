/*
 * Stand-in for the game's mod loader: the base class that a mod overrides, and the loading of a
 * bundle from the mod's assets folder.
 */
using System;
using System.IO;
using UnityEngine;

namespace TLDLoader
{
    public abstract class Mod
    {
        public abstract string ID { get; }
        public abstract string Name { get; }
        public abstract string Author { get; }
        public abstract string Version { get; }
        public virtual bool UseAssetsFolder => false;
        public virtual bool LoadInDB => false;

        public virtual void OnLoad() { }
        public virtual void OnGUI() { }
        public virtual void Update() { }
        public virtual void OnMenuLoad() { }
        public virtual void dbLoad() { }
    }

    public static class LoadAssets
    {
        /// <summary>
        /// Opens Mods/Assets/{mod ID}/{name} under the program's folder; only a mod that uses an
        /// assets folder has one.
        /// </summary>
        public static AssetBundle LoadBundle(Mod mod, string name)
        {
            if (!mod.UseAssetsFolder)
                throw new InvalidOperationException(mod.ID + " does not use an assets folder");
            return AssetBundle.LoadFromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mods", "Assets", mod.ID, name));
        }
    }
}
