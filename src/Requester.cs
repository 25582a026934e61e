/*
 * Fetches exam paper listings and paper or solution files from a web API, records where each file
 * lives in a local SQLite table, and opens downloaded files. Listing calls use HttpClient and
 * Json.NET with dynamic member access: RequestSubjectExams inserts one row per paper, while
 * requestOneSubject and requestOneSolution look up a single file and pass its URL to a download
 * method. Each download method stores its subject, year, column, file name, dialog and follow-up
 * intent in fields, checks the URL with a blocking request, then starts a WebClient download into
 * the app's files folder. The matching completion handler reads those fields back to update or
 * insert the row and show the file. UI work is posted to the main looper, and most failure paths
 * set one of the hclick, dclick or sclick preference flags to true before showing a toast.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Newtonsoft.Json;
using SQLite;
namespace Olevel_necta_exams {
    /// <summary>
    /// Holds one HttpClient, one SQLite connection and a set of fields that carry a download's
    /// details from the method that starts it to the WebClient handler that finishes it. Because
    /// those fields are shared, one Requester should have at most one download in flight; a second
    /// call before the first completes overwrites the values the first handler reads.
    /// </summary>
    class Requester {
        /// <summary>
        /// Replaced with a new instance by each listing request.
        /// </summary>
        HttpClient client;
        Context context;
        /// <summary>
        /// Last JSON array read from the API. Elements are read through dynamic member access, such
        /// as json[k].papers.paperYear, so a missing field fails only at run time, when ToString is
        /// called on it, and the surrounding try block catches it.
        /// </summary>
        dynamic[] json;
        /// <summary>
        /// Absolute path of the download folder inside the app's files directory; ResolveInFolder
        /// keeps every destination path beneath it, and the viewer URL in the solution handler is
        /// built from it too.
        /// </summary>
        string folder;
        /// <summary>
        /// Every method that reopens the database uses this path, so all connections point at the
        /// one file that later UPDATE statements change.
        /// </summary>
        string dbPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "Olevel.db");
        /// <summary>
        /// Shared connection used by inserts and by the completion handlers. Each download method
        /// closes it and assigns a fresh connection to the same file before starting, and the
        /// handler then uses whichever connection the field holds when the download ends.
        /// </summary>
        SQLiteConnection db;

        /// <summary>
        /// Holds the solution path of the last element handled by RequestSubjectExams, as text
        /// before the "../../../" part is removed; the private address fields below hold the same
        /// for the other columns and are read only inside that loop.
        /// </summary>
        public dynamic _solnAddress { get; private set; }
        dynamic _paperAddress;
        dynamic _paper2rAddress;
        dynamic _paper2aAddress;
        dynamic _soln2rAddress;
        dynamic _soln2aAddress;

        /// <summary>
        /// Result of the last Insert in RequestSubjectExams; it stays 0 when the array is empty.
        /// </summary>
        int databaseResponse;
        string _subject;
        /// <summary>
        /// Scratch values from requestOneSubject and requestOneSolution: the address from the
        /// response, then that address with "../../../" removed.
        /// </summary>
        string paper;
        string paper_;
        /// <summary>
        /// Download state read back by the completion handlers: papercolumn names the column to
        /// update or fill, paperName is the local file name, subject and year pick the row, and
        /// paperFileAddress is the old column value that Client_DownloadFileCompleted requires
        /// before it updates.
        /// </summary>
        string papercolumn;
        string paperName;
        string subject;
        string year;
        string solnColumn;
        string paperFileAddress;
        string solnName;
        /// <summary>
        /// Row count from the last Execute or Insert in a completion handler; only the value 1
        /// leads to the success path.
        /// </summary>
        int dbResponse;
        /// <summary>
        /// Dialog shown while work runs; most outcomes dismiss it, and each dismiss call sits in
        /// its own try so a dialog that is already gone can't stop the toast that follows.
        /// </summary>
        FetchDataDialog dialog;
        Android.Webkit.WebView webView;
        Android.Widget.LinearLayout layout;
        /// <summary>
        /// Built before a download starts, or inside the success callback of RequestSubjectExams,
        /// and started only after the database step returns 1.
        /// </summary>
        Intent intent;
        Database database;
        public bool click;
        /// <summary>
        /// Used to set the hclick, dclick and sclick flags; each flag lives in a private
        /// preferences file named after it, and this class only ever writes true to them.
        /// </summary>
        ISharedPreferences sharedPref;
        ISharedPreferencesEditor editsharedPref;
        ISharedPreferences pause;
        bool onPause;
        string process;
        /// <summary>
        /// The context must be an Activity wherever a success path casts it to set the transition
        /// animation; the constructor itself only reads its ApplicationContext.
        /// </summary>
        public Requester(Context context) {
            this.context = context;
            // Example: with a files directory of /files this yields "/files/O-Level Necta Exams".
            // The folder is created only later, by the download methods.
            folder = context.ApplicationContext.FilesDir.AbsolutePath + "/O-Level Necta Exams";
            // Opens the database at dbPath; CreateTable makes the table for the Database type when
            // it is missing, so later Insert calls have a table to write to.
            db = new SQLiteConnection(dbPath, true);
            db.CreateTable<Database>();
        }

        /// <summary>
        /// Turns a file name into an absolute path inside folder, or throws IOException when the
        /// result would land outside it. Both sides go through GetFullPath so ".." segments are
        /// resolved before comparing, and baseDir ends with a separator so a sibling such as
        /// "O-Level Necta Exams2" does not pass the prefix test. Example: "p1.pdf" gives folder +
        /// "/p1.pdf", while "../p1.pdf" resolves into the files directory itself and throws.
        /// </summary>
        private string ResolveInFolder(string name) {
            string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(folder, name));
            // Ordinal comparison matches the resolved path char by char with no culture rules.
            if(!fullPath.StartsWith(baseDir, StringComparison.Ordinal)) {
                throw new IOException("Invalid file name: " + name);
            }
            return fullPath;
        }

        /// <summary>
        /// Fetches the version list from the server and returns the deserialized array, or null
        /// when the status is not a success or the request throws, so callers must handle null.
        /// </summary>
        public async Task<object[]> RequestAppVersion(ProgressBar progress, string address) {

            client = new HttpClient();
            // Reset first because json is a shared field; without this a failed call would return
            // the array from an earlier request.
            json = null;
            try {
                // The query ends with an empty version= value; only the status and body of the
                // reply are used.
                HttpResponseMessage respo = await client.GetAsync(address + "/api/?version=");
                if(respo.IsSuccessStatusCode) {

                    var data = await respo.Content.ReadAsStringAsync();
                    // Each element comes back as a Json.NET object inside the object array, and
                    // the array is returned as parsed.
                    json = JsonConvert.DeserializeObject<object[]>(data);
                }

            }
            catch(Exception ex) {
                // The dialog field may still be unset when this runs, so dismissing it can throw;
                // the toast then shows the original error either way.
                try { 
                    dialog.DismissAllowingStateLoss();
                }
                catch(Exception e) {
                }
                // The toast shows the exception's own message; the method then still returns, and
                // json is null since it was cleared before the request.
                Toast.MakeText(context, ex.Message, ToastLength.Long).Show();
            }
            return json;
        }

        /// <summary>
        /// Downloads the paper list for one subject, stores one row per paper, then opens
        /// DetailsActivity for the chosen subject. It is async void, so the caller can't await it
        /// or see its exceptions; every outcome is reported only through callbacks posted to the
        /// main looper.
        /// </summary>
        public async void RequestSubjectExams(string address, string subject , FetchDataDialog dialog, string[] subjects, int[] icons, int[] colors, int position , bool click) {
            this.click = click;
            client = new HttpClient();
            try {
                // Example: subject "Physics" requests address + "/api/?subj=physics".
                HttpResponseMessage respo = await client.GetAsync(address + "/api/?subj=" + subject.ToLower());
                // EnsureSuccessStatusCode throws for any non-success status, so an HTTP error such
                // as 500 ends in the catch block and shows the no-connection toast rather than the
                // error toast below.
                respo.EnsureSuccessStatusCode();
                if(respo.IsSuccessStatusCode) {

                    var data = await respo.Content.ReadAsStringAsync();
                    // A body holding the JSON literal null deserializes to null and takes the else
                    // branch below; an empty array is not null and reaches the loop.
                    json = JsonConvert.DeserializeObject<object[]>(data);
                    if(json != null) {
                        // One Database object is reused for every row; each pass overwrites its
                        // fields before Insert.
                        database = new Database();
                        databaseResponse = 0;
                        // Example: an element whose papers.paperAddress is
                        // "../../../papers/physics/uploads/p1.pdf" is stored as
                        // "papers/physics/uploads/p1.pdf", and the download methods later strip
                        // the "papers/physics/uploads/" part to get "p1.pdf". Replace removes
                        // every occurrence of "../../../", not only a leading one.
                        for(int k = 0; k < json.Length; k++) {
                          _paperAddress = json[k].papers.paperAddress.ToString();
                          _solnAddress = json[k].papers.solnAddress.ToString();
                          _paper2rAddress = json[k].papers.paper2rAddress.ToString();
                          _soln2rAddress = json[k].papers.soln2rAddress.ToString();
                          _paper2aAddress = json[k].papers.paper2aAddress.ToString();
                          _soln2aAddress = json[k].papers.soln2aAddress.ToString();
                          // The stored subject comes from subjects[position], not from the subject
                          // argument used in the URL; for example subjects ["Math", "Physics"]
                          // with position 1 stores "Physics" on every row.
                          database.subject = subjects[position];
                          database.paperYear = json[k].papers.paperYear.ToString();
                          database.paperAddress = _paperAddress.Replace("../../../", "");
                          database.solnAddress = _solnAddress.Replace("../../../", "");
                          database.paper2rAddress = _paper2rAddress.Replace("../../../", "");
                          database.soln2rAddress = _soln2rAddress.Replace("../../../", "");
                          database.paper2aAddress = _paper2aAddress.Replace("../../../", "");
                          database.soln2aAddress = _soln2aAddress.Replace("../../../", "");
                            databaseResponse = db.Insert(database);
                        }
                        // Only the result of the last insert is checked here; an insert that fails
                        // throws and ends in the catch block. An empty array skips the loop and
                        // takes the failure path.
                        if(databaseResponse == 1) {
                            // Posting to a Handler on the main looper keeps the dialog, toast and
                            // activity work on the UI thread whatever thread runs this
                            // continuation.
                            var uiThread = new Handler(Looper.MainLooper);
                            uiThread.Post(() => {

                                try {
                                    dialog.DismissAllowingStateLoss();
                                }
                                catch(Exception e) {
                                }
                                Toast.MakeText(context, "successfully...", ToastLength.Short).Show();
                                // DetailsActivity receives the subject names, icons and colors as
                                // three separate bundles under the keys bundles, bundlei and
                                // bundlec, plus the selected position; the receiving screen has to
                                // read the same keys.
                                intent = new Intent(context, typeof(DetailsActivity));
                                Bundle ic = new Bundle();
                                Bundle name = new Bundle();
                                Bundle colo = new Bundle();
                                name.PutStringArray("subjects", subjects);
                                ic.PutIntArray("icons", icons);
                                colo.PutIntArray("colors", colors);
                                intent.PutExtra("bundlei", ic);
                                intent.PutExtra("bundlec", colo);
                                intent.PutExtra("bundles", name);
                                intent.PutExtra("position", position);
                                context.StartActivity(intent);
                                ((Activity)context).OverridePendingTransition(Resource.Animation.slide_in_left, 0);

                            });
                        }
                        else {
                           Handler uiThread=  new Handler(Looper.MainLooper);
                            uiThread.Post( () => {
                                try {
                                    dialog.DismissAllowingStateLoss();
                                }
                                catch(Exception e) {
                                }
                                // Failure paths store true under hclick in the private preferences
                                // file also named hclick; Commit writes synchronously, so the flag
                                // is saved before the toast appears.
                                sharedPref = global::Android.App.Application.Context.GetSharedPreferences("hclick", FileCreationMode.Private);
                                editsharedPref = sharedPref.Edit();
                                editsharedPref.PutBoolean("hclick", true);
                                editsharedPref.Commit();
                                Toast.MakeText(context, "fail to prepare data , try again", ToastLength.Short).Show();
                            });
                      }
                    }
                    else {
                        // Reached when the body parses to null; no rows were inserted on this
                        // path.
                        Handler uiThread = new Handler(Looper.MainLooper);
                        uiThread.Post(() => {
                            try {
                                dialog.DismissAllowingStateLoss();
                            }
                            catch(Exception e) {
                            }
                            sharedPref = global::Android.App.Application.Context.GetSharedPreferences("hclick", FileCreationMode.Private);
                            editsharedPref = sharedPref.Edit();
                            editsharedPref.PutBoolean("hclick", true);
                            editsharedPref.Commit();
                            Toast.MakeText(context, "error occured.. ,try again", ToastLength.Long).Show();
                        });
                    }

                }

            }catch(Exception ex) {
                // Any exception in the request, parsing or inserting lands here, including HTTP
                // errors raised by EnsureSuccessStatusCode and a missing field in one element.
                // Rows inserted before the failure stay in the table.
                var handler = new Handler(Looper.MainLooper);
                handler.Post( () => {
                    try {
                        dialog.DismissAllowingStateLoss();
                    }
                    catch(Exception e) {
                    }
                    sharedPref = global::Android.App.Application.Context.GetSharedPreferences("hclick", FileCreationMode.Private);
                    editsharedPref = sharedPref.Edit();
                    editsharedPref.PutBoolean("hclick", true);
                    editsharedPref.Commit();
                    Toast.MakeText(context, "No internet connections", ToastLength.Long).Show();
                });
            }
        }
        /// <summary>
        /// Starts the download of one paper whose row already exists, and prepares the ReadPapers
        /// screen to open once Client_DownloadFileCompleted has replaced the row's stored address
        /// with the local file name. paperfileAddress must be the value the column holds now,
        /// because that update matches on it.
        /// </summary>
        internal void downloadFile(string address, string paperfileAddress , string solnfileAddress , string subject , string year , string paperColumn , string solnColumn, FetchDataDialog dialog , bool click) {
            // These assignments must come before DownloadFileAsync, since the completion handler
            // reads them and may run as soon as the download ends.
            this.papercolumn = paperColumn;
            this.subject = subject;
            this.year = year;
            this.paperFileAddress = paperfileAddress;
            this.dialog = dialog;
            this.click = click;
          try {
                // A false result from connectionState skips all file and database work and only
                // closes the dialog, sets dclick and shows a toast.
                DetectConnection dconnection = new DetectConnection(context);
            if(dconnection.connectionState()) {
                    // The shared connection is closed and a new one opened on the same dbPath
                    // before the download; the completion handler runs its UPDATE on this new
                    // connection.
                    db.Close();
                    db = new SQLiteConnection(dbPath, true);
                    db.CreateTable<Database>();
                    // CreateDirectory does nothing when the folder already exists, so repeating it
                    // on every download is harmless.
                    Directory.CreateDirectory(folder);
                      // Example: subject "Physics" and solnfileAddress
                      // "papers/physics/uploads/s1.pdf" give solnName "s1.pdf". The subject is
                      // lower-cased to match the folder segment; an address whose segment differs
                      // in case is left unchanged by Replace.
                      this.solnName = solnfileAddress.Replace("papers/" + subject.ToLower() + "/uploads/", "");
                     this.paperName = paperfileAddress.Replace("papers/" + subject.ToLower() + "/uploads/", "");
                        // ReadPapers gets the bare file names, year, subject and column; it is
                        // started only from the completion handler after the update returns 1.
                        intent = new Intent(context, typeof(ReadPapers));
                        intent.PutExtra("paperAddress", paperName);
                        intent.PutExtra("solnAddress", solnName);
                        intent.PutExtra("paperYear", year);
                        intent.PutExtra("subject", subject);
                        intent.PutExtra("paperColumn", paperColumn);
                        // Throws IOException for a name that resolves outside folder; the catch
                        // block then shows the no-connection toast and no download starts.
                        string destinationPath = ResolveInFolder(paperName);
                        WebClient client = new WebClient();
                        // This setting applies to WebClient's string methods; DownloadFileAsync
                        // writes the response bytes to the file as received.
                        client.Encoding = Encoding.ASCII;
                        Uri uri = new Uri(address);
                        // A blocking request to the same URI runs first: GetResponse throws
                        // WebException for an error status such as 404, so a missing file ends in
                        // the catch block before any file is created. The using declaration
                        // disposes the response when the enclosing block ends.
                        HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(uri);
                        using HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                        // The handlers are attached before the download starts, since a download
                        // that fails at once completes straight away; the completion handler relies
                        // on the fields set above.
                        client.DownloadProgressChanged += Client_DownloadProgressChanged;
                        client.DownloadFileCompleted += Client_DownloadFileCompleted;
                        client.DownloadFileAsync(uri, destinationPath);
                }
                else {
                    // No connection: nothing is written or downloaded; the dialog is closed and
                    // dclick set to true.
                    var handler = new Handler(Looper.MainLooper);
                    handler.Post(() => {
                        try {
                            dialog.DismissAllowingStateLoss();
                        }
                        catch(Exception e) {
                        }
                        sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                        editsharedPref = sharedPref.Edit();
                        editsharedPref.PutBoolean("dclick", true);
                        editsharedPref.Commit();
                        Toast.MakeText(context, "No internet connection", ToastLength.Long).Show();
                    });
                }
            }catch(Exception ex) {
                // Covers errors thrown while starting, including the status check and
                // ResolveInFolder; the toast says no connection whatever the cause.
                var handler = new Handler(Looper.MainLooper);
                handler.Post(() => {
                    try {
                        dialog.DismissAllowingStateLoss();
                    }
                    catch(Exception e) {
                    }
                    sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                    editsharedPref = sharedPref.Edit();
                    editsharedPref.PutBoolean("dclick", true);
                    editsharedPref.Commit();
                    Toast.MakeText(context, "No internet connection", ToastLength.Short).Show();
                });
            }
        }

        /// <summary>
        /// Downloads a solution file into folder and, once Solutionclient_DownloadFileCompleted has
        /// written paperName into the given column, shows it in webView instead of opening a new
        /// screen. The view, layout and dialog are kept in fields for that handler, and failures
        /// here use the sclick flag instead of dclick.
        /// </summary>
        internal void downloadSolution(string address, string subject, string paperYear, string paperColumn,  string paperName ,  FetchDataDialog dialog, Android.Webkit.WebView webView, Android.Widget.LinearLayout layout , bool click) {
            this.subject = subject;
            this.papercolumn = paperColumn;
            this.paperName = paperName;
            this.year = paperYear;
            this.dialog = dialog;
            this.webView = webView;
            this.layout = layout;
            this.click = click;
            try {

                DetectConnection dconnection = new DetectConnection(context);
                if(dconnection.connectionState()) {
                    db.Close();
                    db = new SQLiteConnection(dbPath, true);
                    db.CreateTable<Database>();
                    Directory.CreateDirectory(folder);
                    // paperName arrives already stripped to a file name; the stored column
                    // receives this same name after the download.
                    string destinationPath = ResolveInFolder(paperName);
                    WebClient client = new WebClient();
                    client.Encoding = Encoding.ASCII;
                    Uri uri = new Uri(address);
                    // Same blocking status check as in downloadFile: an error status throws before
                    // the download starts, and the catch here shows the exception's own message.
                    HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(uri);
                    using HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                    client.DownloadProgressChanged += Solutionclient_DownloadProgressChanged;
                    client.DownloadFileCompleted += Solutionclient_DownloadFileCompleted;
                    client.DownloadFileAsync(uri, destinationPath);
                }
                else {
                    var handler = new Handler(Looper.MainLooper);
                    handler.Post(() => {
                        try {
                            dialog.DismissAllowingStateLoss();
                        }
                        catch(Exception e1) {
                        }
                        sharedPref = global::Android.App.Application.Context.GetSharedPreferences("sclick", FileCreationMode.Private);
                        editsharedPref = sharedPref.Edit();
                        editsharedPref.PutBoolean("sclick", true);
                        editsharedPref.Commit();
                        Toast.MakeText(context, "No internet connection", ToastLength.Long).Show();
                    });
                }
            }
            catch(Exception e) {
                var handler = new Handler(Looper.MainLooper);
                handler.Post(() => {
                    try {
                        dialog.DismissAllowingStateLoss();
                    }
                    catch(Exception e1) {
                    }
                    sharedPref = global::Android.App.Application.Context.GetSharedPreferences("sclick", FileCreationMode.Private);
                    editsharedPref = sharedPref.Edit();
                    editsharedPref.PutBoolean("sclick", true);
                    editsharedPref.Commit();
                    Toast.MakeText(context,e.Message, ToastLength.Short).Show();
                });
            }
        }

        /// <summary>
        /// Runs when a solution download ends. Cancellation is checked first; a download that ended
        /// in an error updates nothing and takes the failure path.
        /// </summary>
        private void Solutionclient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e) {
            if(e.Cancelled) {
                var handler = new Handler(Looper.MainLooper);
                handler.Post( () => {
                    try {
                        dialog.DismissAllowingStateLoss();
                    }
                    catch(Exception ex) {
                    }
                    sharedPref = global::Android.App.Application.Context.GetSharedPreferences("sclick", FileCreationMode.Private);
                    editsharedPref = sharedPref.Edit();
                    editsharedPref.PutBoolean("sclick", true);
                    editsharedPref.Commit();
                    Toast.MakeText(context, "Downlod cancelled", ToastLength.Short).Show();
                });
            }
            else {
                // The connection is checked again; a download that ended in an error skips the
                // update below.
                DetectConnection dconnection = new DetectConnection(context);
                if(dconnection.connectionState()) {

                    // This update does not match on the old value, so it overwrites the column for
                    // every row with this subject and year. Execute returns the number of rows
                    // changed: one matching row gives 1 and the viewer opens, while no row gives 0
                    // and two rows sharing subject and year give 2, both taking the failure path
                    // even though rows may have changed.
                    dbResponse = e.Error != null ? 0 : db.Execute("UPDATE papers SET "+ papercolumn + "=? WHERE subject=? AND paperYear=? ",
                        paperName,
                        subject,
                        year);
                    if(dbResponse == 1) {
                        var handler = new Handler(Looper.MainLooper);
                        handler.Post(() => {
                            layout.Visibility = ViewStates.Gone;
                            webView.Visibility = ViewStates.Visible;
                            // The page at web/viewer.html in the app's assets is loaded with the
                            // downloaded file's path as its file query value; the layout is hidden
                            // first so the web view is shown in its place.
                            webView.LoadUrl("file:///android_asset/web/viewer.html?file=file:///" + folder  + "/" + paperName);

                            try {
                                dialog.DismissAllowingStateLoss();
                            }
                            catch(Exception ex) {
                            }
                        });

                    }
                    else {
                        var handler = new Handler(Looper.MainLooper);
                        handler.Post(() => {
                            try {
                                dialog.DismissAllowingStateLoss();
                            }
                            catch(Exception ex) {
                            }
                            sharedPref = global::Android.App.Application.Context.GetSharedPreferences("sclick", FileCreationMode.Private);
                            editsharedPref = sharedPref.Edit();
                            editsharedPref.PutBoolean("sclick", true);
                            editsharedPref.Commit();
                            Toast.MakeText(context, "sorry fail to download file..", ToastLength.Short).Show();
                        });
                    }
                }
                else {
                    var handler = new Handler(Looper.MainLooper);
                    handler.Post(() => {
                        try {
                            dialog.DismissAllowingStateLoss();
                        }
                        catch(Exception ex) {
                        }
                        sharedPref = global::Android.App.Application.Context.GetSharedPreferences("sclick", FileCreationMode.Private);
                        editsharedPref = sharedPref.Edit();
                        editsharedPref.PutBoolean("sclick", true);
                        editsharedPref.Commit();
                        Toast.MakeText(context, "No internet connection,download fail", ToastLength.Long).Show();
                    });
                }

            }
        }

        /// <summary>
        /// Posting to the main looper keeps the label update on the UI thread whichever thread
        /// raises the event. progresstext is static on FetchDataDialog, so every dialog shares it;
        /// a ProgressPercentage of 42 shows "Downloading...[42%]".
        /// </summary>
        private void Solutionclient_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e) {

            var handler = new Handler(Looper.MainLooper);
            handler.Post(() => {
                FetchDataDialog.progresstext.Text = "Downloading...[" + e.ProgressPercentage + "%]";
            });
        }
        /// <summary>
        /// Same label update as the solution handler, attached to paper downloads from
        /// downloadFile.
        /// </summary>
        private void Client_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e) {

            var handler = new Handler(Looper.MainLooper);
            handler.Post( () => {
                  FetchDataDialog.progresstext.Text = "Downloading...[" + e.ProgressPercentage + "%]";
                });
        }

        /// <summary>
        /// Finishes a download started by downloadFile. A cancelled download only closes the dialog
        /// and sets dclick; otherwise, with a connection and no download error, it runs the update
        /// and, on exactly one changed row, opens the ReadPapers intent prepared earlier.
        /// </summary>
        private void Client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e) {
            if(e.Cancelled) {
                var handler = new Handler(Looper.MainLooper);
                handler.Post(() => {
                    try {
                        dialog.DismissAllowingStateLoss();
                    }
                    catch(Exception ex) {
                    }
                    sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                    editsharedPref = sharedPref.Edit();
                    editsharedPref.PutBoolean("dclick", true);
                    editsharedPref.Commit();
                    Toast.MakeText(context, "Downlod cancelled", ToastLength.Short).Show();
                });
            }
            else {
                DetectConnection dconnection = new DetectConnection(context);
                if(dconnection.connectionState()) {


                    // The extra papercolumn=? condition lets the update happen only while the
                    // column still holds paperFileAddress. Example: column paperAddress holding
                    // "papers/physics/uploads/p1.pdf" becomes "p1.pdf" and Execute returns 1; run
                    // again, the row no longer matches, Execute returns 0 and the failure toast
                    // shows though the file was saved. Column names can't be bound as parameters,
                    // so papercolumn is joined into the SQL text and must name a column of the
                    // papers table.
                    dbResponse = e.Error != null ? 0 : db.Execute("UPDATE papers SET " + papercolumn + "=? WHERE subject=? AND paperYear=? AND "+ papercolumn +"=?",
                        paperName,
                        subject,
                        year,
                        paperFileAddress);
                    if(dbResponse == 1) {
                        var handler = new Handler(Looper.MainLooper);
                        handler.Post( () => {
                            try {
                                dialog.DismissAllowingStateLoss();
                            }
                            catch(Exception ex) {
                            }
                            sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                            editsharedPref = sharedPref.Edit();
                            editsharedPref.PutBoolean("dclick", true);
                            editsharedPref.Commit();
                            Toast.MakeText(context, "succesfully  saved:", ToastLength.Long).Show();
                            // Starts the intent built in downloadFile, which carries the stripped
                            // file names rather than the server paths.
                            context.StartActivity(intent);
                            ((Activity)context).OverridePendingTransition(Resource.Animation.slide_in_right, 0);


                        });
                    }
                    else {
                        var handler = new Handler(Looper.MainLooper);
                        handler.Post(() => {
                            try {
                                dialog.DismissAllowingStateLoss();
                            }
                            catch(Exception ex) {
                            }
                            sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                            editsharedPref = sharedPref.Edit();
                            editsharedPref.PutBoolean("dclick", true);
                            editsharedPref.Commit();
                            Toast.MakeText(context, "sorry fail to download file..", ToastLength.Short).Show();
                        });
                    }
                }
                else {
                    // A lost connection at completion gives this toast and skips the update, even
                    // when the file reached the disk.
                    var handler = new Handler(Looper.MainLooper);
                    handler.Post(() => {
                        try {
                            dialog.DismissAllowingStateLoss();
                        }
                        catch(Exception ex) {
                        }
                        sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                        editsharedPref = sharedPref.Edit();
                        editsharedPref.PutBoolean("dclick", true);
                        editsharedPref.Commit();
                        Toast.MakeText(context, "No internet connection,download fail", ToastLength.Long).Show();
                    });
                }
            }
        }

        /// <summary>
        /// Asks the server for one paper of a subject and year. If an address comes back, it
        /// downloads that paper through downloadMissedPaper, or through downloadinsertMissedPaper
        /// when click is false, and an empty address shows "not found".
        /// </summary>
        public async void requestOneSubject(string subject_, string paperYear_, string address, string subjectAddress, string solnAddress, FetchDataDialog dialog , bool click) {
            // click is stored here for the whole request; downloadMissedPaper stores it again,
            // while downloadinsertMissedPaper leaves it as set here.
            this.click = click;
            client = new HttpClient();
            try {
                // The query sends the subject name, year and subjectAddress, which names the
                // column wanted. Only json[0] is read, so an empty array makes that index throw
                // and the catch block shows the exception's message.
                HttpResponseMessage respo = await client.GetAsync(address + "/api/?subjName="+ subject_.ToLower() +"&year="+  paperYear_ + "&address=" + subjectAddress);
                respo.EnsureSuccessStatusCode();
                if(respo.IsSuccessStatusCode) {

                    var data = await respo.Content.ReadAsStringAsync();
                    json = JsonConvert.DeserializeObject<object[]>(data);
                    if (json != null) {
                        paper = json[0].papers.paperAddress.ToString();
                        year = json[0].papers.paperYear.ToString();
                        // An empty paperAddress means the server has no file for that column and
                        // year; a field missing from the reply would instead throw on ToString and
                        // reach the catch block.
                        if(paper != "") {
                            paper_ = paper.Replace("../../../", "");
                            // Example: paper "../../../papers/math/uploads/m2016.pdf" with
                            // subject_ "Math" gives paper_ "papers/math/uploads/m2016.pdf" and
                            // paperName "m2016.pdf". The download URL is address + paper_, joined
                            // with no separator.
                            paperName = paper_.Replace("papers/" + subject_.ToLower() + "/uploads/", "");
                            // The paper column passed on is subjectAddress, so the completion
                            // handler updates that same column, or inserts the row when click is
                            // false because none exists yet.
                            if(click) {
                                downloadMissedPaper(address + paper_ ,subject_, paperYear_, subjectAddress, paperName , solnAddress , dialog, click) ;
                            }
                            else {
                                downloadinsertMissedPaper(address + paper_, subject_, paperYear_, subjectAddress, paperName, solnAddress, dialog, click);
                            }
                        }
                        else {
                            // No file on the server: the dialog closes and dclick is set to true;
                            // nothing is downloaded or written.
                            var handler = new Handler(Looper.MainLooper);
                            handler.Post(() => {
                                try {
                                    dialog.DismissAllowingStateLoss();
                                }
                                catch(Exception ex) {
                                }
                                sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                                editsharedPref = sharedPref.Edit();
                                editsharedPref.PutBoolean("dclick", true);
                                editsharedPref.Commit();
                                Toast.MakeText(context, "Paper not  found ,try again next time", ToastLength.Long).Show();
                            });
                        }

                    }
                    else {
                        var handler = new Handler(Looper.MainLooper);
                        handler.Post( () => {
                            try {
                                dialog.DismissAllowingStateLoss();
                            }
                            catch(Exception ex) {
                            }
                            sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                            editsharedPref = sharedPref.Edit();
                            editsharedPref.PutBoolean("dclick", true);
                            editsharedPref.Commit();
                            Toast.MakeText(context, "error occured ,try again", ToastLength.Long).Show();
                        });
                    }

                }

            }
            catch(Exception ex) {
                // Any exception, including HTTP errors from EnsureSuccessStatusCode, shows its own
                // message here.
                var handler = new Handler(Looper.MainLooper);
                handler.Post(() => {
                    try {
                        dialog.DismissAllowingStateLoss();
                    }
                    catch(Exception e) {
                    }
                    sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                    editsharedPref = sharedPref.Edit();
                    editsharedPref.PutBoolean("dclick", true);
                    editsharedPref.Commit();
                    Toast.MakeText(context, ex.Message, ToastLength.Long).Show();
                });
            }
        }

        /// <summary>
        /// Looks up one solution by subject, year and column, then hands its address to
        /// downloadSolution together with the view, layout and dialog to update. The address is
        /// always read from the response's solnAddress field, whichever column subjectAddress
        /// names; subjectAddress decides only the column written later.
        /// </summary>
        public async void requestOneSolution(string subject_, string paperYear_, string address, string subjectAddress,  FetchDataDialog dialog, WebView webview, LinearLayout layout , bool click) {
            this.click = click;
            this.subject = subject_;
            this.webView = webview;
            this.dialog = dialog;
            this.layout = layout;
            client = new HttpClient();
            try {
                HttpResponseMessage respo = await client.GetAsync(address + "/api/?subjName=" + subject_.ToLower() + "&year=" + paperYear_ + "&address=" + subjectAddress);
                respo.EnsureSuccessStatusCode();
                if(respo.IsSuccessStatusCode) {

                    var data = await respo.Content.ReadAsStringAsync();
                    json = JsonConvert.DeserializeObject<object[]>(data);
                    if(json != null) {

                        paper = json[0].papers.solnAddress.ToString();
                        year = json[0].papers.paperYear.ToString();
                        if(paper != "") {
                            // Each branch passes its own column name, which equals subjectAddress,
                            // and the three branches run the same steps. Only these three column
                            // names lead to a download.
                            if(subjectAddress == "solnAddress") {

                                paper_ = paper.Replace("../../../", "");
                                // paperName is built from the subject field, which was set from
                                // subject_ at the top of this method.
                                paperName = paper_.Replace("papers/" + subject.ToLower() + "/uploads/", "");
                                downloadSolution(address + paper_, subject_, paperYear_, "solnAddress", paperName, dialog, webView, layout , click);
                            }
                            else if(subjectAddress == "soln2rAddress") {
                                paper_ = paper.Replace("../../../", "");
                                paperName = paper_.Replace("papers/" + subject.ToLower() + "/uploads/", "");
                                downloadSolution(address + paper_, subject_, paperYear_, "soln2rAddress", paperName, dialog, webView, layout , click);

                            }
                            else if(subjectAddress == "soln2aAddress") {
                                paper_ = paper.Replace("../../../", "");
                                paperName = paper_.Replace("papers/" + subject.ToLower() + "/uploads/", "");
                                downloadSolution(address + paper_, subject_, paperYear_, "soln2aAddress", paperName, dialog, webView, layout , click);

                            }
                        }
                        else {
                            // No solution on the server: the dialog closes and the sclick flag is
                            // set to true.
                            var handler = new Handler(Looper.MainLooper);
                            handler.Post(() => {
                                try {
                                    dialog.DismissAllowingStateLoss();
                                }
                                catch(Exception ex) {
                                }
                                sharedPref = global::Android.App.Application.Context.GetSharedPreferences("sclick", FileCreationMode.Private);
                                editsharedPref = sharedPref.Edit();
                                editsharedPref.PutBoolean("sclick", true);
                                editsharedPref.Commit();
                                Toast.MakeText(context, "paper not found, try again next time", ToastLength.Long).Show();
                            });
                            
                        }

                    }



                }

            }
            catch(Exception ex) {
                // Errors here, including EnsureSuccessStatusCode failures and an empty array at
                // json[0], show the exception's message.
                var handler = new Handler(Looper.MainLooper);
                handler.Post(() => {
                    try {
                        dialog.DismissAllowingStateLoss();
                    }
                    catch(Exception ex1) {
                    }
                    sharedPref = global::Android.App.Application.Context.GetSharedPreferences("sclick", FileCreationMode.Private);
                    editsharedPref = sharedPref.Edit();
                    editsharedPref.PutBoolean("sclick", true);
                    editsharedPref.Commit();
                    Toast.MakeText(context, ex.Message, ToastLength.Long).Show();
                });
            }
        }
        
        /// <summary>
        /// Downloads a paper for a row that already exists, chosen by requestOneSubject when click
        /// is true. The completion handler updates papercolumn by subject and year alone and then
        /// opens ReadPapers with the intent built here.
        /// </summary>
        internal void downloadMissedPaper(string address, string subject_, string paperYear_,string paperColumn, string paperName , string solnAddress, FetchDataDialog dialog , bool click) {
                // Cleared because the completion handler on this path does not match on an old
                // value; only Client_DownloadFileCompleted reads paperFileAddress.
                this.paperFileAddress = "";
                this.dialog = dialog;
                this.papercolumn = paperColumn;
                this.paperName = paperName;
                this.subject = subject_;
                this.year = paperYear_;
                this.click = click;
            try {
                DetectConnection dconnection = new DetectConnection(context);
                if(dconnection.connectionState()) {
                    // The intent passes solnAddress exactly as the caller gave it; from
                    // requestOneSubject that is its own solnAddress argument, not a file name from
                    // the response.
                    intent = new Intent(context, typeof(ReadPapers));
                    intent.PutExtra("paperAddress", paperName);
                    intent.PutExtra("solnAddress", solnAddress);
                    intent.PutExtra("paperYear", paperYear_);
                    intent.PutExtra("subject", subject_);
                    intent.PutExtra("paperColumn", paperColumn);
                    // Same connection reopen and folder setup as in downloadFile, done before any
                    // network work.
                    db.Close();
                    db = new SQLiteConnection(dbPath, true);
                    db.CreateTable<Database>();
                    Directory.CreateDirectory(folder);
                    string destinationPath = ResolveInFolder(paperName);
                    WebClient client = new WebClient();
                    client.Encoding = Encoding.ASCII;
                    Uri uri = new Uri(address);
                    HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(uri);
                    using HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();

                    client.DownloadProgressChanged += Missclient_DownloadProgressChanged;
                     client.DownloadFileCompleted += Missclient_DownloadFileCompleted;
                    client.DownloadFileAsync(uri, destinationPath);
                }
                else {
                    var handler = new Handler(Looper.MainLooper);
                    handler.Post( () => {
                        try {
                            dialog.DismissAllowingStateLoss();
                        }
                        catch(Exception ex1) {
                        }
                        sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                        editsharedPref = sharedPref.Edit();
                        editsharedPref.PutBoolean("dclick", true);
                        editsharedPref.Commit();
                        Toast.MakeText(context, "No internet connection", ToastLength.Long).Show();
                    });
                }
            }
            catch(Exception ex) {
                var handler = new Handler(Looper.MainLooper);
                handler.Post(() => {
                    try {
                        dialog.DismissAllowingStateLoss();
                    }
                    catch(Exception ex1) {
                    }
                    sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                    editsharedPref = sharedPref.Edit();
                    editsharedPref.PutBoolean("dclick", true);
                    editsharedPref.Commit();
                    Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                });
            }
        }

        /// <summary>
        /// Finishes a downloadMissedPaper download: cancellation only sets dclick, otherwise an
        /// update by subject and year runs and ReadPapers opens on exactly one changed row.
        /// </summary>
        private void Missclient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e) {
            if(e.Cancelled) {
                var handler = new Handler(Looper.MainLooper);
                handler.Post(() => {
                    try {
                        dialog.DismissAllowingStateLoss();
                    }
                    catch(Exception ex1) {
                    }
                    sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                    editsharedPref = sharedPref.Edit();
                    editsharedPref.PutBoolean("dclick", true);
                    editsharedPref.Commit();
                    Toast.MakeText(context, "Downlod cancelled", ToastLength.Short).Show();
                   
                });
                
            }
            else {
                DetectConnection dconnection = new DetectConnection(context);
                if(dconnection.connectionState()) {
                    // Example: papercolumn paper2rAddress, subject Math, year 2016 and paperName
                    // m2016.pdf set paper2rAddress to m2016.pdf on the single matching row, and
                    // Execute returns 1. If no row matches, the file stays in folder but the
                    // failure toast shows.
                    dbResponse = e.Error != null ? 0 : db.Execute("UPDATE papers SET " + papercolumn + "=? WHERE subject=? AND paperYear=? ",
                        paperName,
                        subject,
                        year);
                    if(dbResponse == 1) {
                        var handler = new Handler(Looper.MainLooper);
                        handler.Post( () => {
                            try {
                                dialog.DismissAllowingStateLoss();
                            }
                            catch(Exception ex) {
                            }
                            sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                            editsharedPref = sharedPref.Edit();
                            editsharedPref.PutBoolean("dclick", true);
                            editsharedPref.Commit();
                            Toast.MakeText(context, "succesfully saved:", ToastLength.Long).Show();
                            context.StartActivity(intent);
                            ((Activity)context).OverridePendingTransition(Resource.Animation.slide_in_right, 0);


                        });
                    }
                    else {
                        var handler = new Handler(Looper.MainLooper);
                        handler.Post( () => {
                            try {
                                dialog.DismissAllowingStateLoss();
                            }
                            catch(Exception ex) {
                            }
                            sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                            editsharedPref = sharedPref.Edit();
                            editsharedPref.PutBoolean("dclick", true);
                            editsharedPref.Commit();
                            Toast.MakeText(context, "sorry fail to download file..", ToastLength.Short).Show();
                        });
                    }
                }
                else {
                    var handler = new Handler(Looper.MainLooper);
                    handler.Post(() => {
                        try {
                            dialog.DismissAllowingStateLoss();
                        }
                        catch(Exception ex) {
                        }
                        sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                        editsharedPref = sharedPref.Edit();
                        editsharedPref.PutBoolean("dclick", true);
                        editsharedPref.Commit();
                        Toast.MakeText(context, "No internet connection,download fail", ToastLength.Long).Show();
                    });
                }
            }
        }

        /// <summary>
        /// Same progress label as the other handlers, for downloads started by downloadMissedPaper.
        /// </summary>
        private void Missclient_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e) {

            var handler = new Handler(Looper.MainLooper);
            handler.Post(() => {
                FetchDataDialog.progresstext.Text = "Downloading..[" + e.ProgressPercentage + "%]";
            });
        }


      /// <summary>
      /// Downloads a paper for which no row exists yet, chosen by requestOneSubject when click is
      /// false; its completion handler inserts a new row instead of updating one. Unlike the other
      /// download methods it does not set the click field.
      /// </summary>
      internal void downloadinsertMissedPaper(string address, string subject_, string paperYear_, string paperColumn, string paperName, string solnAddress, FetchDataDialog dialog, bool click) {
                this.paperFileAddress = "";
                this.dialog = dialog;
                this.papercolumn = paperColumn;
                this.paperName = paperName;
                this.subject = subject_;
                this.year = paperYear_;
            try {
                DetectConnection dconnection = new DetectConnection(context);
                if(dconnection.connectionState()) {
                    intent = new Intent(context, typeof(ReadPapers));
                    intent.PutExtra("paperAddress", paperName);
                    // A new row has no known solution yet, so the ReadPapers intent gets an empty
                    // solnAddress.
                    intent.PutExtra("solnAddress", "");
                    intent.PutExtra("paperYear", paperYear_);
                    intent.PutExtra("subject", subject_);
                    intent.PutExtra("paperColumn", paperColumn);
                    db.Close();
                    db = new SQLiteConnection(dbPath, true);
                    db.CreateTable<Database>();
                    Directory.CreateDirectory(folder);
                    string destinationPath = ResolveInFolder(paperName);
                    WebClient client = new WebClient();
                    client.Encoding = Encoding.ASCII;
                    Uri uri = new Uri(address);
                    HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(uri);
                    using HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                    // Only a 200 reply starts the download; error statuses have already thrown
                    // from GetResponse into the catch block.
                    if(httpResponse.StatusCode == HttpStatusCode.OK) {
                        client.DownloadProgressChanged += insertMissclient_DownloadProgressChanged;
                        client.DownloadFileCompleted += insertMissclient_DownloadFileCompleted;
                        client.DownloadFileAsync(uri, destinationPath);
                    }
                }
                else {
                    var handler = new Handler(Looper.MainLooper);
                    handler.Post(() => {
                        try {
                            dialog.DismissAllowingStateLoss();
                        }
                        catch(Exception ex1) {
                        }
                        sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                        editsharedPref = sharedPref.Edit();
                        editsharedPref.PutBoolean("dclick", true);
                        editsharedPref.Commit();
                        Toast.MakeText(context, "No internet connection", ToastLength.Long).Show();
                    });
                }
            }
            catch(Exception ex) {
                var handler = new Handler(Looper.MainLooper);
                handler.Post(() => {
                    try {
                        dialog.DismissAllowingStateLoss();
                    }
                    catch(Exception ex1) {
                    }
                    sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                    editsharedPref = sharedPref.Edit();
                    editsharedPref.PutBoolean("dclick", true);
                    editsharedPref.Commit();
                    Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                });
            }
        }

        /// <summary>
        /// Finishes a downloadinsertMissedPaper download by inserting one row that holds the file
        /// name in the requested column and empty text in the other address columns.
        /// </summary>
        private void insertMissclient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e) {
            if(e.Cancelled) {
                var handler = new Handler(Looper.MainLooper);
                handler.Post( () => {
                    try {
                        dialog.DismissAllowingStateLoss();
                    }
                    catch(Exception ex) {
                    }
                    sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                    editsharedPref = sharedPref.Edit();
                    editsharedPref.PutBoolean("dclick", true);
                    editsharedPref.Commit();
                    Toast.MakeText(context, "Downlod cancelled", ToastLength.Short).Show();
                });
            }
            else {
                // A fresh Database object, so nothing from earlier inserts carries over into this
                // row.
                database = new Database();
                DetectConnection dconnection = new DetectConnection(context);
                if(dconnection.connectionState()) {

                    // subject and year come from the fields set by downloadinsertMissedPaper, that
                    // is the caller's subject_ and paperYear_ rather than the year in the server's
                    // reply.
                    database.subject = subject;
                    database.paperYear = year;
                    // The file name is stored in the paper column that was asked for; the other
                    // columns are stored empty.
                    database.paperAddress = papercolumn == "paperAddress" ? paperName : "";
                    // Example: papercolumn paper2aAddress with paperName m2016.pdf stores
                    // m2016.pdf in paper2aAddress and empty text in the other five address
                    // columns. A solution column name leaves all six empty, since only the three
                    // paper columns are tested.
                    database.solnAddress = "";
                    database.paper2rAddress = papercolumn == "paper2rAddress" ? paperName : "";
                    database.soln2rAddress = "";
                    database.paper2aAddress = papercolumn == "paper2aAddress" ? paperName : "";
                    database.soln2aAddress = "";
                    // Insert returns the number of rows added, so 1 means the row was written; a
                    // download that ended in an error writes no row.
                    dbResponse = e.Error != null ? 0 : db.Insert(database);
                    if(dbResponse == 1) {
                        var handler = new Handler(Looper.MainLooper);
                        handler.Post(() => {
                            try {
                                dialog.DismissAllowingStateLoss();
                            }
                            catch(Exception ex) {
                            }
                            sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                            editsharedPref = sharedPref.Edit();
                            editsharedPref.PutBoolean("dclick", true);
                            editsharedPref.Commit();
                            Toast.MakeText(context, "succesfully saved:", ToastLength.Long).Show();
                            context.StartActivity(intent);
                            ((Activity)context).OverridePendingTransition(Resource.Animation.slide_in_right, 0);
                        });
                    }
                    else {
                        var handler = new Handler(Looper.MainLooper);
                        handler.Post( () => {
                            try {
                                dialog.DismissAllowingStateLoss();
                            }
                            catch(Exception ex) {
                            }
                            sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                            editsharedPref = sharedPref.Edit();
                            editsharedPref.PutBoolean("dclick", true);
                            editsharedPref.Commit();
                            Toast.MakeText(context, "sorry fail to download file..", ToastLength.Short).Show();
                        });
                    }
                }
                else {
                    var handler = new Handler(Looper.MainLooper);
                    handler.Post(() => {
                        try {
                            dialog.DismissAllowingStateLoss();
                        }
                        catch(Exception ex) {
                        }
                        sharedPref = global::Android.App.Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                        editsharedPref = sharedPref.Edit();
                        editsharedPref.PutBoolean("dclick", true);
                        editsharedPref.Commit();
                        Toast.MakeText(context, "No internet connection,download fail", ToastLength.Long).Show();
                    });
                }
            }
        }
        /// <summary>
        /// Same progress label update, for downloads started by downloadinsertMissedPaper.
        /// </summary>
        private void insertMissclient_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e) {
            
            var handler= new Handler(Looper.MainLooper);
            handler.Post( () => {
                FetchDataDialog.progresstext.Text = "Downloading..[" + e.ProgressPercentage+"%]";
            });
        }
    }
}
