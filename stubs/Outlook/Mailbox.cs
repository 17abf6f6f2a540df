// Stand-in for the mail store behind Outlook and Redemption: one in-memory mailbox (folders, items, user
// properties, recipients, attachments, master categories), kept in a JSON file, written for running the
// Rentarel ZALDAZO add-in here; not Microsoft's or Redemption's library. Both stand-ins show this same
// model. Everything that touches a list locks Mailbox.Sync (the add-in works in parallel Tasks).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;

namespace OutlookStandIn
{
    /// <summary>Base of every stand-in object: with it (and a creation callback in each class's own static
    /// constructor) Marshal.ReleaseComObject/IsComObject treat the objects as COM objects, as Outlook's are.</summary>
    [ComImport, Guid("5B0C6F4E-2A7D-4E61-9C3B-8D1E7A2F4C10")]
    public class ComObject { }

    /// <summary>The one class that derives from ComObject directly (so Mono prints its "cant resolve internal
    /// call to ComObject::.ctor" notice once); every stand-in class derives from it.</summary>
    public class StandInObject : ComObject
    {
        static StandInObject() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        protected StandInObject() { }
    }

    /// <summary>Outlook's and Redemption's errors are COMExceptions with MAPI codes.</summary>
    public static class MapiError
    {
        public const int NotFound = unchecked((int)0x8004010F), Collision = unchecked((int)0x80040604), ObjectDeleted = unchecked((int)0x8004010A),
            TypeMismatch = unchecked((int)0x80020005), InvalidParameter = unchecked((int)0x80070057);
        public static COMException Make(int code, string message) => new COMException(message, code);
    }

    public sealed class Mailbox
    {
        public const string FileName = "mailbox.json";
        /// <summary>Default-folder kind of the public "Favorites" folder (Redemption's olPublicFoldersFavorites).</summary>
        public const int PublicFavorites = 1000;
        /// <summary>Outlook's "none" date.</summary>
        public static readonly DateTime NoDate = new DateTime(4501, 1, 1);
        const string IpmRootName = "Top of Information Store";

        // kind (OlDefaultFolders value), name, container class, parent kind (0 = IPM root, -1 = public root)
        static readonly (int Kind, string Name, string Class, int Parent)[] Defaults =
        {
            (6, "Inbox", "IPF.Note", 0), (5, "Sent Items", "IPF.Note", 0), (4, "Outbox", "IPF.Note", 0),
            (3, "Deleted Items", "IPF.Note", 0), (9, "Calendar", "IPF.Appointment", 0), (16, "Drafts", "IPF.Note", 0),
            (23, "Junk E-mail", "IPF.Note", 0), (10, "Contacts", "IPF.Contact", 0), (13, "Tasks", "IPF.Task", 0),
            (12, "Notes", "IPF.StickyNote", 0), (11, "Journal", "IPF.Journal", 0), (20, "Sync Issues", "IPF.Note", 0),
            (19, "Conflicts", "IPF.Note", 20), (21, "Local Failures", "IPF.Note", 20), (22, "Server Failures", "IPF.Note", 20),
            (30, "Suggested Contacts", "IPF.Contact", 0), (25, "RSS Feeds", "IPF.Note", 0), (29, "Managed Folders", "IPF.Note", 0),
            (28, "To-Do Search", "IPF.Task", 0), (18, "All Public Folders", "IPF.Note", -1), (PublicFavorites, "Favorites", "IPF.Note", -1),
        };

        static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented, NullValueHandling = NullValueHandling.Ignore,
            DateParseHandling = DateParseHandling.None, DateTimeZoneHandling = DateTimeZoneHandling.Local,
            DateFormatString = "yyyy'-'MM'-'dd'T'HH':'mm':'ss",
        };

        readonly Dictionary<string, MailFolder> folderIndex = new Dictionary<string, MailFolder>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, MailItemData> itemIndex = new Dictionary<string, MailItemData>(StringComparer.OrdinalIgnoreCase);

        [JsonIgnore] public object Sync { get; } = new object();
        /// <summary>Folder holding mailbox.json; null for a mailbox kept only in memory.</summary>
        [JsonIgnore] public string Directory { get; private set; }
        /// <summary>Write the file after every change (item saved, moved, deleted, folder added...). On by default for a mailbox in a folder.</summary>
        [JsonIgnore] public bool AutoSave { get; set; }

        public string OwnerName { get; set; }
        public string OwnerAddress { get; set; }
        /// <summary>OlExchangeConnectionMode / rdoExchangeConnectionMode value; 0 = olNoExchange.</summary>
        public int ExchangeConnectionMode { get; set; }
        public string StoreID { get; set; }
        public List<MasterCategory> Categories { get; set; } = new List<MasterCategory>();
        public MailFolder Root { get; set; }
        public MailFolder PublicFolders { get; set; }

        /// <summary>A new mailbox in memory with the default folders.</summary>
        public static Mailbox Create(string ownerAddress = "owner@example.com", string ownerName = null)
        {
            var mb = new Mailbox { OwnerAddress = ownerAddress, OwnerName = ownerName };
            mb.Fixup();
            return mb;
        }

        /// <summary>The mailbox kept in directory/mailbox.json; a new empty one (default folders) when the file is absent.</summary>
        public static Mailbox Open(string directory, string ownerAddress = "owner@example.com", string ownerName = null)
        {
            string path = Path.Combine(directory, FileName);
            var mb = File.Exists(path) ? FromJson(File.ReadAllText(path)) : Create(ownerAddress, ownerName);
            mb.Directory = Path.GetFullPath(directory);
            mb.AutoSave = true;
            return mb;
        }

        public static Mailbox FromJson(string json)
        {
            var mb = JsonConvert.DeserializeObject<Mailbox>(json, Json) ?? new Mailbox();
            mb.Fixup();
            return mb;
        }

        public string ToJson() { lock (Sync) return JsonConvert.SerializeObject(this, Json); }

