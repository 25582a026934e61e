// Replacement for the papers server: answers the app's requests from a data folder, read again on every request.
// The folder holds catalogue.json and the files under papers/<subject>/uploads/.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json.Linq;

namespace PapersServer
{
    public class PapersServer : IDisposable
    {
        static readonly string[] Columns = { "paperAddress", "solnAddress", "paper2rAddress", "soln2rAddress", "paper2aAddress", "soln2aAddress" };
        readonly string dataFolder;
        readonly int port;
        HttpListener listener;
        int requests;

        public PapersServer(string dataFolder, int port)
        {
            this.dataFolder = Path.GetFullPath(dataFolder);
            this.port = port;
        }

        public int Requests => Volatile.Read(ref requests);

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://+:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start(listener);
        }

        public void Stop()
        {
            listener?.Close();
            listener = null;
        }

        public void Dispose() => Stop();

        void Serve(object state)
        {
            var serving = (HttpListener)state;
            while (serving.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = serving.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Interlocked.Increment(ref requests);
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Reply(context.Response, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
                }
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url + " -> " + context.Response.StatusCode);
            }
        }

        static void Reply(HttpListenerResponse response, int status, string type, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body);
            response.Close();
        }

        void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimStart('/');
            if (path == "api/" || path == "api")
            {
                var query = HttpUtility.ParseQueryString(context.Request.Url.Query);
                var catalogue = JObject.Parse(File.ReadAllText(Path.Combine(dataFolder, "catalogue.json")));
                JToken answer;
                if (query["subj"] != null)
                {
                    string subject = query["subj"];
                    answer = new JArray(Years(catalogue, subject).Select(year => new JObject { ["papers"] = Paper(subject, year) }));
                }
                else if (query["subjName"] != null)
                {
                    string subject = query["subjName"];
                    var year = Years(catalogue, subject).FirstOrDefault(y => (string)y["paperYear"] == query["year"]);
                    string address = year != null && Columns.Contains(query["address"]) ? (string)Paper(subject, year)[query["address"]] : "";
                    answer = new JArray(new JObject { ["papers"] = new JObject { ["paperYear"] = query["year"], ["paperAddress"] = address, ["solnAddress"] = address } });
                }
                else if (query.AllKeys.Contains("version"))
                {
                    answer = new JArray(catalogue["version"]);
                }
                else
                {
                    Reply(context.Response, 400, "text/plain", Encoding.UTF8.GetBytes("unknown request"));
                    return;
                }
                Reply(context.Response, 200, "application/json", Encoding.UTF8.GetBytes(answer.ToString()));
                return;
            }
            string file = Path.GetFullPath(Path.Combine(dataFolder, Uri.UnescapeDataString(path)));
            if (path.StartsWith("papers/") && file.StartsWith(Path.Combine(dataFolder, "papers") + Path.DirectorySeparatorChar) && File.Exists(file))
            {
                Reply(context.Response, 200, "application/pdf", File.ReadAllBytes(file));
                return;
            }
            Reply(context.Response, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
        }

        static JToken[] Years(JObject catalogue, string subject) => catalogue["subjects"]?[subject.ToLowerInvariant()]?.ToArray() ?? new JToken[0];

        /// <summary>
        /// One stored year as the app reads it: each column the server path of its file, or empty where there is no file.
        /// </summary>
        JObject Paper(string subject, JToken year)
        {
            subject = subject.ToLowerInvariant();
            var paper = new JObject { ["paperYear"] = (string)year["paperYear"] };
            foreach (string column in Columns)
            {
                string name = (string)year[column] ?? "";
                bool stored = name != "" && File.Exists(Path.Combine(dataFolder, "papers", subject, "uploads", name));
                paper[column] = stored ? "../../../papers/" + subject + "/uploads/" + name : "";
            }
            return paper;
        }
    }
}
