/*
 * Shared setup for the app's UI tests: one papers server for the whole run, reached through the
 * http_proxy variable, and a fresh device per test whose screen, notices and SQLite database the
 * tests inspect. Tests write the catalogue the server reads on every request, then drive the app
 * by taps, back presses and waits, and each test ends by failing on any crash notice. Tests run
 * one at a time because they share the server, its data folder and the proxy setting.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Android.Host;
using Newtonsoft.Json.Linq;
using Olevel_necta_exams;
using SQLite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One papers server for the whole run: the app reaches it through http_proxy, which .NET reads once.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public ServerFixture()
        {
            // Port 0 makes the system pick a free loopback port, which is released at once so the
            // server can listen on it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
            Server = new PapersServer.PapersServer(Data, port);
            Server.Start();
        }

        /// <summary>
        /// Property initializers run before the constructor body, so Data already names a new
        /// temporary folder when the server is built from it.
        /// </summary>
        public string Data { get; } = Directory.CreateTempSubdirectory("papers").FullName;
        public PapersServer.PapersServer Server { get; }

        public void Dispose() => Server.Stop();
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>
    /// A new device for each test, with the server's catalogue written afresh.
    /// </summary>
    [Collection("app")]
    public abstract class AppTest : IDisposable
    {
        protected readonly ServerFixture server;
        protected readonly Device device = new Device(Directory.CreateTempSubdirectory("device").FullName);

        protected AppTest(ServerFixture server)
        {
            this.server = server;
            // Replaces the previous test's catalogue with one holding no subjects; uploaded files
            // stay, but the server lists only names the catalogue holds.
            Catalogue(new JObject(), "1.0");
        }

        /// <summary>
        /// Writes the catalogue; each year is {column: file name}, and every file named is stored as a small PDF.
        /// </summary>
        protected void Catalogue(JObject subjects, string version)
        {
            // For {'physics': [{'paperYear': '2017', 'paperAddress': 'p17.pdf'}]} this writes
            // papers/physics/uploads/p17.pdf, while a name such as '../evil.pdf' lands outside
            // uploads, in papers/physics.
            foreach (var subject in subjects.Properties())
            {
                string uploads = Directory.CreateDirectory(Path.Combine(server.Data, "papers", subject.Name, "uploads")).FullName;
                foreach (var name in subject.Value.SelectMany(y => ((JObject)y).Properties()).Where(p => p.Name != "paperYear" && (string)p.Value != ""))
                {
                    File.WriteAllText(Path.Combine(uploads, (string)name.Value), "%PDF-1.4\n" + name.Value + "\n%%EOF\n");
                }
            }
            var catalogue = new JObject { ["version"] = new JObject { ["version"] = version, ["message"] = "New papers", ["link"] = "https://app-site.example/download/" }, ["subjects"] = subjects };
            File.WriteAllText(Path.Combine(server.Data, "catalogue.json"), catalogue.ToString());
        }

        /// <summary>
        /// Taps while the server answers every API request with an error status; no dialog may stay open.
        /// </summary>
        protected void TapWhileTheServerFails(string target)
        {
            string path = Path.Combine(server.Data, "catalogue.json");
            string catalogue = File.ReadAllText(path);
            // A lone brace makes JObject.Parse throw in the server, which then answers each API
            // request with status 500; PDF requests skip the catalogue and still succeed.
            File.WriteAllText(path, "{");
            try
            {
                Tap(target);
                device.Settle();
                Assert.DoesNotContain("-- dialog", Screen);
            }
            finally
            {
                // Restored even if the tap or assertion fails, so later steps of the same test see
                // the real catalogue.
                File.WriteAllText(path, catalogue);
            }
        }

        protected string Screen => device.Screen();

        protected Database[] Rows(string subject)
        {
            using var db = new SQLiteConnection(Path.Combine(device.DataFolder, "Documents", "Olevel.db"));
            return db.Query<Database>("SELECT * FROM papers WHERE subject=? ORDER BY paperYear DESC", subject).ToArray();
        }

        protected void OpenSubjects()
        {
            Launch();
            Tap("fab");
            Wait(() => device.Top is HomeActivity);
        }

        protected void Launch(bool ads = false)
        {
            device.AdsFill = ads;
            device.Launch(typeof(MainActivity).Assembly);
            Assert.True(device.RunUntil(() => device.Top is MainActivity, 5000));
        }

        protected void Wait(Func<bool> condition)
        {
            if (!device.RunUntil(condition))
            {
                // The screen dump becomes the failure message, showing what was displayed when the
                // wait ran out.
                Assert.Fail(Screen);
            }
        }

        protected void Tap(string target)
        {
            device.Tap(target);
            device.RunUntilIdle();
        }

        public void Dispose()
        {
            // Settling first lets background work that is still running post a late crash notice
            // before the check.
            device.Settle(3000);
            Assert.DoesNotContain(device.Notices, n => n.StartsWith("crash"));
            device.Dispose();
        }
    }
}