        /// <summary>Writes directory/mailbox.json (no-op for a mailbox kept only in memory).</summary>
        public void Save()
        {
            if (Directory == null) return;
            lock (Sync)
            {
                System.IO.Directory.CreateDirectory(Directory);
                string path = Path.Combine(Directory, FileName), tmp = path + ".tmp";
                File.WriteAllText(tmp, ToJson());
                if (File.Exists(path)) File.Delete(path);
                File.Move(tmp, path);
            }
        }

        /// <summary>Keeps the mailbox in another folder from now on and writes it there.</summary>
        public void SaveTo(string directory) { Directory = Path.GetFullPath(directory); Save(); }

        /// <summary>Empties the mailbox: only the default folders remain, no items, no categories.</summary>
        public void Reset()
        {
            lock (Sync) { Root = null; PublicFolders = null; Categories.Clear(); Fixup(); }
            Changed();
        }

        /// <summary>Called after every change: writes the file when AutoSave is on.</summary>
        public void Changed() { if (AutoSave) Save(); }

        void Fixup()
        {
            lock (Sync)
            {
                if (string.IsNullOrEmpty(OwnerAddress)) OwnerAddress = "owner@example.com";
                if (string.IsNullOrEmpty(OwnerName)) OwnerName = OwnerAddress;
                if (string.IsNullOrEmpty(StoreID)) StoreID = NewEntryId();
                Categories = Categories ?? new List<MasterCategory>();
                Root = Root ?? new MailFolder { Name = IpmRootName };
                PublicFolders = PublicFolders ?? new MailFolder { Name = "Public Folders - " + OwnerAddress };
                folderIndex.Clear(); itemIndex.Clear();
                Register(Root, null); Register(PublicFolders, null);
                foreach (var d in Defaults)
                {
                    if (folderIndex.Values.Any(f => f.DefaultFolder == d.Kind)) continue;
                    var parent = d.Parent == 0 ? Root : d.Parent == -1 ? PublicFolders : GetDefaultFolder(d.Parent);
                    var f = parent.FindFolder(d.Name) ?? parent.AddFolder(d.Name, d.Class);
                    if (f.DefaultFolder == 0) f.DefaultFolder = d.Kind;
                }
            }
        }

        void Register(MailFolder f, MailFolder parent)
        {
            f.Mailbox = this; f.Parent = parent;
            if (string.IsNullOrEmpty(f.EntryID)) f.EntryID = NewEntryId();
            f.Folders = f.Folders ?? new List<MailFolder>();
            f.Items = f.Items ?? new List<MailItemData>();
            f.HiddenItems = f.HiddenItems ?? new List<MailItemData>();
            f.Props = f.Props ?? new Dictionary<string, object>();
            if (string.IsNullOrEmpty(f.ContainerClass)) f.ContainerClass = parent?.ContainerClass ?? "IPF.Note";
            folderIndex[f.EntryID] = f;
            foreach (var item in f.Items) { item.Hidden = false; item.Attach(f, true); itemIndex[item.EntryID] = item; }
            foreach (var item in f.HiddenItems) { item.Hidden = true; item.Attach(f, true); itemIndex[item.EntryID] = item; }
            foreach (var sub in f.Folders) Register(sub, f);
        }

        internal void Index(MailFolder f) => Register(f, f.Parent);
        internal void Unindex(MailFolder f)
        {
            folderIndex.Remove(f.EntryID);
            foreach (var i in f.Items.Concat(f.HiddenItems)) itemIndex.Remove(i.EntryID);
            foreach (var sub in f.Folders) Unindex(sub);
        }
        internal void Index(MailItemData i) => itemIndex[i.EntryID] = i;
        internal void Unindex(MailItemData i) => itemIndex.Remove(i.EntryID);

        public static string NewEntryId() => "00000000" + Guid.NewGuid().ToString("N").ToUpperInvariant();

        /// <summary>The default folder of a kind (an OlDefaultFolders / rdoDefaultFolders value).</summary>
        public MailFolder GetDefaultFolder(int kind)
        {
            lock (Sync)
                return folderIndex.Values.FirstOrDefault(f => f.DefaultFolder == kind)
                    ?? throw MapiError.Make(MapiError.NotFound, "The default folder " + kind + " does not exist.");
        }

        public MailFolder FindFolder(string entryId)
        {
            lock (Sync) return entryId != null && folderIndex.TryGetValue(entryId, out var f) ? f : null;
        }

        public MailItemData FindItem(string entryId)
        {
            lock (Sync) return entryId != null && itemIndex.TryGetValue(entryId, out var i) ? i : null;
        }

        public List<MailFolder> AllFolders() { lock (Sync) return folderIndex.Values.ToList(); }
        public List<MailItemData> AllItems() { lock (Sync) return itemIndex.Values.ToList(); }

        [JsonIgnore] public MailFolder Inbox => GetDefaultFolder((int)OlDefaultFolders.olFolderInbox);
        [JsonIgnore] public MailFolder SentItems => GetDefaultFolder((int)OlDefaultFolders.olFolderSentMail);
        [JsonIgnore] public MailFolder DeletedItems => GetDefaultFolder((int)OlDefaultFolders.olFolderDeletedItems);
        [JsonIgnore] public MailFolder Calendar => GetDefaultFolder((int)OlDefaultFolders.olFolderCalendar);

        /// <summary>The owner's address entry (also the ReceivedByEntryID of received mail).</summary>
        [JsonIgnore] public AddressData Owner => new AddressData { Name = OwnerName, Address = OwnerAddress, AddressType = "SMTP" };

        /// <summary>Puts a received mail into a folder (the Inbox by default) and saves it.</summary>
        public MailItemData AddReceivedMail(string fromAddress, string subject, string body = null, string fromName = null,
            DateTime? received = null, string htmlBody = null, MailFolder folder = null)
        {
            var m = (folder ?? Inbox).CreateItem("IPM.Note");
            DateTime when = received ?? DateTime.Now;
            m.Subject = subject; m.Body = body; m.HTMLBody = htmlBody;
            if (htmlBody != null) m.BodyFormat = 2;
            m.SenderEmailAddress = fromAddress; m.SenderName = fromName ?? fromAddress; m.SenderEmailType = "SMTP";
            m.ReceivedByName = OwnerName; m.ReceivedByEntryID = Owner.EntryID;
            m.ReceivedTime = when; m.SentOn = when; m.Sent = true; m.UnRead = true;
            m.AddRecipient(OwnerName + " <" + OwnerAddress + ">").Type = 1;
            m.Save();
            return m;
        }

