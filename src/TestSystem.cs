/*
 * ISystem implementation with no platform behind it: one storage object serves both Storage and
 * DemoStorage, and user sign-in is simulated by a small state machine driven from Update.
 * DiscoverMainUser and SignOutUser start timers that Update counts down with Time.deltaTime; when
 * a timer runs out, Update moves the state and fires the pending callback or the removal event.
 * Initialise must run before Dispose is called or the storage and achievement accessors are used,
 * since it creates those objects and the solid green user image.
 */
using System;
using UnityEngine;

namespace Briveria.Platform
{
	public class TestSystem : ISystem
	{
		#region Platform
		public event ISystem.UserEvent OnUserSigningOut;
		public event ISystem.UserEvent OnUserRemovedBySystem;
        public event ISystem.UserEvent OnUserDisplayInfoChanged;
        public event Action<string> OnDLCAvailable;
		#endregion

		#region Storage
		private TestStatsAndAchievements mStatsAndAchievements;
        private TestStorage mTestStorage;

        /// <summary>
        /// Storage and demo saves share one TestStorage and so the same Saves folder.
        /// </summary>
        IStorage ISystem.Storage => mTestStorage;
        IStorage ISystem.DemoStorage => mTestStorage;

        IStatsAndAchievements ISystem.StatsAndAchievements => mStatsAndAchievements;

        bool ISystem.ShouldDisplayUserInfo => true;

        #endregion

        #region User

        /// <summary>
        /// Seconds DiscoverMainUser waits before reporting success, counted down in Update.
        /// </summary>
        const float UserDiscoverSeconds = 5f;
        const float SigningOutSeconds = 1f;
        float mTimer;
        UserEngagementCallback mUserDiscoveredCallback;

        Texture2D mUserImage;

        /// <summary>
        /// Only SignedIn makes HasUser true, and Update advances only DiscoveringUser and
        /// SigningOut.
        /// </summary>
        enum State
        {
            Idle,
            DiscoveringUser,
            SignedIn,
            SigningOut,
        }

        State mState = State.Idle;


		#endregion

		#region ISystem implementation

		public void Initialise()
		{
            mStatsAndAchievements = new TestStatsAndAchievements();
            mTestStorage = new TestStorage();
			// Null callbacks are passed here because both Initialise methods skip a null callback.
			mTestStorage.Initialise(null);
			mStatsAndAchievements.Initialise(null);

            // A 200x200 texture, 40,000 pixels, filled with green and uploaded by Apply so that
            // GetUserImage returns a ready image.
            mUserImage = new Texture2D(200,200);
            var colours = new Color[mUserImage.width * mUserImage.height];
            for (var i = 0; i < colours.Length; i++)
                colours[i] = Color.green;
            mUserImage.SetPixels(colours);
            mUserImage.Apply();
        }

		public void Dispose()
		{
            mStatsAndAchievements.Dispose();
            mTestStorage.Dispose();
		}

		public void Update()
		{
            // The null checks allow Update to be called before Initialise has created these
            // objects.
            if (mStatsAndAchievements != null)
                mStatsAndAchievements.Update();

            if (mTestStorage != null)
                mTestStorage.Update();

            switch(mState)
            {
                case State.DiscoveringUser:
                    // Counts down by frame time; for example, at 60 frames per second the 5 second
                    // timer expires after about 300 frames.
                    mTimer -= Time.deltaTime;

                    if(mTimer <= 0f)
                    {
                        // The state changes before the callback so that HasUser already returns
                        // true inside it.
                        mState = State.SignedIn;

                        if (mUserDiscoveredCallback != null)
                            mUserDiscoveredCallback(UserEngagementResult.Success);
                    }
                    break;

                case State.SigningOut:
                    mTimer -= Time.deltaTime;

                    if (mTimer <= 0f)
                    {
                        // Moving to Idle clears the user; OnUserRemovedBySystem then reports the
                        // main user index, whichever index SignOutUser was given.
                        mState = State.Idle;

                        if (OnUserRemovedBySystem != null)
                            OnUserRemovedBySystem(SystemManagerConsts.MainUserIndex);
                    }
                    break;
            }
        }

        public void DiscoverMainUser(UserEngagementCallback onComplete)
        {
            mState = State.DiscoveringUser;
            mTimer = UserDiscoverSeconds;
            // Replaces any pending callback, and calling again restarts the full 5 second wait.
            mUserDiscoveredCallback = onComplete;
        }

        public void LoginMainUser(UserEngagementCallback onComplete)
        {
            // Succeeds immediately; the user is signed in first, so HasUser is already true inside
            // the callback.
            mState = State.SignedIn;
            onComplete(UserEngagementResult.Success);
        }

        public bool HasUser(int playerIndex)
        {
            return playerIndex == SystemManagerConsts.MainUserIndex && mState == State.SignedIn;
        }

        public bool DoesUserExist(ulong playerId)
        {
            return true;
        }

        public SystemLanguage GetSystemLanguage()
        {
            return Application.systemLanguage;
        }

        public bool GetUserID(int userIndex, out ulong userID)
        {
            userID = (ulong)userIndex;
            return true;
        }

		public string GetUserName(int playerIndex)
		{
            return "TEST";
		}

		public Texture2D GetUserImage(int playerIndex)
		{
            return mUserImage;
		}

		public bool IsShowingSystemUI()
		{
            return false;
		}

        public void SignOutUser(int playerIndex)
        {
            // Listeners hear about the sign-out at once; the removal event follows
            // SigningOutSeconds later from Update.
            if (OnUserSigningOut != null)
                OnUserSigningOut(playerIndex);

            mTimer = SigningOutSeconds;
            mState = State.SigningOut;
        }

        public void ChangeUserDisplayInfo(int playerIndex)
        {
            if (OnUserDisplayInfoChanged != null)
                OnUserDisplayInfoChanged(playerIndex);
        }

        void ISystem.ShowOnScreenKeyboard(string defaultText, int maxLength, Action<bool, string> callback)
        {
            callback(true, defaultText);
        }

        bool ISystem.HasEntitlement(string id)
        {
            return false;
        }

        #endregion
    }
}
