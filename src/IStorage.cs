using System;

namespace Briveria.Platform
{
    /// <summary>
    /// This interface provides access to an implementation's storage.
    /// A single instance of this class should be created and some kind of singleton pattern used to access it lazily.
    /// </summary>
    public interface IStorage
    {
        /// <summary>
        /// Is the storage current processing any events.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Must complete before any data call, since paths are resolved against state set up here.
        /// </summary>
        void Initialise(Action<bool> onComplete);
        void Dispose();

        /// <summary>
        /// Update should be called once a frame.
        /// </summary>
        void Update();

        /// <summary>
        /// The callback receives whether data exists at the path, not whether the check itself
        /// succeeded.
        /// </summary>
        void CheckData(string path, Action<bool> onComplete);

        void SaveData(string path, byte[] data, Action<bool> onComplete);

        /// <summary>
        /// On failure the byte array may be null, so callers should test the flag before reading
        /// data.
        /// </summary>
        void LoadData(string path, Action<bool, byte[]> onComplete);

        void DeleteData(string path, Action<bool> onComplete);

    }
}