        // ---- master category list ----
        public MasterCategory FindCategory(string name)
        {
            lock (Sync) return Categories.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public MasterCategory AddCategory(string name, int color = 0, int shortcutKey = 0)
        {
            MasterCategory c;
            lock (Sync)
            {
                c = FindCategory(name);
                if (c == null) Categories.Add(c = new MasterCategory { Name = name, CategoryID = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}" });
                c.Color = color; c.ShortcutKey = shortcutKey;
            }
            Changed();
            return c;
        }

        public bool RemoveCategory(string name)
        {
            bool removed;
            lock (Sync) removed = Categories.RemoveAll(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)) > 0;
            if (removed) Changed();
            return removed;
        }

        // ---- one-off address entry IDs (MAPI's one-off prefix + name, address type and address) ----
        const string OneOffPrefix = "00000000812B1FA4BEA310199D6E00DD010F5402";

        public static string CreateOneOffEntryID(string name, string addressType, string address)
        {
            // Each string is UTF-8, and the strings are joined by a single \0 with no terminator
            // after the address. MAPI's one-off entry IDs end every string with a terminator and
            // hold the strings in UTF-16 when their Unicode flag is set, so IDs built here do not
            // match the ones MAPI builds.
            var bytes = Encoding.UTF8.GetBytes((name ?? "") + "\0" + (addressType ?? "SMTP") + "\0" + (address ?? ""));
            return OneOffPrefix + "00000000" + BitConverter.ToString(bytes).Replace("-", "");
        }

        public static AddressData ParseOneOffEntryID(string entryId)
        {
            if (entryId == null || !entryId.StartsWith(OneOffPrefix + "00000000", StringComparison.OrdinalIgnoreCase)) return null;
            string hex = entryId.Substring(OneOffPrefix.Length + 8);
            if (hex.Length % 2 != 0) return null;
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                if (!byte.TryParse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, null, out bytes[i])) return null;
            var parts = Encoding.UTF8.GetString(bytes).Split('\0');
            return parts.Length == 3 ? new AddressData { Name = parts[0], AddressType = parts[1], Address = parts[2] } : null;
        }

