/*
 * Holds the single process-wide ISystem, which Create builds and initialises and Dispose tears
 * down; Storage, DemoStorage and StatsAndAchievements forward to it and yield null while no system
 * exists.
 */
using UnityEngine;

namespace Briveria.Platform
{
    public static class PlatformManager
    {
        public static ISystem System { get; private set; } = null;

        public static IStorage Storage => System?.Storage;
        public static IStorage DemoStorage => System?.DemoStorage;

        public static IStatsAndAchievements StatsAndAchievements => System?.StatsAndAchievements;

        public static void Create()
        {
            ISystem systemManager = new TestSystem();

            if (systemManager != null)
            {
                systemManager.Initialise();
                // Assigned only after Initialise returns, so System stays null if Initialise
                // throws.
                System = systemManager;
            }
        }

        public static void Dispose()
        {
            if (System != null)
            {
                System.Dispose();
                System = null;
            }
        }

    }
}
