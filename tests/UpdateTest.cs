/*
 * Checks the update check the app makes against the test server at start-up. A newer version
 * brings up UpdateDialog, whose buttons open the download page or close it. The same version shows
 * no dialog, and a stopped server gives a toast and no dialog. The last test opens the readme from
 * the drawer.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Olevel_necta_exams;
using Xunit;

namespace Tests
{
    public class UpdateTest : AppTest
    {
        public UpdateTest(ServerFixture server) : base(server)
        {
        }

        [Fact]
        public void NewerVersionIsOfferedAndEachButtonAnswers()
        {
            // The server's catalogue is given version 1.1, so the launch sees a newer release.
            Catalogue(new JObject(), "1.1");
            Launch();
            Wait(() => Screen.Contains("-- dialog UpdateDialog --"));
            // The backslash-n pairs are matched as literal text in the dump, not as line breaks.
            Assert.Contains("release version : 1.1\\n\\nCool features of new updates are\\nNew papers", Screen);
            Tap("UPDATE");
            Assert.Contains("started outside the app: VIEW https://app-site.example/download/", Screen);
            Tap("CANCEL");
            Assert.DoesNotContain("UpdateDialog", Screen);
        }

        [Fact]
        public void SameVersionShowsNoDialog()
        {
            Launch();
            // Settle lets pending work finish, so a late dialog would show up before the check.
            device.Settle();
            Assert.DoesNotContain("-- dialog", Screen);
        }

        [Fact]
        public void NoServerShowsTheErrorAndNoDialog()
        {
            // The server is restarted in finally so later tests still have it, even if an assert
            // fails.
            server.Server.Stop();
            try
            {
                Launch();
                Wait(() => device.Notices.Any(n => n.StartsWith("toast:")));
                Assert.DoesNotContain("-- dialog", Screen);
            }
            finally
            {
                server.Server.Start();
            }
        }

        [Fact]
        public void DrawerOpensTheReadme()
        {
            Launch();
            device.Up();
            Tap("num3");
            Wait(() => device.Top is readmeActivity);
            device.Up();
            Wait(() => device.Top is MainActivity);
        }
    }
}
