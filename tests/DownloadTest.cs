/*
 * Tests of downloading exam PDFs: opening a paper, practical or marking scheme stores its file in
 * the app's Documents folder, shows it in a WebView through the bundled viewer page, and replaces
 * the row's server path with the bare file name. Other tests check that stored files open without
 * a request, that empty columns are asked of the server, and that missing files, no network,
 * server errors, failed writes and names with ../ leave the app usable.
 */
using System;
using System.IO;
using System.Linq;
using Android.Webkit;
using Newtonsoft.Json.Linq;
using Olevel_necta_exams;
using Xunit;

namespace Tests
{
    public class DownloadTest : AppTest
    {
        public DownloadTest(ServerFixture server) : base(server)
        {
            // Physics 2017 names three files but no paper2aAddress; 2016 names '../evil.pdf',
            // which Catalogue writes to papers/physics/evil.pdf, outside uploads.
            Catalogue(JObject.Parse(@"{
                'physics': [{'paperYear': '2017', 'paperAddress': 'p17.pdf', 'solnAddress': 's17.pdf', 'paper2rAddress': 'r17.pdf'}, {'paperYear': '2016', 'paperAddress': '../evil.pdf'}],
                'mathematics': [{'paperYear': '2015', 'paperAddress': 'm15.pdf'}]}"), "1.0");
        }

        string Folder => Path.Combine(device.DataFolder, "Documents", "O-Level Necta Exams");

        Database Row(string subject, string year) => Rows(subject).SingleOrDefault(r => r.paperYear == year);

        void OpenYear(string subject, string year, bool ads = false)
        {
            OpenSubjects();
            // Set after OpenSubjects, whose Launch turns ads off, so ads apply only from the
            // subject screen on.
            device.AdsFill = ads;
            Tap(subject);
            Wait(() => device.Top is DetailsActivity);
            Tap(year);
        }

        void Read(string exam)
        {
            Tap(exam);
            Wait(() => device.Top is ReadPapers);
        }

        string Loaded(string webView) => device.Find<WebView>(webView)?.Url;

        void Back<T>()
        {
            device.Back();
            Wait(() => device.Top is T);
        }

        [Fact]
        public void DownloadPaperAndPracticalThenRead()
        {
            OpenYear("PHYSICS", "2017");
            Read("PAPER");
            Assert.Contains("toast: \"succesfully  saved:\"", Screen);
            Assert.StartsWith("Downloading...[", FetchDataDialog.progresstext.Text);
            Assert.Contains("Tab \"2017 PHYSICS EXAM\" (selected)", Screen);
            Assert.Contains("Tab \"MARKING\\nSCHEMES\"", Screen);
            Assert.Equal("file:///android_asset/web/viewer.html?file=file:///" + Folder + "/p17.pdf", Loaded("readPaperWebView"));
            // AppContext.BaseDirectory ends with a separator, so the viewer page resolves to its
            // Assets/web/viewer.html with the local file as the query.
            Assert.Contains("WebView readPaperWebView showing file://" + AppContext.BaseDirectory + "Assets/web/viewer.html?file=file:///" + Folder + "/p17.pdf", Screen);
            Assert.True(File.Exists(Path.Combine(Folder, "p17.pdf")));
            // The fetched server path papers/physics/uploads/p17.pdf is replaced by the bare name
            // once the file is stored.
            Assert.Equal("p17.pdf", Row("PHYSICS", "2017").paperAddress);
            Back<DetailsActivity>();
            Read("PRACTICAL 2A");
            Assert.EndsWith("/r17.pdf", Loaded("readPaperWebView"));
            Assert.Equal("r17.pdf", Row("PHYSICS", "2017").paper2rAddress);
        }

        [Fact]
        public void StoredPaperOpensAfterTheAdWithoutDownloading()
        {
            OpenYear("PHYSICS", "2017", ads: true);
            Read("PAPER");
            Back<DetailsActivity>();
            int requests = server.Server.Requests;
            Tap("PAPER");
            // With ads on, the interstitial shows before the paper, and backing out of it lands on
            // the reader.
            Assert.Contains("-- ad on the screen: interstitial --", Screen);
            Back<ReadPapers>();
            Assert.EndsWith("/p17.pdf", Loaded("readPaperWebView"));
            Assert.Equal(requests, server.Server.Requests);
        }

        [Fact]
        public void EmptyColumnIsRequestedThenDownloaded()
        {
            // Only paperAddress names a file, so the fetched 2017 row stores an empty
            // paper2aAddress.
            Catalogue(JObject.Parse("{'physics': [{'paperYear': '2017', 'paperAddress': 'p17.pdf'}]}"), "1.0");
            OpenYear("PHYSICS", "2017");
            // The server rereads the catalogue on each request, so the file added now is found
            // when the empty column makes the app ask the API for it.
            Catalogue(JObject.Parse("{'physics': [{'paperYear': '2017', 'paperAddress': 'p17.pdf', 'paper2aAddress': 'a17.pdf'}]}"), "1.0");
            Read("PRACTICAL 2B");
            Assert.EndsWith("/a17.pdf", Loaded("readPaperWebView"));
            Assert.Equal("a17.pdf", Row("PHYSICS", "2017").paper2aAddress);
            Back<DetailsActivity>();
            // paper2rAddress is empty too and the catalogue still names no file for it, so the app
            // stays on the year and shows the not-found toast.
            Tap("PRACTICAL 2A");
            Wait(() => device.Notices.Contains("toast: \"Paper not  found ,try again next time\""));
            Assert.IsType<DetailsActivity>(device.Top);
        }

        [Fact]
        public void YearWithNoRowIsInsertedInTheColumnAsked()
        {
            // The fetched catalogue has no 2015 physics year, yet the list still offers it, so no
            // row exists when it is opened.
            OpenYear("PHYSICS", "2015");
            Catalogue(JObject.Parse("{'physics': [{'paperYear': '2015', 'paper2rAddress': 'r15.pdf'}]}"), "1.0");
            Read("PRACTICAL 2A");
            Assert.EndsWith("/r15.pdf", Loaded("readPaperWebView"));
            var row = Row("PHYSICS", "2015");
            Assert.Equal("r15.pdf", row.paper2rAddress);
            Assert.Equal("", row.paperAddress);
            Back<DetailsActivity>();
            Tap("PAPER");
            Wait(() => device.Notices.Any(n => n.Contains("Paper not  found")));
            Assert.IsType<DetailsActivity>(device.Top);
        }

        [Fact]
        public void MarkingSchemeDownloadsInPlaceThenShowsAtOnce()
        {
            OpenYear("PHYSICS", "2017");
            Read("PAPER");
            // The marking scheme is not stored yet, so the tab offers a Download button instead of
            // a loaded pdfview.
            Tap("MARKING");
            Assert.Contains("ImageButton Download", Screen);
            Tap("Download");
            Wait(() => Loaded("pdfview") != null);
            Assert.EndsWith("/s17.pdf", Loaded("pdfview"));
            Assert.DoesNotContain("ImageButton Download", Screen);
            Assert.Equal("s17.pdf", Row("PHYSICS", "2017").solnAddress);
            Back<DetailsActivity>();
            // Once solnAddress holds the bare name, the tab shows the stored scheme at once with
            // no Download step.
            Read("PAPER");
            Tap("MARKING");
            Assert.EndsWith("/s17.pdf", Loaded("pdfview"));
        }

        [Fact]
        public void MissingMarkingSchemeIsNotFound()
        {
            OpenYear("MATHEMATICS", "2015");
            Read("PAPER");
            Tap("MARKING");
            Tap("Download");
            // MATHEMATICS 2015 names no solnAddress file, so the download ends with this
            // lower-case toast and the button stays.
            Wait(() => device.Notices.Contains("toast: \"paper not found, try again next time\""));
            Assert.Contains("ImageButton Download", Screen);
        }

        [Fact]
        public void NoNetworkLeavesTheNextTapFree()
        {
            OpenYear("PHYSICS", "2017");
            // Each tap with the network off must end with a toast and no open dialog, so the same
            // tap works once the network is back.
            device.NetworkOn = false;
            Tap("PAPER");
            device.Settle();
            Assert.Contains("toast: \"No internet connection\"", Screen);
            device.NetworkOn = true;
            Read("PAPER");
            Tap("MARKING");
            device.NetworkOn = false;
            Tap("Download");
            device.Settle();
            string screen = Screen;
            Assert.Contains("toast: \"No internet connection\"", screen);
            Assert.DoesNotContain("-- dialog", screen);
            device.NetworkOn = true;
            Tap("Download");
            Wait(() => Loaded("pdfview") != null);
        }

        [Fact]
        public void ServerErrorLeavesTheNextTapFree()
        {
            OpenYear("PHYSICS", "2017");
            // The PRACTICAL 2B column is empty, so this tap needs an API request, which the broken
            // catalogue turns into an error status.
            TapWhileTheServerFails("PRACTICAL 2B");
            Read("PAPER");
            Tap("MARKING");
            TapWhileTheServerFails("Download");
            Tap("Download");
            Wait(() => Loaded("pdfview") != null);
        }

        [Fact]
        public void FailedDownloadIsNeitherStoredNorOpened()
        {
            OpenYear("PHYSICS", "2017");
            // A directory with the file's name makes writing the download fail, so nothing is
            // stored or opened and the row keeps its server path.
            Directory.CreateDirectory(Path.Combine(Folder, "r17.pdf"));
            Tap("PRACTICAL 2A");
            Wait(() => device.Notices.Contains("toast: \"sorry fail to download file..\""));
            Assert.IsType<DetailsActivity>(device.Top);
            Assert.Equal("papers/physics/uploads/r17.pdf", Row("PHYSICS", "2017").paper2rAddress);
            Read("PAPER");
            Tap("MARKING");
            Directory.CreateDirectory(Path.Combine(Folder, "s17.pdf"));
            Tap("Download");
            // Two toasts are counted because the first failure's toast is still among the notices.
            Wait(() => device.Notices.Count(n => n == "toast: \"sorry fail to download file..\"") == 2);
            Assert.Contains("ImageButton Download", Screen);
            Assert.Equal("papers/physics/uploads/s17.pdf", Row("PHYSICS", "2017").solnAddress);
        }

        [Fact]
        public void NameOutsideTheFolderIsRefused()
        {
            OpenYear("PHYSICS", "2016");
            Tap("PAPER");
            device.Settle();
            Assert.IsType<DetailsActivity>(device.Top);
            // Folder plus ../evil.pdf resolves to Documents/evil.pdf; no file may appear there,
            // and the row keeps the path containing ../.
            Assert.False(File.Exists(Path.Combine(device.DataFolder, "Documents", "evil.pdf")));
            Assert.Equal("papers/physics/uploads/../evil.pdf", Row("PHYSICS", "2016").paperAddress);
        }

        [Fact]
        public void UpdateChangesOnlyTheRowStillHoldingTheServerPath()
        {
            OpenYear("PHYSICS", "2017");
            var details = device.Top;
            // Calls the downloader directly from the details screen; papers-server.example reaches
            // the local server through the proxy.
            new Requester(details).downloadFile("http://papers-server.example/papers/physics/uploads/p17.pdf", "papers/physics/uploads/p17.pdf", "", "PHYSICS", "2017", "paperAddress", "solnAddress", null, true);
            Wait(() => device.Top is ReadPapers);
            Assert.Equal("p17.pdf", Row("PHYSICS", "2017").paperAddress);
            // The same call again, now that the row holds p17.pdf, is expected to end in the
            // failure toast, and the 2016 row must still hold its fetched server path.
            new Requester(details).downloadFile("http://papers-server.example/papers/physics/uploads/p17.pdf", "papers/physics/uploads/p17.pdf", "", "PHYSICS", "2017", "paperAddress", "solnAddress", null, true);
            Wait(() => device.Notices.Contains("toast: \"sorry fail to download file..\""));
            Assert.Equal("papers/physics/uploads/../evil.pdf", Row("PHYSICS", "2016").paperAddress);
        }
    }
}
