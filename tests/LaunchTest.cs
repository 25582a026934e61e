/*
 * Checks how the app starts on a simulated device. Launching the app's assembly shows the splash
 * screen and then the main screen with its toolbar, links, button and banner ad, and a server
 * address is stored in preferences. Pressing back during the splash ends the app instead.
 */
using Olevel_necta_exams;
using Xunit;

namespace Tests
{
    public class LaunchTest : AppTest
    {
        public LaunchTest(ServerFixture server) : base(server)
        {
        }

        [Fact]
        public void SplashThenMainScreen()
        {
            device.Launch(typeof(MainActivity).Assembly);
            Assert.StartsWith("== SplashActivity", Screen);
            // RunUntil gets 5000 as its limit, so the main screen must come to the top before that
            // runs out.
            Assert.True(device.RunUntil(() => device.Top is MainActivity, 5000));
            string screen = Screen;
            Assert.Contains("Toolbar toolbar1 \"O'Level Necta Exams\"", screen);
            Assert.Contains("TextView linktextview1 \"Studying tips\"", screen);
            Assert.Contains("TextView linktextview2 \"Exams tips\"", screen);
            Assert.Contains("FloatingActionButton fab", screen);
            Assert.Contains("AdView adView (banner ad)", screen);
            Assert.Equal("http://papers-server.example/", device.Preferences("server").GetString("address", ""));
        }

        [Fact]
        public void BackDuringTheSplashOpensNothing()
        {
            device.Launch(typeof(MainActivity).Assembly);
            device.Back();
            // A false result means the main screen never came to the top within 3000. Together
            // with Ended, this shows the back press stopped the hand-over from the splash.
            Assert.False(device.RunUntil(() => device.Top is MainActivity, 3000));
            Assert.True(device.Ended);
        }
    }
}
