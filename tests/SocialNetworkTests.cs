/*
 * Tests the social network API: login state, the network list, friend filters, invites and
 * publishing, stored key data, achievement syncing and external URLs. Results arrive through
 * callbacks registered before Init. Capture collects what native and managed code print. Some
 * tests terminate partway and disable native calls to check what the managed side does on its own.
 */
using System.Collections.Generic;
using System.Linq;
using EvreBex.API;
using Xunit;

using Net = EvreBex.API.SocialNetwork.SocialNetworkProfiler;
using ExtNet = EvreBex.API.SocialNetwork.SocialNetworks;

namespace EvreBex.Tests
{
    public class SocialNetworkTests : Host
    {
        [Fact]
        public void LoginAndLogoutReportTheirResults()
        {
            List<string> results = new List<string>();
            SocialNetwork.RegisterLoginCallback(delegate (int result, int network) { results.Add("in " + result + " " + network); });
            SocialNetwork.RegisterLogoutCallback(delegate (int result, int network) { results.Add("out " + result + " " + network); });
            Init();

            // Each callback logs its result and network number. VK appears as 4, while logging in
            // to the unsupported YOURCRAFT (5) and logging out of FACEBOOK (0) without a login
            // both give -1.
            SocialNetwork.ProfileSocialNetworkLogin(Net.VK, false, false);
            Assert.True(SocialNetwork.IsLogined(Net.VK));
            SocialNetwork.ProfileSocialNetworkLogout(Net.VK, false, false);
            Assert.False(SocialNetwork.IsLogined(Net.VK));
            SocialNetwork.ProfileSocialNetworkLogin(Net.YOURCRAFT, false, false);
            SocialNetwork.ProfileSocialNetworkLogout(Net.FACEBOOK, false, false);

            Assert.Equal(new[] { "in 0 4", "out 0 4", "in -1 5", "out -1 0" }, results);
            Assert.False(SocialNetwork.IsLogined(Net.YOURCRAFT));
        }

        [Fact]
        public void NetworksComeFromTheInputFile()
        {
            Init();
            // Five networks are listed, with names and support flags read from the input file that
            // the working directory set in Host makes reachable.
            Assert.Equal(5, SocialNetwork.ProfileGetSocialNetworkCount());
            Assert.Equal("Game Center", SocialNetwork.GetSocialNetworkName(Net.GAMECENTER));
            Assert.True(SocialNetwork.NetworkSupported(Net.VK));
            Assert.False(SocialNetwork.NetworkSupported(Net.YOURCRAFT));
            Assert.True(SocialNetwork.ExternalNetworkSupported(ExtNet.EXTERNAL_NETWORK_FACEBOOK));
            Assert.False(SocialNetwork.ExternalNetworkSupported(ExtNet.EXTERNAL_NETWORK_TWITTER));
        }

        [Fact]
        public void FriendListAppliesTheFilter()
        {
            SocialNetwork.SNUser[] friends = null;
            SocialNetwork.RegisterFriendListCallback(delegate (SocialNetwork.SNUser[] users) { friends = users; });
            Init();

            // ALL returns both friends, APP_USERS_ONLY keeps only Ann and APP_USERS_EXCLUDE only
            // Bob, so Ann is the app user. A friend with no avatar gets an empty string, not null.
            SocialNetwork.GetFriendList(Net.FACEBOOK, SocialNetwork.FriendListFilter.FRIENDLIST_FILTER_ALL, false, false);
            Assert.Equal(new[] { "Ann", "Bob" }, friends.Select(f => f.name));
            Assert.Equal("", friends[0].avatarUrl);
            Assert.Equal("https://a.example/bob.png", friends[1].avatarUrl);
            Assert.Equal("102", friends[1].id);
            Assert.Equal("300", friends[1].scores);

            SocialNetwork.GetFriendList(Net.FACEBOOK, SocialNetwork.FriendListFilter.FRIENDLIST_FILTER_APP_USERS_ONLY, false, false);
            Assert.Equal(new[] { "Ann" }, friends.Select(f => f.name));
            SocialNetwork.GetFriendList(Net.FACEBOOK, SocialNetwork.FriendListFilter.FRIENDLIST_FILTER_APP_USERS_EXCLUDE, false, false);
            Assert.Equal(new[] { "Bob" }, friends.Select(f => f.name));
        }

