using System;
using UnityEngine;

namespace Briveria.Platform
{
    /// <summary>
    /// Engagement result.
    /// </summary>
    public enum UserEngagementResult
    {
        /// <summary>
        /// Only Success means a usable user; every other value is a distinct failure reason.
        /// </summary>
        Success,
        Failed,
        FailedNoUser,
        FailedUserUnavailable,
        FailedLoadError,
        FailedSaveError,
        FailedAborted,
    }

    /// <summary>
    /// Callback invoked when user engagement has finished.
    /// </summary>
    /// <param name="result">If result is success then some user engagement was discovered, or the user chose to log in.</param>
    public delegate void UserEngagementCallback(UserEngagementResult result);

    /// <summary>
    /// This interface provides access to user and settings as exposed by the system, Steam for example.
    /// </summary>
    public interface ISystem
    {
        /// <summary>
        /// Raised with the player index before the user is gone, giving listeners a chance to react
        /// first.
        /// </summary>
        public event UserEvent OnUserSigningOut;
        /// <summary>
        /// Raised once the system has actually removed the user.
        /// </summary>
        public event UserEvent OnUserRemovedBySystem;
        public event UserEvent OnUserDisplayInfoChanged;
        /// <summary>
        /// Receives the identifier of DLC that has become available.
        /// </summary>
        public event Action<string> OnDLCAvailable;

        /// <summary>
        /// Provides access to platform level storage.
        /// </summary>
        IStorage Storage { get; }

        /// <summary>
        /// Provides access to platform level storage used for demo disk saves.
        /// </summary>
        IStorage DemoStorage { get; }

        /// <summary>
        /// Provides access to platform level Stats and Achievements.
        /// </summary>
        IStatsAndAchievements StatsAndAchievements { get; }

        /// <summary>
        /// Should display user info if true.
        /// </summary>
        bool ShouldDisplayUserInfo { get; }

        /// <summary>
        /// Initialises the system manager should be called before use.
        /// Some systems can continue to prompt the user for this process to complete, for example Windows message prompts.
        /// The application must, therefore continue to Update while this is processing.
        /// </summary>
        void Initialise();

        /// <summary>
        /// Dispose should be called once after every successful use of Initialise. Once this is called, you can re-Initialise once again.
        /// </summary>
        void Dispose();

        /// <summary>
        /// Update should be called once a frame.
        /// Used to process user engagement events and system messages.
        /// </summary>
        void Update();

        /// <summary>
        /// Discovers if the main user engagement is ok and either fires the profile initialised callback immediately or requests that the user log in.
        /// </summary>
        void DiscoverMainUser(UserEngagementCallback onComplete);

        /// <summary>
        /// Logs in the main user.
        /// </summary>
        /// <param name="onComplete">Callback that receives a UserEngagementResult, which can fail if the user is currently unavailable or a save error occurs.</param>
        void LoginMainUser(UserEngagementCallback onComplete);

        /// <summary>
        /// Retrieves if the user is currently logged in.
        /// </summary>
        bool HasUser(int userIndex);

        /// <summary>
        /// Checks that the user still exists in the system user database.
        /// </summary>
        bool DoesUserExist(ulong userId);

        /// <summary>
        /// Retrieves the current language of the system.
        /// </summary>
        SystemLanguage GetSystemLanguage();

        /// <summary>
        /// Retrieves the id of the user in a unique consistent way.
        /// </summary>
        bool GetUserID(int userIndex, out ulong userID);

        /// <summary>
        /// Retrieves the name of the user.
        /// </summary>
        string GetUserName(int userIndex);

        /// <summary>
        /// Retrieves the image of the user.
        /// </summary>
        Texture2D GetUserImage(int userIndex);

        /// <summary>
        /// Retrieves if the system is currently showing system messages.
        /// Parts of the game may request the system to show a message and then wait for a response,
        /// so callers should check this before requesting further system UI.
        /// </summary>
        bool IsShowingSystemUI();

        /// <summary>
        /// The callback receives whether input was accepted and the entered text.
        /// </summary>
        void ShowOnScreenKeyboard(string defaultText, int maxLength, Action<bool, string> callback);

        /// <summary>
        /// Reports whether the current user owns the content with this ID.
        /// </summary>
        bool HasEntitlement(string id);

        /// <summary>
        /// Nested so implementers refer to it as ISystem.UserEvent.
        /// </summary>
        public delegate void UserEvent(int playerIndex);

    }
}
