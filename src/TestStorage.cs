/*
 * File-system storage rooted in a Saves folder under Unity's persistent data path. Initialise must
 * run first to set that root; every operation then maps its relative path onto the root, does its
 * work synchronously and invokes the callback before returning.
 */
using System;
using System.IO;
using UnityEngine;

namespace Briveria.Platform
{
    public class TestStorage : IStorage
    {
        const string DataPathRoot = "Saves";

        string mDataPath;

        public bool IsBusy => false;

        public void Initialise(Action<bool> onComplete)
        {
            // Every other method builds its paths from this root, which is null until Initialise
            // runs.
            mDataPath = Path.Combine(Application.persistentDataPath, DataPathRoot);

            if (Directory.Exists(mDataPath) == false)
                Directory.CreateDirectory(mDataPath);

            onComplete?.Invoke(true);
        }

        public void Dispose()
        {
        }

        public void Update()
        {
        }

        public void CheckData(string path, Action<bool> onComplete)
        {
            var exists = File.Exists(GetStoragePath(path));

            onComplete(exists);
        }

        public void SaveData(string path, byte[] data, Action<bool> onComplete)
        {
            var storagePath = GetStoragePath(path);

            var directoryName = Path.GetDirectoryName(storagePath);
            // Creates any missing subfolders named in the relative path, for example Saves/slot1
            // for "slot1/game.sav", and does nothing when the folder already exists.
            Directory.CreateDirectory(directoryName);

            File.WriteAllBytes(storagePath, data);


            onComplete(true);
        }

        public void LoadData(string path, Action<bool, byte[]> onComplete)
        {
            var storagePath = GetStoragePath(path);

            // Check if the file has never been saved.
            if (File.Exists(storagePath) == false)
            {
                // A missing file is reported as failure with null data rather than thrown.
                onComplete?.Invoke(false, null);
                return;
            }

            var data = File.ReadAllBytes(storagePath);
            onComplete?.Invoke(true, data);
        }

        public void DeleteData(string path, Action<bool> onComplete)
        {
            File.Delete(GetStoragePath(path));

            onComplete(true);
        }

        string GetStoragePath(string path)
        {
            return Path.Combine(mDataPath, path);
        }
    }
}