        [Fact]
        public void InviteAndPublishReachTheNetwork()
        {
            List<int> published = new List<int>();
            SocialNetwork.RegisterPublishCB(delegate (int result, int network) { published.Add(result); published.Add(network); });
            Init();
            string output = Capture(delegate
            {
                // The invite targets the user's id 101. Publishing to VK calls the publish
                // callback with result 0 and network 4.
                SocialNetwork.Invite(Net.FACEBOOK, "Join me", new SocialNetwork.SNUser("Ann", "", "101", ""), false, false);
                SocialNetwork.Publish(Net.VK, "https://game.example", "name", "caption", "description", "picture", false, false);
            });

            Assert.Contains("invite on network 0 to user '101': Join me", output);
            Assert.Contains("published on network 4: https://game.example", output);
            Assert.Equal(new[] { 0, 4 }, published);
            Core.Terminate();

            // Once native calls are disabled, an invite prints nothing from either side.
            Core.DisableNative(true);
            Assert.Equal("", Capture(delegate { SocialNetwork.Invite(Net.FACEBOOK, "Join me", false, false); }));
        }

        [Fact]
        public void SubmittedDataComesBackUnderItsKeys()
        {
            Dictionary<string, byte[]> data = null;
            SocialNetwork.RegisterGetDataCallback(delegate (Dictionary<string, byte[]> pairs) { data = pairs; });
            Init();
            // Only keys that hold data come back, so missing is left out. VK sees nothing stored
            // on FACEBOOK and gets an empty dictionary rather than null.
            SocialNetwork.SubmitData(Net.FACEBOOK, "level", new byte[] { 7, 8 }, false, false);

            SocialNetwork.GetData(Net.FACEBOOK, new[] { "level", "missing" }, false, false);
            Assert.Equal(new[] { "level" }, data.Keys);
            Assert.Equal(new byte[] { 7, 8 }, data["level"]);

            SocialNetwork.GetData(Net.VK, new[] { "level" }, false, false);
            Assert.Empty(data);
        }

        [Fact]
        public void AchievementsAreMergedAndShown()
        {
            Dictionary<int, int> merged = null;
            // Starting at 1 lets the later assert show that the callback really reported 0.
            int shown = 1;
            SocialNetwork.RegisterSynchAchievementsCallBack(delegate (int result, Dictionary<int, int> achievements) { merged = achievements; });
            SocialNetwork.RegisterShowAchievementsCallBack(delegate (int result) { shown = result; });
            Init();

            // After both syncs key 1 keeps 10 rather than the later 7, key 2 keeps 5, and key 3 is
            // added with 1.
            SocialNetwork.ProfileSyncAchievements(Net.FACEBOOK, new Dictionary<int, int> { { 1, 10 }, { 2, 5 } }, false, false);
            SocialNetwork.ProfileSyncAchievements(Net.FACEBOOK, new Dictionary<int, int> { { 1, 7 }, { 3, 1 } }, false, false);
            Assert.Equal(new Dictionary<int, int> { { 1, 10 }, { 2, 5 }, { 3, 1 } }, merged);

            SocialNetwork.ShowAchievements(Net.FACEBOOK, false, false);
            Assert.Equal(0, shown);
        }

        [Fact]
        public void ExternalNetworkUrlOpensOnlyAKnownUrl()
        {
            Init();
            string output = Capture(delegate
            {
                SocialNetwork.OpenExternalNetworkUrl(ExtNet.EXTERNAL_NETWORK_FACEBOOK);
                SocialNetwork.OpenExternalNetworkUrl(ExtNet.EXTERNAL_NETWORK_TWITTER);
            });
            // Only Facebook has a URL, so Twitter prints nothing. The native line has the library
            // prefix and ends in a bare \n.
            Assert.Equal("[hcsdkunity] open URL https://facebook.example/game\n", output);
            Core.Terminate();

            // With native calls disabled and the SDK reinitialized, the URL goes through the
            // managed engine call, whose line ends with the platform newline.
            Core.DisableNative(true);
            Init();
            output = Capture(delegate
            {
                SocialNetwork.OpenExternalNetworkUrl(ExtNet.EXTERNAL_NETWORK_FACEBOOK);
                SocialNetwork.OpenExternalNetworkUrl(ExtNet.EXTERNAL_NETWORK_TWITTER);
            });
            Assert.Equal("[UnityEngine] OpenURL https://facebook.example/game" + System.Environment.NewLine, output);
        }
    }
}
