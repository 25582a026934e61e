/*
 * Tests of fetching a subject's paper list: the first tap on a subject asks the server for its
 * years, stores one database row per year and opens the details screen, and later taps open it
 * from the stored rows. They also check the failure toasts, that no dialog blocks the next tap,
 * and what the details screen lists.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Olevel_necta_exams;
using Xunit;

namespace Tests
{
    public class FetchTest : AppTest
    {
        public FetchTest(ServerFixture server) : base(server)
        {
            // Physics 2016 names no files, so its row holds only empty columns.
            Catalogue(JObject.Parse(@"{
                'physics': [{'paperYear': '2017', 'paperAddress': 'p17.pdf', 'solnAddress': 's17.pdf', 'paper2rAddress': 'p17r.pdf'}, {'paperYear': '2016'}],
                'chemistry': [{'paperYear': '2015', 'paperAddress': 'c15.pdf'}],
                'mathematics': [{'paperYear': '2015', 'paperAddress': 'm15.pdf'}]}"), "1.0");
        }

        [Fact]
        public void FetchStoresOneRowPerYearAndOpensDetails()
        {
            OpenSubjects();
            // device.Tap, unlike the base Tap, does not run to idle, so the screen can be read
            // while the fetch is still under way.
            device.Tap("PHYSICS");
            string fetching = Screen;
            Assert.Contains("Toolbar toolbar \"Please wait\"", fetching);
            Wait(() => device.Top is DetailsActivity);
            Assert.Contains("toast: \"successfully...\"", Screen);
            var rows = Rows("PHYSICS");
            Assert.Equal(new[] { "2017", "2016" }, rows.Select(r => r.paperYear));
            // The server sends ../../../papers/physics/uploads/p17.pdf; the row holds it without
            // the leading ../ parts.
            Assert.Equal("papers/physics/uploads/p17.pdf", rows[0].paperAddress);
            Assert.Equal("papers/physics/uploads/s17.pdf", rows[0].solnAddress);
            Assert.Equal("papers/physics/uploads/p17r.pdf", rows[0].paper2rAddress);
            Assert.Equal("", rows[0].paper2aAddress);
            Assert.Equal("", rows[1].paperAddress);
            device.Back();
            Wait(() => device.Top is HomeActivity);
            Tap("CHEMISTRY");
            Wait(() => device.Top is DetailsActivity);
            Assert.Equal("papers/chemistry/uploads/c15.pdf", Rows("CHEMISTRY").Single().paperAddress);
        }

        [Fact]
        public void StoredSubjectOpensWithoutAskingTheServer()
        {
            OpenSubjects();
            Tap("PHYSICS");
            Wait(() => device.Top is DetailsActivity);
            device.Back();
            Wait(() => device.Top is HomeActivity);
            int requests = server.Server.Requests;
            Tap("PHYSICS");
            // Asserted straight after the tap with no wait: stored rows open the details screen
            // without a request, and no duplicate rows are added.
            Assert.IsType<DetailsActivity>(device.Top);
            Assert.Equal(requests, server.Server.Requests);
            Assert.Equal(2, Rows("PHYSICS").Length);
        }

        [Fact]
        public void NoNetworkNoServerOrAServerErrorLeaveTheNextTapFree()
        {
            OpenSubjects();
            device.NetworkOn = false;
            Tap("PHYSICS");
            string screen = Screen;
            Assert.Contains("toast: \"No internet connection\"", screen);
            Assert.DoesNotContain("-- dialog", screen);
            device.NetworkOn = true;
            // With the server stopped, the toast reads connections with an s, which tells this
            // path apart from the no-network one.
            server.Server.Stop();
            try
            {
                Tap("PHYSICS");
                Wait(() => device.Notices.Contains("toast: \"No internet connections\""));
                Assert.DoesNotContain("-- dialog", Screen);
            }
            finally
            {
                // Start makes a new listener on the same port, so the proxy setting still reaches
                // it.
                server.Server.Start();
            }
            TapWhileTheServerFails("PHYSICS");
            Tap("PHYSICS");
            Wait(() => device.Top is DetailsActivity);
        }

        [Fact]
        public void DetailsListYearsThenTheExamsOfAYear()
        {
            OpenSubjects();
            Tap("PHYSICS");
            Wait(() => device.Top is DetailsActivity);
            string details = Screen;
            Assert.Contains("CollapsingToolbarLayout collapsingtbb \"PHYSICS\"", details);
            // There are 18 year entries though the catalogue holds two physics years, so the list
            // does not come from the fetched rows.
            Assert.Equal(18, details.Split('\n').Count(l => l.Contains("TextView yearname")));
            Tap("2017");
            string exams = Screen;
            Assert.Contains("\"PHYSICS 2017\"", exams);
            Assert.Contains("- ImageView imageView @mipmap/English | TextView detailTextView \"PAPER \"", exams);
            Assert.Contains("TextView detailTextView \"PRACTICAL 2A\"", exams);
            // PRACTICAL 2B is listed though physics 2017 names no paper2aAddress file, so the exam
            // list is not built from the stored columns.
            Assert.Contains("TextView detailTextView \"PRACTICAL 2B\"", exams);
            device.Back();
            Wait(() => device.Top is HomeActivity);
            Tap("MATHEMATICS");
            Wait(() => device.Top is DetailsActivity);
            Tap("2015");
            Assert.Contains("\"MATHEMATICS 2015\"", Screen);
            // MATHEMATICS shows one exam line where PHYSICS showed three.
            Assert.Single(Screen.Split('\n'), l => l.Contains("TextView detailTextView"));
        }
    }
}
