/*
 * Tests profile management, local and server saves, score submission and listing, profile info and
 * server time. Each test registers its callbacks before Init and stores what the SDK passes back
 * in locals. It asserts straight after the triggering call, which relies on the callbacks firing
 * during that call.
 */
using System;
using System.Collections.Generic;
using EvreBex.API;
using Xunit;

namespace EvreBex.Tests
{
    public class ProfileTests : Host
    {
        [Fact]
        public void LocalProfilesAreCreatedRenamedActivatedAndDeleted()
        {
            Init();
            // Init already creates one profile, so Ann and Bob get indices 1 and 2 and the count
            // is 3; the profile just created becomes active.
            Assert.Equal(1, Profile.Create("Ann"));
            Assert.Equal(2, Profile.Create("Bob"));
            Assert.Equal(3, Profile.GetQuantity());
            Assert.True(Profile.ProfileNameExists("Ann"));
            Assert.Equal(2, Profile.GetProfileIndexByName("Bob"));
            Assert.Equal(2, Profile.GetActiveProfileIndex());

            Assert.True(Profile.Activate(1));
            Assert.True(Profile.ProfileRenameActiveProfile("Anna"));
            Assert.Equal("Anna", Profile.ProfileGetNameByIndex(1));
            // ActivateNext stops at the last index instead of wrapping: from 1 it moves to 2, and
            // from 2 it stays at 2.
            Assert.Equal(2, Profile.ActivateNext());
            Assert.Equal(2, Profile.ActivateNext());
            Assert.Equal(1, Profile.ActivatePrev());

            // Profiles are [default, Anna, Bob] with 1 active. Deleting 0 shifts them to [Anna,
            // Bob] with 0 active, and Delete() with no argument removes the active Anna, leaving
            // Bob at 0.
            Assert.Equal(0, Profile.Delete(0));
            Assert.Equal(0, Profile.GetActiveProfileIndex());
            Assert.Equal(0, Profile.Delete());
            Assert.Equal("Bob", Profile.ProfileGetNameByIndex(0));
            // A profile created without a name gets the same default name as the one Init makes.
            Assert.Equal(1, Profile.Create());
            Assert.Equal("defaultUnityName", Profile.ProfileGetNameByIndex(1));
        }

        [Fact]
        public void ProfileErrorsFollowTheReturnCodes()
        {
            // Create returns -3 before Init, -1 for a name already taken, and -2 when native calls
            // are disabled.
            Assert.Equal(-3, Profile.Create("Ann"));
            Init();
            Assert.Equal(-1, Profile.Create("defaultUnityName"));
            Assert.False(Profile.ProfileNameExists("Nobody"));
            Assert.Equal(-1, Profile.GetProfileIndexByName("Nobody"));
            Assert.Null(Profile.ProfileGetNameByIndex(5));
            Assert.False(Profile.Activate(5));
            Assert.Equal(-1, Profile.Delete(5));
            Core.Terminate();

            Core.DisableNative(true);
            Assert.Equal(-2, Profile.Create("Ann"));
        }

        [Fact]
        public void LocalSavesAreKeptPerProfileAndLoadedBack()
        {
            byte[] loaded = null;
            byte[] saved = { 1, 2, 3 };
            // The save delegate reads the captured variable when Save runs, so assigning a new
            // array to saved changes what the next Save stores.
            Profile.SetSaveCallback(delegate { return saved; });
            Profile.SetLoadCallback(delegate (byte[] data) { loaded = data; });
            Init();
            Profile.Save();
            Profile.Create("Bob");
            saved = new byte[] { 9 };
            Profile.Save();

            // Each profile keeps its own save: profile 0 reloads {1, 2, 3} and Bob at 1 reloads
            // {9}.
            Profile.Activate(0);
            Profile.Reload();
            Assert.Equal(new byte[] { 1, 2, 3 }, loaded);
            Profile.Activate(1);
            Profile.Reload();
            Assert.Equal(new byte[] { 9 }, loaded);

            // With no save callback, saving the newly active Cid stores nothing, and Reload passes
            // null to the load callback.
            Profile.SetSaveCallback(null);
            Profile.Create("Cid");
            Profile.Save();
            Profile.Reload();
            Assert.Null(loaded);
        }