        /// <summary>The mailbox behind an object: a MAPIOBJECT, an Application/NameSpace stand-in or a Mailbox.</summary>
        public static Mailbox From(object o)
        {
            switch (o)
            {
                case Mailbox mb: return mb;
                case IMailboxHolder h: return h.Mailbox;
                case null: throw new ArgumentNullException(nameof(o));
                default: throw MapiError.Make(MapiError.InvalidParameter, "Not a MAPI session object of the stand-in: " + o.GetType());
            }
        }
    }

    /// <summary>Implemented by the stand-in objects that stand for a session (MAPIOBJECT, Application, NameSpace).</summary>
    public interface IMailboxHolder { Mailbox Mailbox { get; } }

    /// <summary>What a DASL name reads and writes on an item, folder or address entry.</summary>
    public interface IPropertyHost
    {
        object GetProperty(string schemaName);
        void SetProperty(string schemaName, object value);
    }

    public sealed class MasterCategory
    {
        public string Name { get; set; }
        /// <summary>OlCategoryColor value.</summary>
        public int Color { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)] public int ShortcutKey { get; set; }
        public string CategoryID { get; set; }

        // Outlook's category colours (RGB) by OlCategoryColor value, 1..25; 0 = none.
        static readonly int[] Rgb = { 0xFFFFFF, 0xE7A1A2, 0xF9BA89, 0xF7DD8F, 0xFCFA90, 0x78D168, 0x9FDCC9, 0xC6D2B0, 0x9DB7E8,
            0xB5A1E2, 0xDAAEC2, 0xDAD9DC, 0x6B7994, 0xBFBFBF, 0x6F6F6F, 0x4F4F4F, 0xC11A25, 0xE2620D, 0xC79930, 0xB9B300,
            0x368F2B, 0x329B7A, 0x778B45, 0x2858A5, 0x5C3FA3, 0x93446B };

        /// <summary>The colour as an OLE colour (0x00BBGGRR), scaled by factor (1 = the base colour).</summary>
        public int OleColor(double factor)
        {
            int rgb = Rgb[Color >= 0 && Color < Rgb.Length ? Color : 0];
            int Ch(int shift) => Math.Min(255, (int)(((rgb >> shift) & 0xFF) * factor));
            return Ch(16) | (Ch(8) << 8) | (Ch(0) << 16);
        }
    }

    /// <summary>DASL property names: http://schemas.microsoft.com/mapi/proptag/0xIIIITTTT and
    /// http://schemas.microsoft.com/mapi/string/{GUID}/Name[/0x0000TTTT]; PS_PUBLIC_STRINGS names are user properties.</summary>
    public static class Dasl
    {
        public const string ProptagPrefix = "http://schemas.microsoft.com/mapi/proptag/";
        public const string PublicStrings = "http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/";
        public const string PR_SMTP_ADDRESS = "0x39FE", PR_ATTR_HIDDEN = "0x10F4", PR_INTERNET_MESSAGE_ID = "0x1035";

        /// <summary>A DASL name from a string, or from an int property tag (as Redemption's Fields accept).</summary>
        public static string Name(object key)
        {
            switch (key)
            {
                case string s: return s.Trim();
                case int i: return ProptagPrefix + "0x" + i.ToString("X8");
                case long l: return ProptagPrefix + "0x" + l.ToString("X8");
                default: throw MapiError.Make(MapiError.InvalidParameter, "Not a property name: " + key);
            }
        }

        /// <summary>For a proptag name, "0xIIII" (the property id, whatever the type); otherwise null.</summary>
        public static string PropId(string name)
        {
            if (!name.StartsWith(ProptagPrefix, StringComparison.OrdinalIgnoreCase)) return null;
            string t = name.Substring(ProptagPrefix.Length);
            return t.Length >= 6 && t.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? "0x" + t.Substring(2, 4).ToUpperInvariant() : null;
        }

        /// <summary>For a PS_PUBLIC_STRINGS name, the user property name and the OlUserPropertyType its type suffix implies (0 if none).</summary>
        public static string UserPropertyName(string name, out int type)
        {
            type = 0;
            if (!name.StartsWith(PublicStrings, StringComparison.OrdinalIgnoreCase)) return null;
            string n = name.Substring(PublicStrings.Length);
            var m = Regex.Match(n, "/0x(?:[0-9A-Fa-f]{4})?([0-9A-Fa-f]{4})$");
            if (m.Success)
            {
                n = n.Substring(0, m.Index);
                switch (m.Groups[1].Value.ToUpperInvariant())
                {
                    case "001F": case "001E": type = 1; break;
                    case "0040": type = 5; break;
                    case "0003": case "0014": type = 20; break;
                    case "0005": type = 3; break;
                    case "000B": type = 6; break;
                    case "101F": case "101E": type = 11; break;
                }
            }
            return n;
        }

        /// <summary>Key under which a property that has no field of its own is kept in a Props bag.</summary>
        public static string BagKey(string name) => PropId(name) ?? name;
    }

    public class AddressData : IPropertyHost
    {
        public string Name { get; set; }
        public string Address { get; set; }
        /// <summary>"SMTP" or "EX".</summary>
        public string AddressType { get; set; } = "SMTP";
        /// <summary>The SMTP address of an "EX" entry (an SMTP entry's is its Address).</summary>
        public string SmtpAddress { get; set; }
        [JsonIgnore] public string Smtp => string.Equals(AddressType, "SMTP", StringComparison.OrdinalIgnoreCase) || string.IsNullOrEmpty(SmtpAddress) ? Address : SmtpAddress;
        [JsonIgnore] public string EntryID => Mailbox.CreateOneOffEntryID(Name, AddressType, Address);
        [JsonIgnore] public bool IsExchange => string.Equals(AddressType, "EX", StringComparison.OrdinalIgnoreCase);

        public object GetProperty(string schemaName)
        {
            switch (Dasl.PropId(Dasl.Name(schemaName)))
            {
                case Dasl.PR_SMTP_ADDRESS: return Smtp;
                case "0x3001": return Name;
                case "0x3002": return AddressType;
                case "0x3003": return Address;
                default: return null;
            }
        }

        public void SetProperty(string schemaName, object value)
        {
            string v = value as string;
            switch (Dasl.PropId(Dasl.Name(schemaName)))
            {
                case Dasl.PR_SMTP_ADDRESS: SmtpAddress = v; break;
                case "0x3001": Name = v; break;
                case "0x3002": AddressType = v; break;
                case "0x3003": Address = v; break;
                default: throw MapiError.Make(MapiError.NotFound, "Property not supported on an address entry: " + schemaName);
            }
        }

        /// <summary>"Name &lt;address&gt;", "address" or "Name".</summary>
        public static AddressData Parse(string text)
        {
            text = (text ?? "").Trim();
            var m = Regex.Match(text, @"^(.*?)\s*<([^<>]+)>$");
            if (m.Success)
            {
                string name = m.Groups[1].Value.Trim().Trim('"'), address = m.Groups[2].Value.Trim();
                return new AddressData { Name = name.Length > 0 ? name : address, Address = address };
            }
            return new AddressData { Name = text, Address = text };
        }
    }

    public sealed class RecipientData : AddressData
    {
        /// <summary>olTo = 1, olCC = 2, olBCC = 3 (olRequired = 1, olOptional = 2, olResource = 3 on meetings).</summary>
        public int Type { get; set; } = 1;
    }

    public sealed class AttachmentData
    {
        public string FileName { get; set; }
        public string DisplayName { get; set; }
        public string ContentID { get; set; }
        /// <summary>OlAttachmentType value (olByValue = 1).</summary>
        public int Type { get; set; } = 1;
        /// <summary>The contents (base64 in the JSON file).</summary>
        public byte[] Data { get; set; } = new byte[0];
        [JsonIgnore] public MailItemData Item { get; internal set; }
        [JsonIgnore] public string Name => !string.IsNullOrEmpty(FileName) ? FileName : DisplayName ?? "";

        public void SaveAsFile(string path)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir)) System.IO.Directory.CreateDirectory(dir);
            File.WriteAllBytes(path, Data ?? new byte[0]);
        }
    }

    public sealed class UserPropertyData
    {
        public string Name { get; set; }
        /// <summary>OlUserPropertyType value: olText = 1, olNumber = 3, olDateTime = 5, olYesNo = 6, olInteger = 20...</summary>
        public int Type { get; set; } = 1;
        public object Value { get; set; }

        public static object DefaultValue(int type)
        {
            switch (type)
            {
                case 5: return Mailbox.NoDate;
                case 6: return false;
                case 20: return 0;
                case 3: case 7: case 12: case 14: return 0.0;
                default: return "";
            }
        }

        /// <summary>A value converted to the property's type, as Outlook converts what is assigned to UserProperty.Value.</summary>
        public static object Coerce(int type, object v)
        {
            if (v == null || v is System.Reflection.Missing) return null;
            var inv = CultureInfo.InvariantCulture;
            try
            {
                switch (type)
                {
                    case 5:
                        if (v is DateTime d) return d.Kind == DateTimeKind.Utc ? d.ToLocalTime() : d;
                        return DateTime.Parse(Convert.ToString(v, inv), inv, DateTimeStyles.AssumeLocal | DateTimeStyles.AllowWhiteSpaces);
                    case 6:
                        if (v is string s) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("yes", StringComparison.OrdinalIgnoreCase);
                        return Convert.ToBoolean(v, inv);
                    case 20: return Convert.ToInt32(v, inv);
                    case 3: case 7: case 12: case 14: return Convert.ToDouble(v, inv);
                    default: return v is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss", inv) : Convert.ToString(v, inv);
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                throw MapiError.Make(MapiError.TypeMismatch, "Type mismatch for a user property of type " + type + ": " + v);
            }
        }
    }

    public sealed class RecurrenceData
    {
        /// <summary>olRecursDaily = 0, Weekly = 1, Monthly = 2, MonthNth = 3, Yearly = 5, YearNth = 6.</summary>
        public int RecurrenceType { get; set; } = 1;
        public int Interval { get; set; } = 1;
        public int DayOfWeekMask { get; set; }
        public int DayOfMonth { get; set; }
        public int MonthOfYear { get; set; }
        public int Instance { get; set; }
        public int Occurrences { get; set; }
        /// <summary>rdoRecurrenceEndKind value: rekEndByDate = 0x2021, rekEndAfterOccurrences = 0x2022, rekNoEndDate = 0x2023.</summary>
        public int PatternEndKind { get; set; } = 0x2023;
        public DateTime PatternStartDate { get; set; }
        public DateTime PatternEndDate { get; set; } = Mailbox.NoDate;
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }

    public sealed class MailFolder : IPropertyHost
    {
        public string Name { get; set; }
        public string EntryID { get; set; }
        /// <summary>The OlDefaultFolders value when this is a default folder, else 0.</summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)] public int DefaultFolder { get; set; }
        public string ContainerClass { get; set; }
        /// <summary>Other MAPI properties set on the folder, by "0xIIII" property id (e.g. 0x10F4 PR_ATTR_HIDDEN).</summary>
        public Dictionary<string, object> Props { get; set; } = new Dictionary<string, object>();
        public List<MailFolder> Folders { get; set; } = new List<MailFolder>();
        public List<MailItemData> Items { get; set; } = new List<MailItemData>();
        /// <summary>Folder-associated (hidden) items, such as StorageItems.</summary>
        public List<MailItemData> HiddenItems { get; set; } = new List<MailItemData>();
        public bool ShouldSerializeHiddenItems() => HiddenItems != null && HiddenItems.Count > 0;
        public bool ShouldSerializeProps() => Props != null && Props.Count > 0;
        public bool ShouldSerializeFolders() => Folders != null && Folders.Count > 0;
        public bool ShouldSerializeItems() => Items != null && Items.Count > 0;

        [JsonIgnore] public MailFolder Parent { get; internal set; }
        [JsonIgnore] public Mailbox Mailbox { get; internal set; }
        [JsonIgnore] public object Sync => Mailbox?.Sync ?? this;

        [JsonIgnore]
        public string FolderPath => Parent != null ? Parent.FolderPath + "\\" + Name
            : this == Mailbox?.PublicFolders ? "\\\\" + Name : "\\\\" + (Mailbox?.OwnerAddress ?? Name);

        [JsonIgnore] public bool Hidden => Props.TryGetValue(Dasl.PR_ATTR_HIDDEN, out var h) && h is bool b && b;

        /// <summary>The message class Items.Add() gives when none is named.</summary>
        [JsonIgnore]
        public string DefaultMessageClass
        {
            get
            {
                switch (ContainerClass)
                {
                    case "IPF.Appointment": return "IPM.Appointment";
                    case "IPF.Contact": return "IPM.Contact";
                    case "IPF.Task": return "IPM.Task";
                    case "IPF.StickyNote": return "IPM.StickyNote";
                    case "IPF.Journal": return "IPM.Activity";
                    default: return "IPM.Note";
                }
            }
        }

        public List<MailFolder> SubFolders() { lock (Sync) return Folders.ToList(); }

        public MailFolder FindFolder(string name)
        {
            lock (Sync) return Folders.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A new sub-folder (of this folder's kind unless a container class is given).</summary>
        public MailFolder AddFolder(string name, string containerClass = null)
        {
            if (string.IsNullOrEmpty(name)) throw MapiError.Make(MapiError.InvalidParameter, "A folder needs a name.");
            MailFolder f;
            lock (Sync)
            {
                if (FindFolder(name) != null) throw MapiError.Make(MapiError.Collision, "A folder named \"" + name + "\" already exists in " + FolderPath + ".");
                f = new MailFolder { Name = name, ContainerClass = containerClass ?? ContainerClass, Parent = this };
                Folders.Add(f);
                Mailbox?.Index(f);
            }
            Mailbox?.Changed();
            return f;
        }

        /// <summary>Removes the folder, its sub-folders and their items.</summary>
        public void Delete()
        {
            if (Parent == null || DefaultFolder != 0) throw MapiError.Make(MapiError.InvalidParameter, "A root or default folder cannot be deleted.");
            lock (Sync) { Parent.Folders.Remove(this); Mailbox?.Unindex(this); }
            Mailbox?.Changed();
        }

        /// <summary>A new item for this folder; it shows in the folder once saved (as in MAPI).</summary>
        public MailItemData CreateItem(string messageClass = null, bool hidden = false)
        {
            var i = new MailItemData { MessageClass = string.IsNullOrEmpty(messageClass) ? DefaultMessageClass : messageClass, EntryID = Mailbox.NewEntryId(), Hidden = hidden };
            i.InternetMessageId = "<" + Guid.NewGuid().ToString("N").ToUpperInvariant() + "@" + HostOf(Mailbox?.OwnerAddress) + ">";
            i.CreationTime = DateTime.Now;
            if (i.IsAppointment) { var s = DateTime.Today.AddHours(DateTime.Now.Hour + 1); i.Start = s; i.End = s.AddMinutes(30); }
            i.Attach(this, false);
            return i;
        }

        static string HostOf(string address) { int at = address?.IndexOf('@') ?? -1; return at >= 0 ? address.Substring(at + 1) : "stand-in.local"; }

        /// <summary>The items (the visible ones, or the hidden folder-associated ones), a snapshot.</summary>
        public List<MailItemData> GetItems(bool hidden = false) { lock (Sync) return (hidden ? HiddenItems : Items).ToList(); }
        [JsonIgnore] public int ItemCount { get { lock (Sync) return Items.Count; } }
        public MailItemData ItemAt(int index1)
        {
            lock (Sync)
                return index1 >= 1 && index1 <= Items.Count ? Items[index1 - 1]
                    : throw MapiError.Make(MapiError.InvalidParameter, "Array index out of bounds: " + index1 + " (Count " + Items.Count + ").");
        }
        internal List<MailItemData> ListFor(MailItemData i) => i.Hidden ? HiddenItems : Items;

        public object GetProperty(string schemaName)
        {
            string n = Dasl.Name(schemaName);
            switch (Dasl.PropId(n))
            {
                case "0x3001": return Name;
                case "0x3613": return ContainerClass;
                case "0x3602": return GetItems().Count;
                case "0x360A": return SubFolders().Count > 0;
            }
            lock (Sync) return Props.TryGetValue(Dasl.BagKey(n), out var v) ? v : null;
        }

        public void SetProperty(string schemaName, object value)
        {
            string n = Dasl.Name(schemaName);
            switch (Dasl.PropId(n))
            {
                case "0x3001": Name = Convert.ToString(value); return;
                case "0x3613": ContainerClass = Convert.ToString(value); return;
            }
            lock (Sync) { if (value == null) Props.Remove(Dasl.BagKey(n)); else Props[Dasl.BagKey(n)] = value; }
        }

        /// <summary>Writes the folder's changed properties (Redemption's RDOFolder.Save).</summary>
        public void Save() => Mailbox?.Changed();
    }

    public sealed class MailItemData : IPropertyHost
    {
        public string EntryID { get; set; }
        public string MessageClass { get; set; } = "IPM.Note";
        /// <summary>A folder-associated (hidden) item, such as a StorageItem (kept in the folder's HiddenItems).</summary>
        [JsonIgnore] public bool Hidden { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string HTMLBody { get; set; }
        /// <summary>olFormatPlain = 1, olFormatHTML = 2, olFormatRichText = 3.</summary>
        public int BodyFormat { get; set; } = 1;
        public string Categories { get; set; }
        /// <summary>olNormal = 0 ... olPrivate = 2.</summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)] public int Sensitivity { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SenderEmailType { get; set; }
        /// <summary>The SMTP address of an "EX" sender (an SMTP sender's is SenderEmailAddress).</summary>
        public string SenderSmtpAddress { get; set; }
        public string ReceivedByName { get; set; }
        public string ReceivedByEntryID { get; set; }
        public DateTime? ReceivedTime { get; set; }
        public DateTime? SentOn { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)] public bool Sent { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)] public bool UnRead { get; set; }
        public string InternetMessageId { get; set; }
        public DateTime? CreationTime { get; set; }
        public DateTime? LastModificationTime { get; set; }
        // appointment fields
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)] public bool AllDayEvent { get; set; }
        public string Location { get; set; }
        /// <summary>olFree = 0, olTentative = 1, olBusy = 2, olOutOfOffice = 3.</summary>
        public int BusyStatus { get; set; } = 2;
        /// <summary>olNonMeeting = 0, olMeeting = 1, olMeetingReceived = 3, olMeetingCanceled = 5.</summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)] public int MeetingStatus { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)] public bool ReminderSet { get; set; }
        public int ReminderMinutesBeforeStart { get; set; } = 15;
        public RecurrenceData Recurrence { get; set; }

        public List<RecipientData> Recipients { get; set; } = new List<RecipientData>();
        public List<AttachmentData> Attachments { get; set; } = new List<AttachmentData>();
        public List<UserPropertyData> UserProperties { get; set; } = new List<UserPropertyData>();
        /// <summary>Other MAPI properties set on the item, by "0xIIII" property id or full DASL name.</summary>
        public Dictionary<string, object> Props { get; set; } = new Dictionary<string, object>();
        public bool ShouldSerializeRecipients() => Recipients != null && Recipients.Count > 0;
        public bool ShouldSerializeAttachments() => Attachments != null && Attachments.Count > 0;
        public bool ShouldSerializeUserProperties() => UserProperties != null && UserProperties.Count > 0;
        public bool ShouldSerializeProps() => Props != null && Props.Count > 0;
        public bool ShouldSerializeBusyStatus() => IsAppointment;
        public bool ShouldSerializeReminderMinutesBeforeStart() => IsAppointment;

        /// <summary>The folder the item is in (or, before its first save, will be saved in).</summary>
        [JsonIgnore] public MailFolder Folder { get; private set; }
        /// <summary>True once saved into its folder.</summary>
        [JsonIgnore] public bool Stored { get; private set; }
        /// <summary>True once removed for good (Delete): the message can no longer be read.</summary>
        [JsonIgnore] public bool Deleted { get; private set; }
        [JsonIgnore] public Mailbox Mailbox => Folder?.Mailbox;
        [JsonIgnore] public object Sync => Folder?.Sync ?? this;
        [JsonIgnore] public bool IsAppointment => (MessageClass ?? "").StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase);

        internal void Attach(MailFolder f, bool stored)
        {
            Folder = f; Stored = stored;
            if (string.IsNullOrEmpty(EntryID)) EntryID = Mailbox.NewEntryId();
            Recipients = Recipients ?? new List<RecipientData>();
            Attachments = Attachments ?? new List<AttachmentData>();
            UserProperties = UserProperties ?? new List<UserPropertyData>();
            Props = Props ?? new Dictionary<string, object>();
            foreach (var a in Attachments) a.Item = this;
            foreach (var p in UserProperties) p.Value = UserPropertyData.Coerce(p.Type, p.Value);
        }

        // ---- storage ----
        /// <summary>Saves the item into its folder; sets LastModificationTime.</summary>
        public void Save()
        {
            lock (Sync)
            {
                LastModificationTime = new DateTime(DateTime.Now.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond, DateTimeKind.Local);   // to the second, as Outlook gives it
                if (CreationTime == null) CreationTime = LastModificationTime;
                if (!Stored && Folder != null) { Folder.ListFor(this).Add(this); Stored = true; Mailbox?.Index(this); }
            }
            Mailbox?.Changed();
        }

        /// <summary>Moves (and so saves) the item into another folder.</summary>
        public void MoveTo(MailFolder folder)
        {
            if (folder == null) throw MapiError.Make(MapiError.InvalidParameter, "No destination folder.");
            lock (Sync)
            {
                // The same object and EntryID carry over to the new folder. Outlook's Move returns
                // the moved item as a separate object, and the move can give it a new EntryID.
                if (Stored) { Folder.ListFor(this).Remove(this); Mailbox?.Unindex(this); }
                Stored = false; Folder = folder;
            }
            Save();
        }

        /// <summary>Removes the item for good (Redemption's Delete).</summary>
        public void Delete()
        {
            bool was;
            lock (Sync)
            {
                was = Stored;
                if (Stored) { Folder.ListFor(this).Remove(this); Mailbox?.Unindex(this); }
                Stored = false; Deleted = was;
            }
            if (was) Mailbox?.Changed();
        }

        /// <summary>Outlook's Delete: moves the item to Deleted Items, or removes it when it is there already.</summary>
        public void MoveToDeletedItems()
        {
            var deleted = Mailbox?.DeletedItems;
            if (deleted == null || Folder == deleted) Delete(); else MoveTo(deleted);
        }

        /// <summary>Sends the item: a message goes to Sent Items; an appointment stays in its folder as a meeting
        /// and its meeting request is filed in Sent Items.</summary>
        public void Send()
        {
            var mb = Mailbox ?? throw MapiError.Make(MapiError.InvalidParameter, "The item is not in a mailbox.");
            if (Recipients.Count == 0) throw MapiError.Make(MapiError.InvalidParameter, "There must be at least one recipient.");
            DateTime now = DateTime.Now;
            if (IsAppointment)
            {
                if (MeetingStatus == 0) MeetingStatus = 1;
                Save();
                var req = mb.SentItems.CreateItem("IPM.Schedule.Meeting.Request");
                lock (Sync)
                {
                    req.Subject = Subject; req.Body = Body; req.HTMLBody = HTMLBody; req.BodyFormat = BodyFormat; req.Location = Location;
                    req.Start = Start; req.End = End; req.AllDayEvent = AllDayEvent; req.Categories = Categories;
                    req.Recipients.AddRange(Recipients.Select(r => new RecipientData { Name = r.Name, Address = r.Address, AddressType = r.AddressType, SmtpAddress = r.SmtpAddress, Type = r.Type }));
                }
                req.SetSentBy(mb, now);
                req.Save();
                return;
            }
            // A message goes straight to Sent Items and nothing is delivered. Outlook's Send hands
            // the message to the Outbox for transport, and the item object can no longer be used
            // afterwards. Here the object stays valid and keeps its EntryID.
            SetSentBy(mb, now);
            MoveTo(mb.SentItems);
        }

        void SetSentBy(Mailbox mb, DateTime now)
        {
            if (string.IsNullOrEmpty(SenderEmailAddress)) { SenderEmailAddress = mb.OwnerAddress; SenderName = mb.OwnerName; SenderEmailType = "SMTP"; }
            Sent = true; UnRead = false;
            if (SentOn == null) SentOn = now;
            if (ReceivedTime == null) ReceivedTime = SentOn;
        }

        // ---- bodies ----
        public string GetBody() => Body ?? (HTMLBody != null ? HtmlToText(HTMLBody) : "");
        public string GetHtmlBody() => HTMLBody ?? "<html><body>" + System.Net.WebUtility.HtmlEncode(Body ?? "").Replace("\n", "<br>\n") + "</body></html>";
        public void SetHtmlBody(string html) { HTMLBody = html; BodyFormat = 2; Body = null; }
        public void SetBody(string text) { Body = text; if (BodyFormat == 2) HTMLBody = null; }

        static string HtmlToText(string html)
        {
            string t = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            t = Regex.Replace(t, @"<br\s*/?>|</p>|</div>", "\n", RegexOptions.IgnoreCase);
            return System.Net.WebUtility.HtmlDecode(Regex.Replace(t, "<[^>]+>", "")).Trim();
        }

        // ---- sender ----
        public AddressData GetSender() => string.IsNullOrEmpty(SenderEmailAddress) ? null
            : new AddressData { Name = SenderName, Address = SenderEmailAddress, AddressType = SenderEmailType ?? "SMTP", SmtpAddress = SenderSmtpAddress };

        public void SetSender(AddressData a)
        {
            SenderName = a?.Name; SenderEmailAddress = a?.Address; SenderEmailType = a == null ? null : a.AddressType ?? "SMTP";
            SenderSmtpAddress = a?.IsExchange == true ? a.SmtpAddress : null;
        }

        // ---- user properties ----
        public UserPropertyData FindUserProperty(string name)
        {
            lock (Sync) return UserProperties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Adds a user property (with its type's empty value), or returns the one of that name.</summary>
        public UserPropertyData AddUserProperty(string name, int type)
        {
            if (string.IsNullOrEmpty(name)) throw MapiError.Make(MapiError.InvalidParameter, "A user property needs a name.");
            lock (Sync)
            {
                var p = FindUserProperty(name);
                if (p == null) UserProperties.Add(p = new UserPropertyData { Name = name, Type = type, Value = UserPropertyData.DefaultValue(type) });
                return p;
            }
        }

        public bool RemoveUserProperty(string name)
        {
            lock (Sync) return UserProperties.RemoveAll(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) > 0;
        }

        public List<UserPropertyData> GetUserProperties() { lock (Sync) return UserProperties.ToList(); }

        /// <summary>Sets a user property (creating it with the given type, or one guessed from the value); null removes it.</summary>
        public void SetUserProperty(string name, object value, int type = 0)
        {
            lock (Sync)
            {
                if (value == null) { RemoveUserProperty(name); return; }
                var p = FindUserProperty(name);
                if (p == null)
                    p = AddUserProperty(name, type != 0 ? type : value is DateTime ? 5 : value is bool ? 6 : value is int ? 20 : value is double ? 3 : 1);
                p.Value = UserPropertyData.Coerce(p.Type, value);
            }
        }

        public object GetUserProperty(string name) => FindUserProperty(name)?.Value;

        // ---- recipients ----
        public RecipientData AddRecipient(string nameOrAddress)
        {
            var a = AddressData.Parse(nameOrAddress);
            var r = new RecipientData { Name = a.Name, Address = a.Address, Type = 1 };
            lock (Sync) Recipients.Add(r);
            return r;
        }

        public List<RecipientData> GetRecipients() { lock (Sync) return Recipients.ToList(); }

        // ---- attachments ----
        /// <summary>Adds an attachment from a file path (read now) or from bytes.</summary>
        public AttachmentData AddAttachment(object source, int type = 1, string displayName = null, int position = -1)
        {
            var a = new AttachmentData { Type = type, Item = this, DisplayName = displayName };
            switch (source)
            {
                case string path:
                    a.Data = File.ReadAllBytes(path);
                    a.FileName = Path.GetFileName(path);
                    if (a.DisplayName == null) a.DisplayName = a.FileName;
                    break;
                case byte[] bytes: a.Data = (byte[])bytes.Clone(); a.FileName = displayName; break;
                // Outlook's Attachments.Add also takes an Outlook item as the source. Here any
                // source other than a path or a byte array throws.
                default: throw MapiError.Make(MapiError.InvalidParameter, "An attachment source must be a file path or a byte array.");
            }
            lock (Sync)
            {
                // Position here is a 1-based place in the attachment list. In Outlook's
                // Attachments.Add it is the character position in a Rich Text body.
                if (position >= 1 && position <= Attachments.Count) Attachments.Insert(position - 1, a); else Attachments.Add(a);
            }
            return a;
        }

        public List<AttachmentData> GetAttachments() { lock (Sync) return Attachments.ToList(); }
        public void RemoveAttachment(AttachmentData a) { lock (Sync) Attachments.Remove(a); }

        // ---- recurrence ----
        public RecurrenceData GetRecurrence()
        {
            lock (Sync)
            {
                if (Recurrence == null)
                {
                    DateTime s = Start ?? DateTime.Now, e = End ?? s.AddMinutes(30);
                    Recurrence = new RecurrenceData { DayOfWeekMask = 1 << (int)s.DayOfWeek, DayOfMonth = s.Day, MonthOfYear = s.Month, PatternStartDate = s.Date, StartTime = s, EndTime = e };
                }
                return Recurrence;
            }
        }

        public void ClearRecurrence() { lock (Sync) Recurrence = null; }

        // ---- properties by DASL name ----
        public object GetProperty(string schemaName)
        {
            string n = Dasl.Name(schemaName);
            string user = Dasl.UserPropertyName(n, out _);
            if (user != null) return GetUserProperty(user);
            switch (Dasl.PropId(n))
            {
                case "0x0037": return Subject;
                case "0x1000": return GetBody();
                case "0x1013": return GetHtmlBody();
                case "0x001A": return MessageClass;
                case Dasl.PR_INTERNET_MESSAGE_ID: return InternetMessageId;
                case "0x0C1A": return SenderName;
                case "0x0C1F": return SenderEmailAddress;
                case "0x0C1E": return SenderEmailType;
                case "0x5D01": return GetSender()?.Smtp;
                case "0x0040": return ReceivedByName;
                case "0x0E06": return ReceivedTime;
                case "0x0039": return SentOn;
                case "0x3007": return CreationTime;
                case "0x3008": return LastModificationTime;
                case "0x0036": return Sensitivity;
                // Only the read and unsent bits, taken from UnRead and Sent, are ever set. A MAPI
                // store sets further message flags, such as the one for an item with attachments,
                // which stays clear here even when Attachments is not empty.
                case "0x0E07": return (UnRead ? 0 : 1) | (Sent ? 0 : 8);
            }
            // A property that is neither a known field nor in the bag gives null here. Outlook's
            // PropertyAccessor.GetProperty raises an error for a property it cannot find.
            lock (Sync) return Props.TryGetValue(Dasl.BagKey(n), out var v) ? v : null;
        }

        public void SetProperty(string schemaName, object value)
        {
            string n = Dasl.Name(schemaName);
            string user = Dasl.UserPropertyName(n, out int type);
            if (user != null) { SetUserProperty(user, value, type); return; }
            string s = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            switch (Dasl.PropId(n))
            {
                case "0x0037": Subject = s; return;
                case "0x1000": SetBody(s); return;
                case "0x1013": SetHtmlBody(s); return;
                case "0x001A": MessageClass = s; return;
                case Dasl.PR_INTERNET_MESSAGE_ID: InternetMessageId = s; return;
                case "0x0C1A": SenderName = s; return;
                case "0x0C1F": SenderEmailAddress = s; return;
                case "0x0C1E": SenderEmailType = s; return;
                case "0x0040": ReceivedByName = s; return;
                case "0x0E06": ReceivedTime = value as DateTime?; return;
                case "0x0039": SentOn = value as DateTime?; return;
                case "0x0036": Sensitivity = Convert.ToInt32(value ?? 0); return;
            }
            lock (Sync) { if (value == null) Props.Remove(Dasl.BagKey(n)); else Props[Dasl.BagKey(n)] = value; }
        }

        /// <summary>A field by the name a Jet filter uses ([Subject], LastModificationTime...); else a user property of that name.</summary>
        public object GetField(string name)
        {
            // Body, HTMLBody and EntryID can be matched here, while Outlook's Items.Restrict
            // refuses these properties in a filter.
            switch (name.ToLowerInvariant())
            {
                case "subject": return Subject;
                case "body": return GetBody();
                case "htmlbody": return GetHtmlBody();
                case "messageclass": return MessageClass;
                case "categories": return Categories;
                case "entryid": return EntryID;
                case "sendername": return SenderName;
                case "senderemailaddress": return SenderEmailAddress;
                case "senderemailtype": return SenderEmailType;
                case "receivedbyname": return ReceivedByName;
                case "receivedtime": return ReceivedTime;
                case "senton": return SentOn;
                case "sent": return Sent;
                case "unread": return UnRead;
                case "sensitivity": return Sensitivity;
                case "creationtime": return CreationTime;
                case "lastmodificationtime": return LastModificationTime;
                case "start": return Start;
                case "end": return End;
                case "location": return Location;
                case "alldayevent": return AllDayEvent;
                case "busystatus": return BusyStatus;
                case "meetingstatus": return MeetingStatus;
                case "isrecurring": return Recurrence != null;
                case "reminderset": return ReminderSet;
                // An unknown name gives null, so a condition on it is false (or true for IS NULL)
                // and raises no error. Outlook's Restrict and Find raise an error when a filter
                // names a user-defined field that the folder does not define.
                default: return GetUserProperty(name);
            }
        }
    }
}
