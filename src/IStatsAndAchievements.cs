using System;

namespace Briveria.Platform
{
    /// <summary>
    /// This interface provides access to an implementation's system for Stats and Achievements.
    /// This is the platform system you'd normally find in a platform like Steam.
    /// Where this is not a feature, for example on mobile or console, the implementation should
    /// instead use a server/cloud based system connected to "of_AchievementAndStats.asset".
    /// </summary>
    public interface IStatsAndAchievements
    {
        /// <summary>
        /// Is the system busy (initialising or storing stats/achievements).
        /// When initialising, wait until this is false so that we have user stat/achievements available.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// The callback receives true when user stats and achievements are ready; callers may also
        /// wait for IsBusy to clear.
        /// </summary>
        void Initialise(Action<bool> onComplete);
        void Dispose();
        /// <summary>
        /// Update should be called once a frame in order for the IsBusy to be eventually resolved.
        /// </summary>
        void Update();

        /// <summary>
        /// Each call reports success through its callback; implementations may invoke it
        /// synchronously before returning.
        /// </summary>
        void SetAchievement(string id, Action<bool> onComplete);
        /// <summary>
        /// Progress is reported against maxProgress, so both values describe the same scale.
        /// </summary>
        void SetAchievementProgress(string id, int progress, int maxProgress, Action<bool> onComplete);
        void ClearAchievement(string id, Action<bool> onComplete);
        /// <summary>
        /// Commits pending achievement and stat changes; IsBusy may stay true until Update has run
        /// enough frames.
        /// </summary>
        void StoreStatsAndAchievements(Action<bool> onComplete);
    }
}
