/*
 * Stats and achievements implementation that keeps no state: it is never busy, and every operation
 * invokes its callback with true synchronously, before the call returns.
 */
using System;

namespace Briveria.Platform
{
    public class TestStatsAndAchievements : IStatsAndAchievements
    {
        public TestStatsAndAchievements()
        {
        }

        public TestStatsAndAchievements(ISystem systemManager)
        {
        }

        public bool IsBusy => false;

        public void Initialise(Action<bool> onComplete)
        {
            // The callback runs before Initialise returns and a null callback is skipped, so
            // callers waiting on IsBusy can proceed at once.
            onComplete?.Invoke(true);
        }

        public void Dispose()
        {
        }

        public void Update()
        {
        }

        public void SetAchievement(string id, Action<bool> onComplete)
        {
            onComplete?.Invoke(true);
        }

        public void SetAchievementProgress(string id, int progress, int maxProgress, Action<bool> onComplete)
        {
            onComplete?.Invoke(true);
        }

        public void ClearAchievement(string id, Action<bool> onComplete)
        {
            onComplete?.Invoke(true);
        }

        public void StoreStatsAndAchievements(Action<bool> onComplete)
        {
            onComplete?.Invoke(true);
        }

    }
}
