/*
 * Drives the main screen through each way out of it: the two tip links, the options menu, the
 * navigation drawer, the back key and the floating button. Each test starts from Launch and acts
 * through Tap, Up, Back or PickMenu. It then reads the Screen text dump or waits for the top
 * activity to change. With ads: true, back and the floating button first show an ad that Back must
 * dismiss.
 */
using Olevel_necta_exams;
using Xunit;

namespace Tests
{
    public class MainScreenTest : AppTest
    {
        public MainScreenTest(ServerFixture server) : base(server)
        {
        }

        [Fact]
        public void ExamTipsOpenAndUpCloses()
        {
            Launch();
            Tap("linktextview2");
            Assert.Contains("Toolbar toolbar \"EXAMINATIONS TIPS\"", Screen);
            Assert.Contains("Exam Tip #15", Screen);
            // Up from the tips screen must bring the main screen back to the top.
            device.Up();
            Wait(() => device.Top is MainActivity);
        }

        [Fact]
        public void StudyingTipsShowEachSubjectsText()
        {
            Launch();
            Tap("linktextview1");
            string list = Screen;
            Assert.Contains("CollapsingToolbarLayout toolbar_layout \"Exams Studying Tips\"", list);
            Assert.Contains("@drawable/Chemistry_ioixax | TextView playername \"CHEMISTRY\"", list);
            Assert.Contains("@drawable/Extra | TextView playername \"EXTRA\"", list);
            // Tap takes the shown subject label here rather than a view id like the taps above.
            Tap("CHEMISTRY");
            Assert.Contains("\"CHEMISTRY TIPS\"", Screen);
            Assert.Contains("Read The Material Before Going To Class", Screen);
            device.Up();
            Wait(() => device.Top is StudyingTipsActivity);
            // EXTRA opens the same kind of tips screen as the subjects, with its own text.
            Tap("EXTRA");
            string extra = Screen;
            Assert.Contains("\"EXTRA TIPS\"", extra);
            Assert.Contains("same as other subjects", extra);
        }

        [Fact]
        public void OptionsMenuStartsOutsideTheApp()
        {
            Launch();
            device.PickMenu("action_privacy");
            device.PickMenu("action_moreapps");
            device.PickMenu("action_rate");
            device.PickMenu("action_email");
            device.PickMenu("action_share");
            string screen = Screen;
            // None of the menu items opens an activity inside the app, so the dump lists outgoing
            // intents. Link items show as VIEW, while email and share go through a chooser.
            Assert.Contains("started outside the app: VIEW https://app-site.example/privacy/", screen);
            Assert.Contains("started outside the app: VIEW https://play.google.com/store/apps/dev?id=DEVELOPER_ID", screen);
            Assert.Contains("started outside the app: VIEW https://play.google.com/store/apps/details?id=APP_PACKAGE_NAME", screen);
            Assert.Contains("CHOOSER INTENT=(SEND message/rfc822 EMAIL=contact@app-support.example SUBJECT=O-Level Necta Exams) TITLE=Email us", screen);
            Assert.Contains("CHOOSER INTENT=(SEND text/html SUBJECT=O-Level Necta Exams TEXT=Hi friend ,", screen);
            Assert.Contains("TITLE=Share using", screen);
            // The store items must go out as https links, never with a market: scheme.
            Assert.DoesNotContain("market:", screen);
        }

        [Fact]
        public void DrawerOpensStudyingTips()
        {
            Launch();
            // On the main screen, Up opens the drawer instead of leaving.
            device.Up();
            Assert.Contains("(drawer open)", Screen);
            Tap("num2");
            Wait(() => device.Top is StudyingTipsActivity);
            device.Back();
            Wait(() => device.Top is MainActivity);
            // Coming back from the drawer's item must leave the drawer closed.
            Assert.DoesNotContain("(drawer open)", Screen);
        }

        [Fact]
        public void BackShowsTheAdThenTheExitDialog()
        {
            Launch(ads: true);
            // The first back press shows an interstitial. Only after it is dismissed does a back
            // press bring up ExitDialog.
            device.Back();
            Assert.Contains("-- ad on the screen: interstitial --", Screen);
            device.Back();
            Wait(() => device.Top is MainActivity);
            Assert.DoesNotContain("-- ad on the screen", Screen);
            device.Back();
            // Carriage returns are removed so the \n in the expected text matches whatever line
            // endings the dump uses.
            Assert.Contains("-- dialog ExitDialog --\nToolbar toolbar \"EXIT\"", Screen.Replace("\r", ""));
            Tap("NO");
            // NO only closes the dialog. The next back press opens it again, and YES ends the app.
            Assert.DoesNotContain("ExitDialog", Screen);
            device.Back();
            Tap("YES");
            Wait(() => device.Ended);
        }

        [Fact]
        public void FloatingButtonOpensSubjectsAfterEachAd()
        {
            Launch(ads: true);
            Tap("fab");
            Assert.Contains("-- ad on the screen: interstitial --", Screen);
            device.Back();
            Wait(() => device.Top is HomeActivity);
            string home = Screen;
            Assert.Contains("CollapsingToolbarLayout toolbarLayout \"O'Level Necta Exams\"", home);
            Assert.Contains("@drawable/phys | TextView playername \"PHYSICS\"", home);
            Assert.Contains("@drawable/english | TextView playername \"EXTRA\"", home);
            Tap("tipFloatingButton");
            Assert.Contains("Toolbar dialog_tool_bar \"TIPS-EXAMINATION\"", Screen);
            device.Back();
            // Back closes the tips dialog without leaving the subjects screen.
            Assert.DoesNotContain("TipsDialog", Screen);
            device.Up();
            Wait(() => device.Top is MainActivity);
            // As in the back-key test, the first press brings up an ad and the second dismisses
            // it.
            device.Back();
            device.Back();
            Tap("fab");
            // The second fab tap shows a rewarded video, not the interstitial seen on the first
            // tap.
            Assert.Contains("-- ad on the screen: rewarded video --", Screen);
            device.Back();
            Wait(() => device.Top is HomeActivity);
        }

        [Fact]
        public void FloatingButtonGoesStraightOnWithNoAd()
        {
            // Without ads: true, the floating button opens the subjects screen directly.
            Launch();
            Tap("fab");
            Wait(() => device.Top is HomeActivity);
        }
    }
}
