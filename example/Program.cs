/*
 * Drives the platform end to end by playing both the engine and the game. It creates the platform
 * through PlatformManager, runs discovery, reads user and system details and round-trips a file
 * through the storage coroutines. It then sets an achievement and a quality level, signs the user
 * out and disposes. Timed platform behaviour advances only while RunFramesUntil or RunCoroutine is
 * looping, since those are the only places Update is called.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

namespace Briveria.Platform.Example
{
    /// <summary>
    /// Plays the engine (a frame loop and coroutine stepping) and the game, printing each result.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// One frame at 60 frames a second; MaxFrames is 3600 frames, a minute of simulated time at
        /// that rate.
        /// </summary>
        const float FrameSeconds = 1f / 60f;
        const int MaxFrames = 60 * 60;

        /// <summary>
        /// Runs frames, as the engine calls Update once a frame, until the condition holds.
        /// </summary>
        static int RunFramesUntil(Func<bool> condition)
        {
            var frames = 0;
            while (condition() == false)
            {
                // The pre-increment throws on the 3601st attempt, so at most 3600 Update calls
                // run; a condition already true returns 0 with no Update at all.
                if (++frames > MaxFrames)
                    throw new TimeoutException("Gave up after " + MaxFrames + " frames");

                // The step is set before every Update so timed platform code always sees the same
                // fixed frame length.
                Time.deltaTime = FrameSeconds;
                PlatformManager.System.Update();
            }
            return frames;
        }

        /// <summary>
        /// Steps a coroutine as the engine does, running frames while the yielded instruction
        /// keeps waiting.
        /// </summary>
        static void RunCoroutine(IEnumerator coroutine)
        {
            while (coroutine.MoveNext())
            {
                // The cast means every yield must be a CustomYieldInstruction, or an
                // InvalidCastException ends the run; the coroutine is resumed only once
                // keepWaiting turns false.
                var wait = (CustomYieldInstruction)coroutine.Current;
                RunFramesUntil(() => wait.keepWaiting == false);
            }
        }

        public static void Main()
        {
            PlatformManager.Create();
            var system = PlatformManager.System;

            // Nullable so that null means the callback has not fired yet, which is what the frame
            // loop below waits on.
            UserEngagementResult? discovered = null;
            system.DiscoverMainUser(result => discovered = result);
            var frames = RunFramesUntil(() => discovered != null);
            Console.WriteLine($"Main user discovered: {discovered} after {frames} frames");

            // The returned success flag is ignored; userID is printed as GetUserID wrote it.
            system.GetUserID(SystemManagerConsts.MainUserIndex, out var userID);
            var image = system.GetMainUserImage();
            Console.WriteLine($"User: {system.GetMainUserName()}, id {userID}, picture {image.width} x {image.height}");
            Console.WriteLine("System language: " + system.GetSystemLanguage());

            const string path = "example/greeting.txt";
            var storage = PlatformManager.Storage;
            // Each storage coroutine runs to completion before the next starts, so the check, load
            // and delete all see the file saved here.
            RunCoroutine(storage.SaveDataCoroutine(path, Encoding.UTF8.GetBytes("Hello"), ok => Console.WriteLine("Saved: " + ok)));
            RunCoroutine(storage.CheckDataCoroutine(path, exists => Console.WriteLine("Exists: " + exists)));
            // The bytes are decoded as UTF-8, matching the encoding used on save.
            RunCoroutine(storage.LoadDataCoroutine(path, (ok, data) => Console.WriteLine($"Loaded: {ok}, \"{Encoding.UTF8.GetString(data)}\"")));
            RunCoroutine(storage.DeleteDataCoroutine(path, ok => Console.WriteLine("Deleted: " + ok)));

            var stats = PlatformManager.StatsAndAchievements;
            stats.SetAchievement("FIRST_STEPS", ok => Console.WriteLine("Achievement set: " + ok));
            stats.StoreStatsAndAchievements(ok => Console.WriteLine("Stats stored: " + ok));

            // The name is matched against QualitySettings.names; the level printed is whatever
            // GetQualityLevel then returns.
            var qualitySet = QualitySettingsUtils.SetQualityLevelByName("High");
            Console.WriteLine($"Quality level High set: {qualitySet}, level {QualitySettings.GetQualityLevel()}");

            system.ShowOnScreenKeyboard("Player", 16, (accepted, text) => Console.WriteLine($"Keyboard: accepted {accepted}, \"{text}\""));

            // Set from the removal handler so the frame loop can wait for it, since removal
            // arrives on a later Update rather than inside SignOutUser.
            var removed = false;
            system.OnUserSigningOut += index => Console.WriteLine("User signing out: " + index);
            system.OnUserRemovedBySystem += index => removed = true;
            ((TestSystem)system).SignOutUser(SystemManagerConsts.MainUserIndex);
            frames = RunFramesUntil(() => removed);
            Console.WriteLine($"User removed after {frames} frames; has main user: {system.HasMainUser()}");

            // Done last; the platform accessors read null after it.
            PlatformManager.Dispose();
            Console.WriteLine("Platform disposed");
        }
    }
}