        [Fact]
        public void ServerSavesAreStoredLoadedAndDeleted()
        {
            byte[] loaded = null;
            bool exists = false;
            List<int> results = new List<int>();
            Profile.SetServerSaveResultCB(delegate (int result) { results.Add(result); });
            Profile.SetServerLoadResultCB(delegate (int result) { results.Add(result); });
            Profile.SetServerSaveCallback(delegate { return new byte[] { 4, 5 }; });
            Profile.SetServerLoadCallback(delegate (byte[] data) { loaded = data; });
            Profile.SetServerSaveExistCB(delegate (bool flag) { exists = flag; });
            Init();

            // Save and load results share one list in call order: 0 for the save, 0 for the first
            // load, then -1 for the load after the save was deleted.
            Profile.SaveToServer();
            Profile.IsServerSaveExists();
            Assert.True(exists);
            Profile.LoadFromServer();
            Assert.Equal(new byte[] { 4, 5 }, loaded);

            Profile.DeleteServerSave();
            Profile.IsServerSaveExists();
            Assert.False(exists);
            Profile.LoadFromServer();
            Assert.Equal(new[] { 0, 0, -1 }, results);
        }

        [Fact]
        public void ScoresAreSubmittedAndListedWithPositions()
        {
            int[] submitted = null;
            Scores.Score[] rows = null;
            Scores.RegisterSubmitScoreCallBack(delegate (int result, int global, int month, int week) { submitted = new[] { result, global, month, week }; });
            Scores.RegisterGetScoresCallBack(delegate (int result, Scores.Score[] scores) { rows = scores; });
            Init();

            // The first score of 500 reports result 0 and position 2 in the global, monthly and
            // weekly tables. The lower 200 that follows leaves the stored score at 500.
            Scores.SubmitScores(1, 500, SocialNetwork.SocialNetworkProfiler.FAKE, false, false);
            Assert.Equal(new[] { 0, 2, 2, 2 }, submitted);
            Scores.SubmitScores(1, 200, SocialNetwork.SocialNetworkProfiler.FAKE, false, false);
            Assert.Equal(500, Profile.GetScore(1));

            // The listing puts the user, with 500 points, between Ann at 1 and Bob at 3; for table
            // 2 the callback receives null.
            Scores.GetScores(1, SocialNetwork.SocialNetworkProfiler.FAKE, 0, 1, 0, 1, false, false);
            Assert.Equal(3, rows.Length);
            Assert.Equal("Ann", rows[0].Name);
            Assert.Equal(1, rows[0].Position);
            Assert.True(rows[1].User);
            Assert.Equal("500", rows[1].Points);
            Assert.Equal(3, rows[2].Position);
            Assert.Equal("Bob", rows[2].Name);

            Scores.GetScores(2, SocialNetwork.SocialNetworkProfiler.FAKE, 0, 10, 0, 0, false, false);
            Assert.Null(rows);
        }

        [Fact]
        public void ProfileInfoAndMoreGamesReachTheStandIn()
        {
            Init();
            string output = Capture(delegate
            {
                // The printed line shows that VK is passed as network 4 and that the active
                // profile still has the default name.
                Profile.GetActiveProfileInfo(SocialNetwork.SocialNetworkProfiler.VK);
                SocialNetwork.OpenMoreGamesUrl();
            });

            Assert.Contains("info of profile 'defaultUnityName' on network 4 requested", output);
            Assert.Contains("open URL https://games.example/more", output);
            Assert.True(Profile.IsMoreGamesSupported());
        }

        [Fact]
        public void ServerTimeIsTheCurrentUnixTime()
        {
            long time = 0;
            bool ok = false;
            // Nothing here calls Init. The time is counted in seconds since the Unix epoch and is
            // accepted within five seconds of the local clock.
            ServerTime.SetGetServerTimeCB(delegate (long t, bool result) { time = t; ok = result; });
            ServerTime.GetServerTime(SocialNetwork.SocialNetworkProfiler.FAKE);

            long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            Assert.True(ok);
            Assert.InRange(time, now - 5, now + 5);

            ok = false;
            // With native calls disabled the request never reports success, so ok stays false.
            Core.DisableNative(true);
            ServerTime.GetServerTime(SocialNetwork.SocialNetworkProfiler.FAKE);
            Assert.False(ok);
        }
    }
}
