/*
 * xUnit tests that play the engine and the game around PlatformManager, covering the system's
 * discovery, login, sign-out events, user data, language and on-screen keyboard, file storage
 * through callbacks and coroutines, and stats and achievements. Each test gets a fresh platform:
 * the constructor points Application.persistentDataPath at a new temp folder and calls Create, and
 * Dispose tears the platform down and deletes that folder. Time moves only through RunFrames in
 * half-second steps, so timed expectations are counted in frames. Parallel runs are disabled
 * because the tests share static engine and platform state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the engine's statics (Time, Application, QualitySettings, PlatformManager).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Briveria.Platform.Tests
{
    /// <summary>
    /// Plays the engine and the game: each test reaches the platform through PlatformManager.
    /// </summary>
    public class PlatformTests : IDisposable
    {
        /// <summary>
        /// A random name per test instance keeps each test's saves apart.
        /// </summary>
        readonly string mDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        static ISystem System => PlatformManager.System;
        /// <summary>
        /// The cast reaches test-only hooks such as SignOutUser and ChangeUserDisplayInfo, and
        /// throws if the platform is not a TestSystem.
        /// </summary>
        static TestSystem TestSystem => (TestSystem)PlatformManager.System;

        public PlatformTests()
        {
            // Set before Create; the storage test expects its files under this folder, in Saves.
            Application.persistentDataPath = mDataPath;
            PlatformManager.Create();
        }

        public void Dispose()
        {
            // The platform goes first, then the folder is removed with everything in it.
            PlatformManager.Dispose();
            Directory.Delete(mDataPath, true);
        }

        /// <summary>
        /// Runs frames of half a second each, as the engine calls Update once a frame.
        /// </summary>
        static void RunFrames(int count)
        {
            // Half a second a frame: ten frames make five seconds, two frames make one second.
            Time.deltaTime = 0.5f;
            for (var i = 0; i < count; i++)
                System.Update();
        }

        /// <summary>
        /// Steps a coroutine as the engine does, resuming it once the yielded instruction stops
        /// waiting.
        /// </summary>
        static void RunCoroutine(IEnumerator coroutine)
        {
            while (coroutine.MoveNext())
            {
                var frames = 0;
                // Each yielded object is advanced until its MoveNext returns false, which for a
                // CustomYieldInstruction means until keepWaiting is false; the test fails once a
                // single wait reaches 60 polls.
                while (((IEnumerator)coroutine.Current).MoveNext())
                    Assert.True(++frames < 60, "the coroutine never resumed");
            }
        }

        [Fact]
        public void CreateHandsOutAWorkingPlatformAndDisposeClearsIt()
        {
            // The callback forms must call back before returning, since the asserts follow with no
            // frames run.
            bool saved = false, loaded = false;
            PlatformManager.Storage.SaveData("slot", new byte[] { 1 }, ok => saved = ok);
            PlatformManager.Storage.LoadData("slot", (ok, data) => loaded = ok && data[0] == 1);
            Assert.True(saved && loaded);
            Assert.NotNull(PlatformManager.StatsAndAchievements);

            // After Dispose the accessors read null, and a second Create must again yield a
            // working platform.
            PlatformManager.Dispose();
            Assert.Null(PlatformManager.System);
            Assert.Null(PlatformManager.Storage);

            PlatformManager.Create();
            Assert.NotNull(PlatformManager.Storage);
        }

        [Fact]
        public void DiscoveryFindsTheMainUserAfterFiveSeconds()
        {
            UserEngagementResult? result = null;
            System.DiscoverMainUser(r => result = r);

            // Nine frames are 4.5 seconds, still short of discovery; the tenth reaches 5 seconds
            // and must report Success.
            RunFrames(9);
            Assert.Null(result);
            Assert.False(System.HasMainUser());

            RunFrames(1);
            Assert.Equal(UserEngagementResult.Success, result);
            Assert.True(System.HasMainUser());
        }

        [Fact]
        public void LoginSignsTheMainUserInAgainAfterSignOut()
        {
            // Sign-out plus two frames, one second, removes the main user, so the login below
            // starts without one.
            TestSystem.SignOutUser(0);
            RunFrames(2);

            bool? signedInInCallback = null;
            // The callback also checks HasMainUser, so the user must already be signed in when it
            // runs, and it must run synchronously for the assert.
            System.LoginMainUser(r => signedInInCallback = r == UserEngagementResult.Success && System.HasMainUser());

            Assert.True(signedInInCallback);
            Assert.True(System.HasMainUser());
        }

        [Fact]
        public void ReadsTheUserAndTheSystem()
        {
            Assert.Equal("TEST", System.GetMainUserName());

            var image = System.GetMainUserImage();
            Assert.Equal((200, 200), (image.width, image.height));
            for (var y = 0; y < image.height; y++)
                for (var x = 0; x < image.width; x++)
                    Assert.Equal(Color.green, image.GetPixel(x, y));

            // Index 3 is expected to give ID 3, and that ID must count as an existing user.
            Assert.True(System.GetUserID(3, out var id));
            Assert.Equal(3ul, id);
            Assert.True(System.DoesUserExist(id));
            Assert.True(System.ShouldDisplayUserInfo);
            Assert.False(System.IsShowingSystemUI());
            Assert.False(System.HasEntitlement("expansion"));

            var culture = CultureInfo.CurrentUICulture;
            // Switching the UI culture to French must change the reported language; the previous
            // culture is put back afterwards.
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Assert.Equal(SystemLanguage.French, System.GetSystemLanguage());
            CultureInfo.CurrentUICulture = culture;
        }

        [Fact]
        public void SignOutRaisesSigningOutAtOnceAndRemovalAfterOneSecond()
        {
            var events = new List<string>();
            System.OnUserSigningOut += i => events.Add("signing out " + i);
            System.OnUserRemovedBySystem += i => events.Add("removed " + i);
            System.OnUserDisplayInfoChanged += i => events.Add("display " + i);
            // A null callback must be accepted; the ten frames then complete discovery so there is
            // a main user to sign out.
            System.DiscoverMainUser(null);
            RunFrames(10);

            TestSystem.SignOutUser(0);
            // Signing out is raised synchronously before any frame; removal needs two half-second
            // frames, not one.
            Assert.Equal(new[] { "signing out 0" }, events);
            RunFrames(1);
            Assert.Single(events);
            RunFrames(1);
            Assert.Equal(new[] { "signing out 0", "removed 0" }, events);
            Assert.False(System.HasMainUser());

            // Display-info changes are raised at once with the given index, even after the main
            // user has been removed.
            TestSystem.ChangeUserDisplayInfo(2);
            Assert.Equal("display 2", events[2]);
        }

        [Fact]
        public void OnScreenKeyboardCallsBackWithTheText()
        {
            (bool, string)? answer = null;
            System.ShowOnScreenKeyboard("Player", 16, (accepted, text) => answer = (accepted, text));
            // The keyboard is expected to answer at once, accepting and echoing the default text.
            Assert.Equal((true, "Player"), answer);
        }

        [Fact]
        public void StorageKeepsDataInSubfoldersUnderSaves()
        {
            const string path = "slots/one.sav";
            var storage = PlatformManager.Storage;
            // Storage and DemoStorage must be the very same instance.
            Assert.Same(storage, PlatformManager.DemoStorage);
            var results = new List<object>();

            storage.SaveData(path, new byte[] { 1, 2, 3 }, ok => results.Add(ok));
            storage.CheckData(path, exists => results.Add(exists));
            storage.LoadData(path, (ok, data) => results.Add(data));
            // A relative path with a folder lands under persistentDataPath/Saves, with the
            // subfolder created.
            Assert.True(File.Exists(Path.Combine(mDataPath, "Saves", "slots", "one.sav")));

            storage.DeleteData(path, ok => results.Add(ok));
            storage.CheckData(path, exists => results.Add(exists));
            storage.LoadData(path, (ok, data) => results.Add((ok, data)));

            // Order matters: save, check, load, delete, check, load. A missing file checks as
            // false and loads as (false, null), and Equal compares the byte arrays element by
            // element.
            Assert.Equal(new object[] { true, true, new byte[] { 1, 2, 3 }, true, false, (false, (byte[])null) }, results);
        }

        [Fact]
        public void StorageCoroutinesHandOnTheSameResults()
        {
            var storage = PlatformManager.Storage;
            var results = new List<object>();

            RunCoroutine(storage.SaveDataCoroutine("slot", new byte[] { 7 }, ok => results.Add(ok)));
            RunCoroutine(storage.CheckDataCoroutine("slot", e => results.Add(e)));
            RunCoroutine(storage.LoadDataCoroutine("slot", (ok, data) => results.Add(data[0])));
            // The delete coroutine must accept a null callback.
            RunCoroutine(storage.DeleteDataCoroutine("slot", null));
            RunCoroutine(storage.LoadDataCoroutine("slot", (ok, data) => results.Add(ok)));

            // data[0] is boxed as a byte, so the expected value needs the (byte) cast to compare
            // equal.
            Assert.Equal(new object[] { true, true, (byte)7, false }, results);
        }

        [Fact]
        public void StatsAndAchievementsReportSuccess()
        {
            var stats = PlatformManager.StatsAndAchievements;
            var results = new List<bool>();

            stats.Initialise(results.Add);
            stats.SetAchievement("first", results.Add);
            stats.SetAchievementProgress("second", 3, 10, results.Add);
            stats.ClearAchievement("first", results.Add);
            stats.StoreStatsAndAchievements(results.Add);

            // Every operation must report true synchronously, with nothing left busy afterwards.
            Assert.Equal(new[] { true, true, true, true, true }, results);
            Assert.False(stats.IsBusy);
        }
    }
}
