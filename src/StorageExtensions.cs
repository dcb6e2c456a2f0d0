/*
 * Wraps each callback-based IStorage operation as a Unity coroutine, so a caller can yield return
 * storage.SaveDataCoroutine(...) and continue once the storage has reported back. Every method
 * follows the same pattern: the caller's callback runs first, then a YieldBool is flipped so the
 * coroutine resumes.
 */
using System;
using System.Collections;

namespace Briveria.Platform
{
    public static class StorageExtensions
    {
        public static IEnumerator CheckDataCoroutine(this IStorage storage, string path, Action<bool> onComplete)
        {
            // Shared between the lambda and the yield below, it stays false until the storage
            // invokes the callback.
            var hasFinished = new YieldBool();

            storage.CheckData(path, (bool exists) =>
            {
                if (onComplete != null)
                    onComplete(exists);

                // Set after onComplete so the caller's handler has finished before the waiting
                // coroutine resumes; if the storage never calls back, the coroutine keeps waiting.
                hasFinished.Value = true;
            });

            yield return hasFinished;
        }

        public static IEnumerator SaveDataCoroutine(this IStorage storage, string path, byte[] data, Action<bool> onComplete)
        {
            var hasFinished = new YieldBool();

            storage.SaveData(path, data, (bool success) =>
            {
                if (onComplete != null)
                    onComplete(success);

                hasFinished.Value = true;
            });

            yield return hasFinished;
        }

        public static IEnumerator LoadDataCoroutine(this IStorage storage, string path, Action<bool, byte[]> onComplete)
        {
            var hasFinished = new YieldBool();

            storage.LoadData(path, (bool success, byte[] data) =>
            {
                if (onComplete != null)
                    onComplete(success, data);

                hasFinished.Value = true;
            });

            yield return hasFinished;
        }

        public static IEnumerator DeleteDataCoroutine(this IStorage storage, string path, Action<bool> onComplete)
        {
            var hasFinished = new YieldBool();

            storage.DeleteData(path, (bool success) =>
            {
                if (onComplete != null)
                    onComplete(success);

                hasFinished.Value = true;
            });

            yield return hasFinished;
        }
    }
}
