/*
 * Checks the ad manager, store links, native support bridges and analytics through "bench ..."
 * host commands, then reads the text lines the host records. WithAds opens the ad bench on a new
 * game and advances one frame so the bench's objects have run before use. Count tallies exact
 * matches of a line, so tests can compare counts taken before and after an action.
 */
using System.Linq;
using CyraTo.Common;
using GameApp;
using GameCore.Managers;
using GameData.Enumerators;
using Host;
using UnityEngine;
using Xunit;

namespace Dentist.Tests
{
    /// <summary>The ad manager over the dummy SDK, the platform classes and analytics, reached by the host's benches.</summary>
    public class PlatformTests
    {
        /// <summary>
        /// These are the expected lines for an interstitial show and a finished rewarded ad. Tests
        /// count them because the same line can appear more than once.
        /// </summary>
        const string Interstitial = "log Dummy <> InterstitialShow";
        const string Rewarded = "log REWARDED FINISH -> key=coins value=10";

        static GameHost WithAds()
        {
            GameHost host = Play.NewGame();
            // Command returns whether the host accepted the command.
            Assert.True(host.Command("bench ads"));
            host.Frame();
            return host;
        }

        static int Count(GameHost host, string line) => host.Lines.Count(x => x == line);

        [Fact]
        public void OnGuiCreatesTheAdManagerThatStaysThroughTheRoomIntoAnAnimalScene()
        {
            GameHost host = WithAds();
            // This warning shows the bench created the manager.
            Assert.True(host.Said("warning Create _YManager ..."));

            Assert.True(host.Click("AdsBench/TryExit"));
            Assert.True(host.Said("log Dummy <> ShowAppTryExit -> English"));
            host.Command("bench reward");
            // Exactly one reward line appears for one bench reward.
            Assert.Equal(1, Count(host, Rewarded));

            // ToTreatment reuses this host, so the same manager must still respond after the trip
            // through the room into the crocodile scene.
            Play.ToTreatment("Crocodile", GameScene.CROCODILE_SCENE, host);
            host.Command("bench more");
            Assert.True(host.Said("url market://search?q=pub:Games from DradetecGames !"));
        }

        [Fact]
        public void AClickedButtonShrinksThenRatesOpensTheSiteOrTriesToExit()
        {
            GameHost host = WithAds();
            host.Command("bench buttons");
            Transform rate = GameObject.Find("Buttons/Rate").transform;

            Assert.True(host.Press("Buttons/Rate"));
            // The button's scale is 0.89 while held and back to 1 within 0.15 seconds of release.
            // The store url has been logged by then.
            Assert.Equal(0.89f, rate.localScale.x);
            host.Release();
            host.Wait(0.15f);
            Assert.Equal(1f, rate.localScale.x);
            Assert.True(host.Said("url market://details?id=com.childrens.toy.dentist"));

            host.Click("Buttons/Site");
            host.Wait(0.15f);
            Assert.True(host.Said("url http://games.example/game/com.childrens.toy.dentist"));
            host.Click("Buttons/Exit");
            host.Wait(0.15f);
            Assert.True(host.Said("log Dummy <> ShowAppTryExit -> English"));
        }

        [Fact]
        public void YSupportShowsInterstitialsUntilAdsAreHidden()
        {
            GameHost host = WithAds();
            // Starting the game may already show interstitials, so this count is taken as a
            // baseline.
            int shown = Count(host, Interstitial);
            host.Command("bench interstitial");
            Assert.Equal(shown + 1, Count(host, Interstitial));

            // After noads the banner hides, and a further interstitial request adds nothing: the
            // count stays at baseline plus one.
            host.Command("bench noads");
            Assert.True(host.Said("log Dummy <> BannerHide"));
            host.Command("bench interstitial");
            Assert.Equal(shown + 1, Count(host, Interstitial));
        }

        [Fact]
        public void EachPlatformGivesItsStoreIdentifierAndUrls()
        {
            GameHost host = Play.NewGame();
            // Each platform line gives the class name and then four values joined by " | ", with
            // empty fields left blank. The two iOS classes differ in namespace case and report
            // different fields.
            host.Command("bench platforms");

            Assert.True(host.Said("platform CyraTo.Platforms.Android.AndroidExtra com.childrens.toy.dentist | http://games.example/game/com.childrens.toy.dentist | market://details?id=com.childrens.toy.dentist | market://search?q=pub:Games from DradetecGames !"));
            Assert.True(host.Said("platform CyraTo.Platforms.Ios.IosExtra 1234567890 | http://games.example/ios/1234567890 | itms-apps://itunes.apple.com/app/id1234567890 | "));
            Assert.True(host.Said("platform CyraTo.Platforms.iOS.IosExtra itms-apps://itunes.apple.com/app/id1234567890 | 1234567890 | itms-apps://rate/1234567890 | itms://itunes.com/apps/TopFreeApps"));
            Assert.True(host.Said("platform CyraTo.Platforms.Other.OtherExtra com.dummy.test |  |  | "));
            // Each RGB channel becomes two hex digits and alpha is dropped. 0.5 × 255 = 127.5
            // gives 7F, so the value is not rounded up.
            Assert.Equal("#FF7F00", Extra.GetColorConversion(new Color(1f, 0.5f, 0f, 1f)));
        }

        [Fact]
        public void SupportForwardsItsClientsDialogsAndQuitsOnTheExitAnswer()
        {
            GameHost host = Play.NewGame();
            // Skip(Count - 6) keeps the last six lines, so the android calls must close the log in
            // exactly this order, ending with the quit.
            host.Command("bench support android");
            Assert.Equal(new[]
            {
                "java new com.yovostudio.support.Support(null, com.yovostudio.support.IPopups)",
                "java com.yovostudio.support.Support.ToastShow(2, hello)", "log OnDialogEscape___popup",
                "java com.yovostudio.support.Support.ShowAppTryExit(10)", "log OnTryQuitApp___0", "quit"
            }, host.Lines.Skip(host.Lines.Count - 6));

            // The iOS path logs through the bridge instead of making java calls, and it ends with
            // the same quit.
            host.Command("bench support ios");
            Assert.Equal(new[]
            {
                "log IosBridgeTemp <> ShowToast  -> 2 | hello", "log OnDialogEscape___popup",
                "log IosBridgeTemp <> ShowAppTryExit  -> 10", "log OnTryQuitApp___0", "quit"
            }, host.Lines.Skip(host.Lines.Count - 5));
        }

        [Fact]
        public void FirebaseLogsItsFiveEvents()
        {
            GameHost host = Play.NewGame();
            // The parameters print float values widened to double: 0.4f appears as
            // 0.4000000059604645 and 3.14f as 3.140000104904175. The strings must match exactly.
            host.Command("bench firebase");
            Assert.Equal(new[]
            {
                "analytics login", "analytics progress percent=0.4000000059604645", "analytics post_score score=42",
                "analytics join_group group_id=spoon_welders", "analytics level_up level=5 character=mrspoon hit_accuracy=3.140000104904175"
            }, host.Lines.Skip(host.Lines.Count - 5));
        }
    }
}
