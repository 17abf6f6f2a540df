// A small working replacement for Rentarel's web service MSOutlookService753 (the SOAP 1.1 service
// at <Rentarel>/WebServices/MSOutlookService753.asmx that the ZALDAZO Outlook add-in calls through
// MSOServ.MSOutlookService753), for running and testing the add-in here. It listens on 127.0.0.1
// only, answers the web methods the add-in calls (and no others) in the wire format of the
// generated client (document/literal wrapped, namespace http://rentarel.com), and does the work
// on data it keeps in a JSON file (ServiceData.cs, example-data.json).
//
//   mono MSOutlookService.exe <port> <data.json>
//
// Tests can run it in-process: new MSOutlookServiceHost().Start(port, dataFile), then Data, Reload(), Stop().
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Rentarel.ZALDAZO.MSOutlookServiceStub
{
    public class MSOutlookServiceHost : IDisposable
    {
        public const string Ns = "http://rentarel.com";
        public const string ServicePath = "/WebServices/MSOutlookService753.asmx";
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        const string XsiNs = "http://www.w3.org/2001/XMLSchema-instance";
        const string XsdNs = "http://www.w3.org/2001/XMLSchema";

        static readonly JsonSerializerSettings FileSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            DateParseHandling = DateParseHandling.None,
            Formatting = Newtonsoft.Json.Formatting.Indented,
        };

        readonly object sync = new object();
        readonly Dictionary<string, Func<Args, object>> methods;
        readonly Dictionary<string, HashSet<int>> handedOut = new Dictionary<string, HashSet<int>>();
        HttpListener listener;
        Thread loop;

        public ServiceData Data { get; private set; }
        public string DataFile { get; private set; }
        public int Port { get; private set; }
        public string ServiceUrl { get { return "http://127.0.0.1:" + Port + ServicePath; } }
        /// <summary>Most items per page of GetZALDAZOCalendarItems and the other queues.</summary>
        public int PageSize { get; set; } = 20;
        /// <summary>Lock on this while reading or changing Data from another thread.</summary>
        public object SyncRoot { get { return sync; } }
        /// <summary>Where one line per call is written; null = quiet.</summary>
        public TextWriter Log { get { return log; } set { log = value == null ? null : TextWriter.Synchronized(value); } }
        TextWriter log;
        public IEnumerable<string> WebMethods { get { return methods.Keys; } }

        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono MSOutlookService.exe <port> <data.json>");
                return 2;
            }
            var host = new MSOutlookServiceHost { Log = Console.Out };
            try { host.Start(port, args[1]); }
            catch (Exception ex)
            {
                Console.Error.WriteLine("MSOutlookService: cannot start: " + ex.Message);
                return 1;
            }
            Console.WriteLine("MSOutlookService753 replacement: " + host.ServiceUrl + " (data: " + host.DataFile + ")");
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            host.Stop();
            return 0;
        }

        public MSOutlookServiceHost()
        {
            methods = new Dictionary<string, Func<Args, object>>
            {
                ["AuthorizeUserNew"] = a => AuthorizeUser(a.Str("username"), a.Str("password"), a.Str("addin_version"), a.Bool("calendarAutoSync")),
                ["SyncEmailNew"] = a => SyncEmail(a.Int("userid"), a.Bool("sentItem"), a.Date("receivedDate"), a.Str("receivedBy"), a.Str("mailTo"), a.Str("cc"), a.Str("bcc"),
                                                  a.Str("body"), a.Str("subject"), a.Ints("addToCandidateIDs"), a.Ints("addToContactIDs"), a.Str("messageid")),
                ["ParseEmailAttachment"] = a => ParseEmailAttachment(a.Int("userid"), a.Int("mailItemID"), a.Bytes("docImage"), a.Str("docFileName")),
                ["GetCategoryForSender"] = a => KnownUser(a.Int("userid")) ? Categorize(a.Str("sender"), "") : "",
                ["GetCategoryForSenders"] = a => GetCategoryForSenders(a.Int("userid"), a.Strs("senders")),
                ["SyncCalendarItem"] = a => SyncCalendarItem(a.Int("userid"), a.Bool("meetingReqSent"), a.Str("messageid"), a.Str("scheduleJSON")),
                ["UpdateCalendarItem"] = a => UpdateCalendarItem(a.Int("userid"), a.Bool("meetingReqSent"), a.Str("scheduleJSON")),
                ["DeleteCalendarItem"] = a => DeleteCalendarItem(a.Int("userid"), a.Str("scheduleid")),
                ["GenerateScheduleHashCodeStringOutlook"] = a => GenerateScheduleHash(a.Int("userid"), a.Str("scheduleJSON")),
                ["GetZALDAZOCalendarItems"] = a => GetCalendarItems(a.Int("userid"), a.Date("lastSyncDate")),
                ["GetZALDAZOMeetingRequestsToSendViaOutlook"] = a => GetMeetingRequests(a.Int("userid")),
                ["CheckIfEmailExistsInZaldazo"] = a => KnownUser(a.Int("userid")) && EmailExists(a.Str("email")),
                ["UpdateZALDAZOCalendarOnExchange"] = a => Acknowledge(a.Str("scheduleList"), false),
                ["UpdateOutlookSentOnZALDAZOMeetingRequests"] = a => Acknowledge(a.Str("scheduleList"), true),
                ["GetZALDAZOSentEmails"] = a => MailPage("sent", Data.SentEmails, a.Int("userid")),
                ["UpdateZALDAZOSentEmails"] = a => AcknowledgeMails(Data.SentEmails, a.Ints("mailItemIDList")),
                ["GetZALDAZOEmailsToSendViaOutlook"] = a => MailPage("send", Data.EmailsToSend, a.Int("userid")),
                ["UpdateOutlookSentOnZALDAZOEmails"] = a => AcknowledgeMails(Data.EmailsToSend, a.Ints("mailItemIDList")),
                ["ParseResumeDaxtraNew"] = a => ParseResume(a.Bytes("file"), a.Str("fileName"), a.Str("userid"), a.Int("attachToJobOrderID"), a.Int("attachToHotListID"),
                                                            a.Int("attachToJobOrderMatchListID"), a.Int("marketingSourceID")),
                ["ParseJobDaxtra"] = a => ParseJob(a.Bytes("file"), a.Str("filename"), a.Str("userid"), a.Str("csvContactList"), a.Int("clientID"), a.Int("employmentTypeID")),
                ["ParseContactDaxtra"] = a => ParseContact(a.Bytes("file"), a.Str("userid"), a.Int("attachToClientID")),
                ["UploadDocument"] = a => UploadDocument(a.Int("userid"), a.Str("Candidate_ID"), a.Str("Contact_ID"), a.Str("Job_ID"), a.Str("documenttypeid"),
                                                        a.Bytes("file"), a.Str("fileExt"), a.Str("fileName")),
                ["CreateNewJobOrderMatchList"] = a => CreateMatchList(a.Int("userid"), a.Int("joborderid")),
                ["GetCandidateNameFromID"] = a => KnownUser(a.Int("userid")) ? Data.Candidates.Where(c => c.CandidateID == a.Int("candid")).Select(c => c.Name).FirstOrDefault() ?? "" : "",
                ["GetContactNameFromID"] = a => KnownUser(a.Int("userid")) ? Data.Contacts.Where(c => c.ContactID == a.Int("contactid")).Select(c => c.Name).FirstOrDefault() ?? "" : "",
                ["GetJobOrders"] = a => Search(a, Data.JobOrders, j => j.JobOrderID, JobText),
                ["GetHotlists"] = a => Search(a, Data.HotLists, h => h.HotListID, h => h.Name),
                ["GetClientContacts"] = a => Search(a, Data.Contacts, c => c.ContactID, ContactText),
                ["GetClients"] = a => Search(a, Data.Clients, c => c.ClientID, c => c.Name),
                ["GetCandidates"] = a => Search(a, Data.Candidates, c => c.CandidateID, CandidateText),
                ["GetJobOrderMatchLists"] = a => Rows(a, Data.MatchLists.Where(m => m.JobOrderID == a.Int("jobid")), m => m.MatchListID, m => m.Name),
                ["GetClientContactList"] = a => Rows(a, Data.Contacts.Where(c => c.ClientID == a.Int("clientid")), c => c.ContactID, c => c.Name),
                ["GetCandidateDocumentTypes"] = a => Rows(a, Data.CandidateDocumentTypes, t => t.ID, t => t.Name),
                ["GetContactDocumentTypes"] = a => Rows(a, Data.ContactDocumentTypes, t => t.ID, t => t.Name),
                ["GetJobDocumentTypes"] = a => Rows(a, Data.JobDocumentTypes, t => t.ID, t => t.Name),
                ["GetMarketingSources"] = a => Rows(a, Data.MarketingSources, t => t.ID, t => t.Name),
                ["GetEmploymentTypes"] = a => Rows(a, Data.EmploymentTypes, t => t.ID, t => t.Name),
            };
        }

        // ---------------------------------------------------------------- host

        /// <summary>Loads dataFile and listens on http://127.0.0.1:port/ (port 0 = a free one, see Port).</summary>
        public void Start(int port, string dataFile)
        {
            if (listener != null) throw new InvalidOperationException("already started");
            DataFile = Path.GetFullPath(dataFile);
            Reload();
            if (port == 0) port = FreePort();
            var l = new HttpListener();
            l.Prefixes.Add("http://127.0.0.1:" + port + "/");
            l.Prefixes.Add("http://localhost:" + port + "/");   // the same loopback socket, for URLs that name localhost
            l.Start();
            Port = port;
            listener = l;
            loop = new Thread(() => Listen(l)) { IsBackground = true, Name = "MSOutlookService" };
            loop.Start();
        }

        public void Stop()
        {
            var l = listener;
            listener = null;
            if (l == null) return;
            try { l.Stop(); l.Close(); } catch (Exception) { }
            if (loop != null && loop != Thread.CurrentThread) loop.Join(5000);
        }

        public void Dispose() { Stop(); }

        /// <summary>Reads the data file again (e.g. after a test changed it on disk).</summary>
        public void Reload()
        {
            lock (sync)
            {
                Data = JsonConvert.DeserializeObject<ServiceData>(File.ReadAllText(DataFile), FileSettings) ?? new ServiceData();
                handedOut.Clear();
            }
        }

        /// <summary>Writes Data to the data file (a temporary file renamed over it).</summary>
        public void Save()
        {
            lock (sync)
            {
                string tmp = DataFile + ".tmp";
                File.WriteAllText(tmp, JsonConvert.SerializeObject(Data, FileSettings), new UTF8Encoding(false));
                if (File.Exists(DataFile)) File.Replace(tmp, DataFile, null);
                else File.Move(tmp, DataFile);
            }
        }

        /// <summary>Changes a schedule as a Rentarel user would: the add-in gets it as an edit
        /// (or as set by the action: Pending "cancel", SendViaOutlook) from GetZALDAZOCalendarItems.</summary>
        public Schedule ChangeScheduleInRentarel(int scheduleId, Action<Schedule> edit)
        {
            lock (sync)
            {
                var s = Data.Schedules.First(x => x.ScheduleID == scheduleId);
                edit(s);
                s.ZALDAZOLastModificationDate = Now();
                if (s.Pending == "") s.Pending = "edit";
                Save();
                return s;
            }
        }

        public static int FreePort()
        {
            var t = new TcpListener(IPAddress.Loopback, 0);
            t.Start();
            int port = ((IPEndPoint)t.LocalEndpoint).Port;
            t.Stop();
            return port;
        }

        void Listen(HttpListener l)
        {
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); }
                catch (Exception) { break; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        // ---------------------------------------------------------------- SOAP

        void Handle(HttpListenerContext ctx)
        {
            string action = "?";
            try
            {
                var req = ctx.Request;
                if (!string.Equals("/" + req.Url.AbsolutePath.TrimStart('/'), ServicePath, StringComparison.OrdinalIgnoreCase))   // a NUI URL gives "//WebServices/..."
                {
                    Reply(ctx, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Not found: " + req.Url.AbsolutePath));
                    return;
                }
                if (req.HttpMethod != "POST")
                {
                    Reply(ctx, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("MSOutlookService753 replacement. Web methods: " + string.Join(", ", methods.Keys)));
                    return;
                }
                var doc = new XmlDocument { XmlResolver = null };
                try { doc.Load(req.InputStream); }
                catch (XmlException ex) { Fault(ctx, "soap:Client", "Bad request: " + ex.Message); return; }
                var ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("soap", SoapNs);
                var op = doc.SelectSingleNode("/soap:Envelope/soap:Body/*", ns) as XmlElement;
                string soapAction = (req.Headers["SOAPAction"] ?? "").Trim().Trim('"');
                action = op != null ? op.LocalName : soapAction;
                Func<Args, object> method;
                if (op == null || op.NamespaceURI != Ns || !methods.TryGetValue(op.LocalName, out method) || (soapAction != "" && soapAction != Ns + "/" + op.LocalName))
                {
                    Fault(ctx, "soap:Client", "Server did not recognize the value of HTTP Header SOAPAction: " + soapAction + ".");
                    return;
                }
                object result;
                try
                {
                    lock (sync) result = method(new Args(op));
                }
                catch (FormatException ex) { Fault(ctx, "soap:Client", "Bad parameter: " + ex.Message); return; }
                catch (OverflowException ex) { Fault(ctx, "soap:Client", "Bad parameter: " + ex.Message); return; }
                if (Log != null) Log.WriteLine("{0} -> {1}", action, Shorten(result));
                Reply(ctx, 200, "text/xml; charset=utf-8", Envelope(w =>
                {
                    w.WriteStartElement(action + "Response", Ns);
                    WriteResult(w, action + "Result", result);
                    w.WriteEndElement();
                }));
            }
            catch (Exception ex)
            {
                if (Log != null) Log.WriteLine("{0} failed: {1}", action, ex);
                try { Fault(ctx, "soap:Server", ex.Message); } catch (Exception) { }
            }
        }

        static void WriteResult(XmlWriter w, string name, object result)
        {
            if (result == null) return;   // a null string: the element is left out
            w.WriteStartElement(name, Ns);
            if (result is string) w.WriteString(XmlSafe((string)result));
            else if (result is bool) w.WriteString((bool)result ? "true" : "false");
            else if (result is string[][])
            {
                foreach (var row in (string[][])result)
                {
                    w.WriteStartElement("ArrayOfString", Ns);
                    foreach (var v in row) w.WriteElementString("string", Ns, XmlSafe(v));
                    w.WriteEndElement();
                }
            }
            else if (result is string[])
            {
                foreach (var v in (string[])result) w.WriteElementString("string", Ns, XmlSafe(v));
            }
            else throw new InvalidOperationException("no wire form for " + result.GetType());
            w.WriteEndElement();
        }

        static byte[] Envelope(Action<XmlWriter> body)
        {
            var ms = new MemoryStream();
            using (var w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartDocument();
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteAttributeString("xmlns", "xsi", null, XsiNs);
                w.WriteAttributeString("xmlns", "xsd", null, XsdNs);
                w.WriteStartElement("soap", "Body", SoapNs);
                body(w);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndDocument();
            }
            return ms.ToArray();
        }

        void Fault(HttpListenerContext ctx, string code, string message)
        {
            if (Log != null) Log.WriteLine("fault {0}: {1}", code, message);
            Reply(ctx, 500, "text/xml; charset=utf-8", Envelope(w =>
            {
                w.WriteStartElement("soap", "Fault", SoapNs);
                w.WriteElementString("faultcode", code);
                w.WriteElementString("faultstring", XmlSafe(message));
                w.WriteElementString("detail", "");
                w.WriteEndElement();
            }));
        }

        static void Reply(HttpListenerContext ctx, int status, string contentType, byte[] body)
        {
            var res = ctx.Response;
            res.StatusCode = status;
            res.ContentType = contentType;
            res.ContentLength64 = body.Length;
            res.OutputStream.Write(body, 0, body.Length);
            res.OutputStream.Close();
            res.Close();
        }

        static string XmlSafe(string s)
        {
            if (s == null) return "";
            return s.Any(c => !XmlConvert.IsXmlChar(c) && !char.IsSurrogate(c)) ? new string(s.Where(c => XmlConvert.IsXmlChar(c) || char.IsSurrogate(c)).ToArray()) : s;
        }

        static string Shorten(object r)
        {
            string s = r is string[][] ? ((string[][])r).Length + " rows" : r is string[] ? "[" + string.Join(" | ", (string[])r) + "]" : Convert.ToString(r, CultureInfo.InvariantCulture) ?? "(null)";
            return s.Length > 200 ? s.Substring(0, 200) + "..." : s;
        }

        /// <summary>The parameters of one request: the children of the operation element.</summary>
        class Args
        {
            readonly XmlElement op;
            public Args(XmlElement op) { this.op = op; }
            XmlElement El(string name) { return op.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == name); }
            static bool Nil(XmlElement e) { return e.GetAttribute("nil", XsiNs) == "true"; }
            public string Str(string name) { var e = El(name); return e == null || Nil(e) ? null : e.InnerText; }
            public int Int(string name) { var s = Str(name); return string.IsNullOrWhiteSpace(s) ? 0 : XmlConvert.ToInt32(s.Trim()); }
            public bool Bool(string name) { var s = Str(name); return !string.IsNullOrWhiteSpace(s) && XmlConvert.ToBoolean(s.Trim()); }
            public byte[] Bytes(string name) { var s = Str(name); return s == null ? null : Convert.FromBase64String(s.Trim()); }
            public DateTime Date(string name)   // as UTC
            {
                var s = Str(name);
                if (string.IsNullOrWhiteSpace(s)) return DateTime.MinValue;
                var d = XmlConvert.ToDateTime(s.Trim(), XmlDateTimeSerializationMode.RoundtripKind);
                return d.Kind == DateTimeKind.Local ? d.ToUniversalTime() : DateTime.SpecifyKind(d, DateTimeKind.Utc);
            }
            IEnumerable<string> Items(string name, string item)
            {
                var e = El(name);
                return e == null ? Enumerable.Empty<string>() : e.ChildNodes.OfType<XmlElement>().Where(c => c.LocalName == item).Select(c => Nil(c) ? null : c.InnerText);
            }
            public int[] Ints(string name) { return Items(name, "int").Select(s => XmlConvert.ToInt32(s.Trim())).ToArray(); }
            public string[] Strs(string name) { return Items(name, "string").ToArray(); }
        }

        // ---------------------------------------------------------------- users, e-mails, categories

        User FindUser(int userid) { return Data.Users.FirstOrDefault(u => u.UserID == userid); }
        bool KnownUser(int userid) { return FindUser(userid) != null; }
        int ParseUser(string userid) { int id; return int.TryParse((userid ?? "").Trim(), out id) && KnownUser(id) ? id : 0; }
        string OwnerEmail(int userid) { var u = FindUser(userid); return u == null ? "" : u.Username; }
        static bool SameAddress(string a, string b) { return string.Equals((a ?? "").Trim(), (b ?? "").Trim(), StringComparison.OrdinalIgnoreCase); }
        static string Clean(string s) { return (s ?? "").Replace(";", ",").Trim(); }   // no ';' inside ';'-separated answers
        static DateTime Now() { var n = DateTime.UtcNow; return new DateTime(n.Year, n.Month, n.Day, n.Hour, n.Minute, n.Second, DateTimeKind.Unspecified); }

        string AuthorizeUser(string username, string password, string addinVersion, bool calendarAutoSync)
        {
            var u = Data.Users.FirstOrDefault(x => SameAddress(x.Username, username));
            if (u == null || u.Password != (password ?? ""))
                return "Error;Invalid username or password";
            Version have, need;
            if (!string.IsNullOrEmpty(Data.MinimumAddinVersion) && Version.TryParse(Data.MinimumAddinVersion, out need)
                && (!Version.TryParse(addinVersion ?? "", out have) || have < need))
                return "Error;Add-in Version " + Clean(addinVersion) + " is outdated: version " + Clean(Data.MinimumAddinVersion) + " or later is needed";
            if (u.AddinVersion != (addinVersion ?? "") || u.CalendarAutoSync != calendarAutoSync)
            {
                u.AddinVersion = addinVersion ?? "";
                u.CalendarAutoSync = calendarAutoSync;
                Save();
            }
            return "Success;" + u.UserID + ";" + Clean(u.InboxFolderID) + ";" + Clean(u.SentFolderID) + ";" + Clean(u.UniqueID) + ";" + Clean(u.Name);
        }

        int NextMailItemID()
        {
            return Data.Emails.Select(e => e.MailItemID).Concat(Data.EmailsToSend.Select(e => e.MailItemID))
                       .Concat(Data.SentEmails.Select(e => e.MailItemID)).DefaultIfEmpty(0).Max() + 1;
        }

        string SyncEmail(int userid, bool sentItem, DateTime receivedDate, string receivedBy, string mailTo, string cc, string bcc,
                         string body, string subject, int[] candidateIds, int[] contactIds, string messageId)
        {
            if (!KnownUser(userid)) return "";
            var e = string.IsNullOrEmpty(messageId) ? null : Data.Emails.FirstOrDefault(x => x.UserID == userid && x.MessageID == messageId);
            if (e == null)   // the same message synced again keeps its id
            {
                e = new SyncedEmail
                {
                    MailItemID = NextMailItemID(), UserID = userid, SentItem = sentItem, ReceivedDate = receivedDate,
                    ReceivedBy = receivedBy ?? "", MailTo = mailTo ?? "", CC = cc ?? "", BCC = bcc ?? "",
                    Body = body ?? "", Subject = subject ?? "", MessageID = messageId ?? "",
                };
                Data.Emails.Add(e);
            }
            e.AddToCandidateIDs = e.AddToCandidateIDs.Union(candidateIds).ToList();
            e.AddToContactIDs = e.AddToContactIDs.Union(contactIds).ToList();
            Save();
            return e.MailItemID.ToString(CultureInfo.InvariantCulture);
        }

        string ParseEmailAttachment(int userid, int mailItemId, byte[] file, string fileName)
        {
            var e = Data.Emails.FirstOrDefault(x => x.MailItemID == mailItemId && x.UserID == userid);
            if (e == null || file == null) return "0";
            e.Attachments.Add(new StoredFile { FileName = fileName ?? "", Length = file.Length, Base64 = Convert.ToBase64String(file) });
            Save();
            return "1";
        }

        static IEnumerable<string> Addresses(string list)
        {
            return (list ?? "").Split(',', ';').Select(a => a.Trim()).Where(a => a != "");
        }

        // "Candidate,<id><suffix>;Contact,<id><suffix>" for the stored candidates and contacts among the addresses.
        string Categorize(string addresses, string suffix)
        {
            var pairs = new List<string>();
            foreach (var a in Addresses(addresses))
            {
                pairs.AddRange(Data.Candidates.Where(c => c.Emails.Any(m => SameAddress(m, a))).Select(c => "Candidate," + c.CandidateID + suffix));
                pairs.AddRange(Data.Contacts.Where(c => c.Emails.Any(m => SameAddress(m, a))).Select(c => "Contact," + c.ContactID + suffix));
            }
            return string.Join(";", pairs.Distinct());
        }

        string[] GetCategoryForSenders(int userid, string[] senders)
        {
            return senders.Select(s =>
            {
                int cut = (s ?? "").LastIndexOf(';'), index;
                if (!KnownUser(userid) || cut < 0 || !int.TryParse(s.Substring(cut + 1).Trim(), out index)) return "";
                return Categorize(s.Substring(0, cut), "," + index);
            }).ToArray();
        }

        bool EmailExists(string email)
        {
            return Data.Users.Any(u => SameAddress(u.Username, email))
                || Data.Candidates.Any(c => c.Emails.Any(m => SameAddress(m, email)))
                || Data.Contacts.Any(c => c.Emails.Any(m => SameAddress(m, email)));
        }

        // ---------------------------------------------------------------- lists

        string ClientName(int id) { return Data.Clients.Where(c => c.ClientID == id).Select(c => c.Name).FirstOrDefault() ?? ""; }
        string CandidateText(Candidate c) { return c.Emails.Count > 0 ? c.Name + " (" + c.Emails[0] + ")" : c.Name; }
        string ContactText(Contact c) { return c.Name + " - " + ClientName(c.ClientID) + (c.Emails.Count > 0 ? " (" + c.Emails[0] + ")" : ""); }
        string JobText(JobOrder j) { return j.Title + " - " + ClientName(j.ClientID); }

        // Rows [DisplayText, ID] of the items whose ID is the search (a number) or whose text contains it (3 characters or more).
        string[][] Search<T>(Args a, IEnumerable<T> items, Func<T, int> id, Func<T, string> text)
        {
            string search = (a.Str("searchString") ?? "").Trim();
            int number;
            bool numeric = int.TryParse(search, out number);
            if (!KnownUser(a.Int("userid")) || (!numeric && search.Length < 3)) return new string[0][];
            return items.Where(x => (numeric && id(x) == number) || (search.Length >= 3 && text(x).IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0))
                        .Select(x => new[] { text(x), id(x).ToString(CultureInfo.InvariantCulture) }).ToArray();
        }

        // Rows [ID, Name].
        string[][] Rows<T>(Args a, IEnumerable<T> items, Func<T, int> id, Func<T, string> name)
        {
            if (!KnownUser(a.Int("userid"))) return new string[0][];
            return items.Select(x => new[] { id(x).ToString(CultureInfo.InvariantCulture), name(x) }).ToArray();
        }

        string CreateMatchList(int userid, int jobOrderId)
        {
            var job = Data.JobOrders.FirstOrDefault(j => j.JobOrderID == jobOrderId);
            if (!KnownUser(userid) || job == null) return "0";
            var m = new MatchList
            {
                MatchListID = Data.MatchLists.Select(x => x.MatchListID).DefaultIfEmpty(0).Max() + 1, JobOrderID = jobOrderId,
                Name = job.Title + " match list " + (Data.MatchLists.Count(x => x.JobOrderID == jobOrderId) + 1),
            };
            Data.MatchLists.Add(m);
            Save();
            return m.MatchListID.ToString(CultureInfo.InvariantCulture);
        }

        // ---------------------------------------------------------------- parsing and documents

        static readonly Regex EmailRx = new Regex(@"[A-Za-z0-9._%+\-]+@[A-Za-z0-9.\-]+\.[A-Za-z]{2,}");
        static readonly Regex PhoneRx = new Regex(@"\+?\d[\d ().\-]{6,}\d");

        class Parsed { public string Text = "", Name = "", Email = "", Phone = ""; }

        // The file as UTF-8 text: the first non-empty line is the name, then the first e-mail address and phone number.
        static Parsed ParseText(byte[] file)
        {
            if (file == null || file.Length == 0) return null;
            string text = new UTF8Encoding(false).GetString(file).TrimStart('\uFEFF');
            if (text.Any(c => c == '\0' || c == '\uFFFD')) return null;   // not plain text
            var lines = text.Replace("\r\n", "\n").Split('\n').Select(l => l.Trim()).Where(l => l != "").ToList();
            if (lines.Count == 0) return null;
            var email = EmailRx.Match(text);
            var phone = PhoneRx.Match(EmailRx.Replace(text, " "));
            return new Parsed { Text = text, Name = Clean(lines[0]), Email = email.Success ? email.Value : "", Phone = phone.Success ? phone.Value.Trim() : "" };
        }

        string ParseResume(byte[] file, string fileName, string userid, int jobOrderId, int hotListId, int matchListId, int marketingSourceId)
        {
            if (ParseUser(userid) == 0) return "0;Unknown user";
            var job = Data.JobOrders.FirstOrDefault(j => j.JobOrderID == jobOrderId);
            var hot = Data.HotLists.FirstOrDefault(h => h.HotListID == hotListId);
            var match = Data.MatchLists.FirstOrDefault(m => m.MatchListID == matchListId);
            if (jobOrderId != 0 && job == null) return "0;Unknown job order " + jobOrderId;
            if (hotListId != 0 && hot == null) return "0;Unknown hot list " + hotListId;
            if (matchListId != 0 && match == null) return "0;Unknown match list " + matchListId;
            if (marketingSourceId != 0 && !Data.MarketingSources.Any(m => m.ID == marketingSourceId)) return "0;Unknown marketing source " + marketingSourceId;
            var p = ParseText(file);
            if (p == null) return "0;The document could not be read";
            var c = p.Email == "" ? null : Data.Candidates.FirstOrDefault(x => x.Emails.Any(m => SameAddress(m, p.Email)));
            string code = c == null ? "1" : "2";
            if (c == null)
            {
                c = new Candidate { CandidateID = Data.Candidates.Select(x => x.CandidateID).DefaultIfEmpty(0).Max() + 1, Name = p.Name };
                if (p.Email != "") c.Emails.Add(p.Email);
                Data.Candidates.Add(c);
            }
            if (p.Phone != "") c.Phone = p.Phone;
            c.ResumeFileName = fileName ?? "";
            c.ResumeText = p.Text;
            if (marketingSourceId != 0) c.MarketingSourceID = marketingSourceId;
            if (job != null && !job.CandidateIDs.Contains(c.CandidateID)) job.CandidateIDs.Add(c.CandidateID);
            if (hot != null && !hot.CandidateIDs.Contains(c.CandidateID)) hot.CandidateIDs.Add(c.CandidateID);
            if (match != null && !match.CandidateIDs.Contains(c.CandidateID)) match.CandidateIDs.Add(c.CandidateID);
            Save();
            return code + ";" + c.CandidateID + ";" + Clean(c.Name);
        }

        string ParseJob(byte[] file, string fileName, string userid, string csvContactList, int clientId, int employmentTypeId)
        {
            if (ParseUser(userid) == 0) return "0;Unknown user";
            if (!Data.Clients.Any(c => c.ClientID == clientId)) return "0;Unknown client " + clientId;
            if (employmentTypeId != 0 && !Data.EmploymentTypes.Any(t => t.ID == employmentTypeId)) return "0;Unknown employment type " + employmentTypeId;
            var contactIds = new List<int>();
            foreach (var part in (csvContactList ?? "").Split(',').Select(x => x.Trim()).Where(x => x != ""))
            {
                int id;
                if (!int.TryParse(part, out id) || !Data.Contacts.Any(c => c.ContactID == id && c.ClientID == clientId))
                    return "0;Unknown contact " + Clean(part) + " for client " + clientId;
                if (!contactIds.Contains(id)) contactIds.Add(id);
            }
            var p = ParseText(file);
            if (p == null) return "0;The document could not be read";
            var job = new JobOrder
            {
                JobOrderID = Data.JobOrders.Select(j => j.JobOrderID).DefaultIfEmpty(0).Max() + 1, Title = p.Name, ClientID = clientId,
                ContactIDs = contactIds, EmploymentTypeID = employmentTypeId, Description = p.Text, SourceFileName = fileName ?? "",
            };
            Data.JobOrders.Add(job);
            Save();
            return "1;" + job.JobOrderID + ";" + job.Title;
        }

        string ParseContact(byte[] file, string userid, int clientId)
        {
            if (ParseUser(userid) == 0) return "0;Unknown user";
            if (!Data.Clients.Any(c => c.ClientID == clientId)) return "0;Unknown client " + clientId;
            var p = ParseText(file);
            if (p == null) return "0;The text could not be read";
            var c = p.Email == "" ? null : Data.Contacts.FirstOrDefault(x => x.Emails.Any(m => SameAddress(m, p.Email)));
            if (c != null) return "2;" + c.ContactID + ";" + Clean(c.Name);
            c = new Contact { ContactID = Data.Contacts.Select(x => x.ContactID).DefaultIfEmpty(0).Max() + 1, ClientID = clientId, Name = p.Name, Phone = p.Phone };
            if (p.Email != "") c.Emails.Add(p.Email);
            Data.Contacts.Add(c);
            Save();
            return "1;" + c.ContactID + ";" + c.Name;
        }

        string UploadDocument(int userid, string candidateId, string contactId, string jobId, string documentTypeId, byte[] file, string fileExt, string fileName)
        {
            if (!KnownUser(userid)) return "0;Unknown user";
            var given = new[] { Tuple.Create("Candidate", candidateId), Tuple.Create("Contact", contactId), Tuple.Create("Job", jobId) }
                        .Where(t => !string.IsNullOrWhiteSpace(t.Item2)).ToList();
            if (given.Count != 1) return "0;Give exactly one candidate, contact or job order";
            string target = given[0].Item1;
            int id, typeId;
            if (!int.TryParse(given[0].Item2.Trim(), out id)) return "0;Bad " + target + " ID " + Clean(given[0].Item2);
            bool exists = target == "Candidate" ? Data.Candidates.Any(c => c.CandidateID == id)
                        : target == "Contact" ? Data.Contacts.Any(c => c.ContactID == id)
                        : Data.JobOrders.Any(j => j.JobOrderID == id);
            if (!exists) return "0;Unknown " + target + " ID " + id;
            var types = target == "Candidate" ? Data.CandidateDocumentTypes : target == "Contact" ? Data.ContactDocumentTypes : Data.JobDocumentTypes;
            if (!int.TryParse((documentTypeId ?? "").Trim(), out typeId) || !types.Any(t => t.ID == typeId)) return "0;Unknown document type " + Clean(documentTypeId);
            if (file == null || file.Length == 0) return "0;The file is empty";
            var d = new Document
            {
                DocumentID = Data.Documents.Select(x => x.DocumentID).DefaultIfEmpty(0).Max() + 1, UserID = userid, Target = target, TargetID = id,
                DocumentTypeID = typeId, FileName = fileName ?? "", FileExt = fileExt ?? "", Length = file.Length, Base64 = Convert.ToBase64String(file),
                Uploaded = DateTime.UtcNow,
            };
            Data.Documents.Add(d);
            Save();
            return "1;" + d.DocumentID;
        }

        // ---------------------------------------------------------------- calendar

        static JToken ParseJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return null;
            try
            {
                using (var r = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                    return JToken.ReadFrom(r);
            }
            catch (JsonException) { return null; }
        }

        static string JStr(JToken t) { return t == null || t.Type == JTokenType.Null ? null : t.ToString(); }
        static int JInt(JToken t) { int i; return int.TryParse(JStr(t), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0; }
        static bool JBool(JToken t) { return string.Equals(JStr(t), "true", StringComparison.OrdinalIgnoreCase); }
        static string Wall(DateTime d) { return d.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture); }

        // The wall-clock time as written ("2024-05-01T09:30:00", any fraction or zone after it is ignored).
        static DateTime WallClock(JToken t)
        {
            string s = JStr(t) ?? "";
            DateTime d;
            if (s.Length >= 19 && DateTime.TryParseExact(s.Substring(0, 19), "yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            if (s.Length >= 10 && DateTime.TryParseExact(s.Substring(0, 10), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            return DateTime.MinValue;
        }

        // The content fields of a ZALDAZOScheduleItem sent by the add-in.
        static Schedule ReadContent(JObject j, Schedule s)
        {
            s.Subject = JStr(j["Subject"]) ?? "";
            s.Location = JStr(j["Location"]) ?? "";
            s.Body = JStr(j["Body"]) ?? "";
            s.BodyText = JStr(j["BodyText"]) ?? "";
            s.Reminder = JInt(j["Reminder"]);
            s.ShowAsID = JInt(j["ShowAsID"]);
            s.AllDayEvent = JBool(j["AllDayEvent"]);
            s.StartDate = WallClock(j["StartDate"]);
            s.StartTime = WallClock(j["StartTime"]);
            s.EndDate = WallClock(j["EndDate"]);
            s.EndTime = WallClock(j["EndTime"]);
            var rp = j["RecurrencePattern"] as JObject;
            s.RecurrencePattern = rp != null ? rp.ToObject<RecurrencePattern>() : new RecurrencePattern();
            var rs = j["Recipients"] as JArray;
            s.Recipients = rs == null ? new List<ScheduleRecipient>()
                : rs.OfType<JObject>().Select(r => new ScheduleRecipient { EmailAddress = (JStr(r["EmailAddress"]) ?? "").Trim(), Name = JStr(r["Name"]) ?? "" })
                    .Where(r => r.EmailAddress != "").ToList();
            return s;
        }

        // One hash for HashCodeString, MasterHashCodeString and GenerateScheduleHashCodeStringOutlook: SHA-1 (hex) of
        // subject, location, text body, start, end, all-day, show-as, the recurrence fields and the recipients
        // (lower case, sorted, with the owner's address, which the add-in always adds). The reminder is left out:
        // the add-in sends 0 for appointments in the past when it adds them but their real value when it hashes.
        public static string ScheduleHash(Schedule s, string ownerEmail)
        {
            Func<string, string> norm = x => (x ?? "").Replace("\r\n", "\n").Trim();
            var r = s.RecurrencePattern ?? new RecurrencePattern();
            var recipients = s.Recipients.Select(x => (x.EmailAddress ?? "").Trim().ToLowerInvariant()).Where(x => x != "").ToList();
            if (!string.IsNullOrWhiteSpace(ownerEmail)) recipients.Add(ownerEmail.Trim().ToLowerInvariant());
            string content = string.Join("\n", new[]
            {
                norm(s.Subject), norm(s.Location), norm(s.BodyText),
                Wall(s.StartDate.Date + s.StartTime.TimeOfDay), Wall(s.EndDate.Date + s.EndTime.TimeOfDay),
                s.AllDayEvent ? "1" : "0", s.ShowAsID.ToString(CultureInfo.InvariantCulture),
                r.Recurrence ? JsonConvert.SerializeObject(r) : "-",
                string.Join(",", recipients.Distinct().OrderBy(x => x, StringComparer.Ordinal)),
            });
            using (var sha = SHA1.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(content)).Select(b => b.ToString("x2")));
        }

        string Hash(Schedule s) { return ScheduleHash(s, OwnerEmail(s.UserID)); }

        static string SyncResponse(Schedule s, string hash, bool isNew)
        {
            return new JObject
            {
                ["ScheduleID"] = s.ScheduleID,
                ["OutlookLastModificationDate"] = string.IsNullOrEmpty(s.OutlookLastModificationDate) ? "0001-01-01T00:00:00" : s.OutlookLastModificationDate,
                ["ZALDAZOLastModificationDate"] = Wall(s.ZALDAZOLastModificationDate),
                ["UserID"] = s.UserID,
                ["IsNew"] = isNew,
                ["HashCodeString"] = hash,
                ["UpdateProcessingOnly"] = false,
                ["IsDelete"] = false,
            }.ToString(Newtonsoft.Json.Formatting.None);
        }

        string GenerateScheduleHash(int userid, string scheduleJson)
        {
            var j = ParseJson(scheduleJson) as JObject;
            if (j == null || !KnownUser(userid)) return "";
            return Hash(ReadContent(j, new Schedule { UserID = userid }));
        }

        string SyncCalendarItem(int userid, bool meetingReqSent, string messageId, string scheduleJson)
        {
            var j = ParseJson(scheduleJson) as JObject;
            if (j == null || !KnownUser(userid)) return "";
            var s = ReadContent(j, new Schedule { UserID = userid });
            s.ScheduleID = Data.Schedules.Select(x => x.ScheduleID).DefaultIfEmpty(0).Max() + 1;
            s.MessageID = messageId ?? "";
            s.MeetingRequestSent = meetingReqSent;
            s.EnteredDate = s.ZALDAZOLastModificationDate = Now();
            s.OutlookLastModificationDate = JStr(j["OutlookLastModificationDate"]) ?? "";
            s.MasterHashCodeString = Hash(s);
            Data.Schedules.Add(s);
            Save();
            return SyncResponse(s, s.MasterHashCodeString, true);
        }

        // Outlook's version against the stored one: the same content -> NoChange; changed in Outlook only -> stored
        // (JSON answer); changed in Rentarel only -> ZaldazoChange (the add-in gets it from GetZALDAZOCalendarItems);
        // changed on both sides -> by ConflictResolution: "1" (Outlook first) stored, "2" (Rentarel first) ZaldazoChange, else NoSync.
        string UpdateCalendarItem(int userid, bool meetingReqSent, string scheduleJson)
        {
            var j = ParseJson(scheduleJson) as JObject;
            if (j == null) return "Error";
            int id = JInt(j["ScheduleID"]);
            var s = Data.Schedules.FirstOrDefault(x => x.ScheduleID == id && x.UserID == userid);
            if (s == null || s.Deleted) return "Error";
            if (s.Pending == "cancel") return "ZaldazoChange";
            string outlook = Hash(ReadContent(j, new Schedule { UserID = userid }));
            string current = Hash(s);
            string master = string.IsNullOrEmpty(s.MasterHashCodeString) ? current : s.MasterHashCodeString;
            if (outlook == current)
            {
                if (s.Pending == "edit" || master != current)   // both sides made the same change
                {
                    s.MasterHashCodeString = current;
                    s.Pending = "";
                    Save();
                }
                return "NoChange";
            }
            bool outlookChanged = outlook != master, rentarelChanged = current != master;
            if (!outlookChanged || (rentarelChanged && JStr(j["ConflictResolution"]) == "2"))
            {
                if (s.Pending == "") { s.Pending = "edit"; Save(); }
                return "ZaldazoChange";
            }
            if (rentarelChanged && JStr(j["ConflictResolution"]) != "1") return "NoSync";
            ReadContent(j, s);
            s.MeetingRequestSent = meetingReqSent;
            s.ZALDAZOLastModificationDate = Now();
            s.OutlookLastModificationDate = JStr(j["OutlookLastModificationDate"]) ?? "";
            s.MasterHashCodeString = outlook;
            s.Pending = "";
            Save();
            return SyncResponse(s, outlook, false);
        }

        string DeleteCalendarItem(int userid, string scheduleId)
        {
            int id;
            var s = int.TryParse((scheduleId ?? "").Trim(), out id) ? Data.Schedules.FirstOrDefault(x => x.ScheduleID == id && x.UserID == userid) : null;
            if (s == null || s.Deleted) return "0";
            s.Deleted = true;
            s.Pending = "";
            s.SendViaOutlook = false;
            s.ZALDAZOLastModificationDate = Now();
            Save();
            return "1";
        }

        // The next page of a queue whose items leave it when acknowledged. Items handed out and not acknowledged
        // are not handed out again until the rest of the queue has been, so the add-in's paging loop (the same
        // call again while more remain) ends; then they come again.
        List<T> NextPage<T>(string queue, List<T> waiting, Func<T, int> id, out bool more)
        {
            HashSet<int> given;
            if (!handedOut.TryGetValue(queue, out given)) handedOut[queue] = given = new HashSet<int>();
            given.IntersectWith(waiting.Select(id));
            var fresh = waiting.Where(x => !given.Contains(id(x))).ToList();
            if (fresh.Count == 0) { given.Clear(); fresh = waiting; }
            var page = fresh.Take(Math.Max(1, PageSize)).ToList();
            given.UnionWith(page.Select(id));
            more = fresh.Count > page.Count;
            return page;
        }

        JObject ScheduleItem(Schedule s, int updateItem)
        {
            var owner = FindUser(s.UserID);
            string hash = Hash(s);
            return new JObject
            {
                ["ScheduleID"] = s.ScheduleID,
                ["UpdateItem"] = updateItem,
                ["Subject"] = s.Subject ?? "",
                ["Location"] = s.Location ?? "",
                ["Body"] = s.Body ?? "",
                ["BodyText"] = s.BodyText ?? "",
                ["Reminder"] = s.Reminder,
                ["ShowAsID"] = s.ShowAsID,
                ["AllDayEvent"] = s.AllDayEvent,
                ["StartDate"] = Wall(s.StartDate),
                ["StartTime"] = Wall(s.StartTime),
                ["EndDate"] = Wall(s.EndDate),
                ["EndTime"] = Wall(s.EndTime),
                ["RecurrencePattern"] = JObject.FromObject(s.RecurrencePattern ?? new RecurrencePattern()),
                ["Recipients"] = new JArray(s.Recipients.Select(r => new JObject { ["EmailAddress"] = r.EmailAddress ?? "", ["Name"] = r.Name ?? "" })),
                ["OutlookLastModificationDate"] = string.IsNullOrEmpty(s.OutlookLastModificationDate) ? "0001-01-01T00:00:00" : s.OutlookLastModificationDate,
                ["ZALDAZOLastModificationDate"] = Wall(s.ZALDAZOLastModificationDate),
                ["ConflictResolution"] = "0",
                ["HashCodeString"] = hash,
                ["MasterHashCodeString"] = string.IsNullOrEmpty(s.MasterHashCodeString) ? hash : s.MasterHashCodeString,
                ["SenderName"] = owner == null ? "" : owner.Name,
                ["SenderEmail"] = owner == null ? "" : owner.Username,
                ["EnteredDate"] = Wall(s.EnteredDate),
                ["ModifiedDate"] = Wall(s.ZALDAZOLastModificationDate),
            };
        }

        static string ScheduleList(IEnumerable<JObject> items, bool more)
        {
            return new JObject { ["AdditionalSchedules"] = more, ["ZALDAZOScheduleItems"] = new JArray(items) }.ToString(Newtonsoft.Json.Formatting.None);
        }

        // Rentarel-side changes not acknowledged yet (lastSyncDate is not needed: the acknowledgements are the cursor).
        string GetCalendarItems(int userid, DateTime lastSyncDate)
        {
            if (!KnownUser(userid)) return "";
            var waiting = Data.Schedules.Where(s => s.UserID == userid && !s.Deleted && !s.SendViaOutlook && (s.Pending == "add" || s.Pending == "edit" || s.Pending == "cancel"))
                              .OrderBy(s => s.ScheduleID).ToList();
            if (waiting.Count == 0) return "0";
            bool more;
            var page = NextPage("calendar:" + userid, waiting, s => s.ScheduleID, out more);
            return ScheduleList(page.Select(s => ScheduleItem(s, s.Pending == "add" ? 1 : s.Pending == "cancel" ? 2 : 0)), more);
        }

        string GetMeetingRequests(int userid)
        {
            if (!KnownUser(userid)) return "";
            var waiting = Data.Schedules.Where(s => s.UserID == userid && !s.Deleted && s.SendViaOutlook).OrderBy(s => s.ScheduleID).ToList();
            if (waiting.Count == 0) return "0";
            bool more;
            var page = NextPage("meetings:" + userid, waiting, s => s.ScheduleID, out more);
            return ScheduleList(page.Select(s => ScheduleItem(s, s.Pending == "add" || string.IsNullOrEmpty(s.OutlookLastModificationDate) ? 1 : 0)), more);
        }

        // A JSON array of CalendarSyncResponse: what the add-in did with schedules (or with its own, after syncing them).
        bool Acknowledge(string scheduleList, bool meetingRequests)
        {
            var list = ParseJson(scheduleList) as JArray;
            if (list == null) return false;
            bool all = true;
            foreach (var o in list.OfType<JObject>())
            {
                int id = JInt(o["ScheduleID"]), userid = JInt(o["UserID"]);
                var s = Data.Schedules.FirstOrDefault(x => x.ScheduleID == id && (userid == 0 || x.UserID == userid));
                if (s == null) { all = false; continue; }
                if (JBool(o["HasFailed"]))   // stays queued: handed out again in a later round
                {
                    s.LastFailure = JStr(o["FailureMessage"]) ?? "failed";
                    all = false;
                    continue;
                }
                s.LastFailure = "";
                if (meetingRequests) s.SendViaOutlook = false;
                if (JBool(o["IsDelete"])) { s.Deleted = true; s.Pending = ""; continue; }
                string hash = JStr(o["HashCodeString"]) ?? "";
                bool realHash = hash != "" && hash != "0";
                // an acknowledgement of some other content than Rentarel's current one leaves a Rentarel change queued
                if (meetingRequests || JBool(o["UpdateProcessingOnly"]) || !realHash || hash == Hash(s)) s.Pending = "";
                if (JBool(o["UpdateProcessingOnly"])) continue;
                string outlookDate = JStr(o["OutlookLastModificationDate"]);
                if (!string.IsNullOrEmpty(outlookDate)) s.OutlookLastModificationDate = outlookDate;
                if (realHash) s.MasterHashCodeString = hash;
            }
            Save();
            return all;
        }

        // ---------------------------------------------------------------- e-mails queued in Rentarel

        string MailPage(string queue, List<QueuedEmail> mails, int userid)
        {
            if (!KnownUser(userid)) return queue == "send" ? "-1" : "";
            var waiting = mails.Where(m => m.UserID == userid && !m.Acknowledged).OrderBy(m => m.MailItemID).ToList();
            if (waiting.Count == 0) return "0";
            bool more;
            var page = NextPage(queue + ":" + userid, waiting, m => m.MailItemID, out more);
            return new JObject
            {
                ["AdditionalEmails"] = more,
                ["ZALDAZOMailItems"] = new JArray(page.Select(m => new JObject
                {
                    ["MailItemID"] = m.MailItemID,
                    ["Subject"] = m.Subject ?? "",
                    ["Body"] = m.Body ?? "",
                    ["MailTo"] = m.MailTo ?? "",
                    ["CC"] = m.CC ?? "",
                    ["ReceivedSentOn"] = Wall(m.ReceivedSentOn),
                    ["Attachments"] = new JArray(m.Attachments.Select(x => new JObject
                    {
                        ["AttachmentName"] = x.AttachmentName ?? "", ["AttachmentBase64"] = x.AttachmentBase64 ?? "", ["Embedded"] = x.Embedded,
                    })),
                })),
            }.ToString(Newtonsoft.Json.Formatting.None);
        }

        bool AcknowledgeMails(List<QueuedEmail> mails, int[] ids)
        {
            var found = mails.Where(m => ids.Contains(m.MailItemID)).ToList();
            foreach (var m in found) m.Acknowledged = true;
            if (found.Count > 0) Save();
            return found.Count == ids.Distinct().Count();
        }
    }
}
