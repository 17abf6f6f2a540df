// Stand-in for Microsoft's Outlook object model: the classes behind the Outlook interfaces, each a thin view
// of the shared Mailbox model, written for running the Rentarel ZALDAZO add-in here; not the real library.
// Every class derives from StandInObject (a ComObject) and registers a creation callback in its own static
// constructor, so Marshal.ReleaseComObject accepts its objects as it accepts Outlook's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;

namespace OutlookStandIn
{
    /// <summary>The creation callback every stand-in class registers. Note: call members of the stand-in classes
    /// through their interfaces or as x.Member, never as x?.Member on a class-typed x: Mono (seen on aarch64)
    /// miscompiles that non-virtual call on COM-derived objects (wrong value or a crash).</summary>
    public static class Com
    {
        public static IntPtr Create(IntPtr aggregator) => Marshal.GetIUnknownForObject(new object());

        /// <summary>An optional COM argument: null or Missing gives the default.</summary>
        public static bool Given(object o) => o != null && !(o is System.Reflection.Missing);
        public static int Int(object o, int dflt) => Given(o) ? Convert.ToInt32(o) : dflt;
        public static string Str(object o) => Given(o) ? Convert.ToString(o) : null;

        public static T At<T>(IList<T> list, object index)
        {
            int i = Convert.ToInt32(index);
            if (i < 1 || i > list.Count) throw MapiError.Make(MapiError.InvalidParameter, "Array index out of bounds: " + i + " (Count " + list.Count + ").");
            return list[i - 1];
        }
    }

    /// <summary>What NameSpace.MAPIOBJECT returns: the session's handle on the mailbox (RDOSession.MAPIOBJECT takes it).</summary>
    public sealed class MapiSession : StandInObject, IMailboxHolder
    {
        static MapiSession() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly Func<Mailbox> source;
        public MapiSession(Func<Mailbox> source) { this.source = source; }
        public MapiSession(Mailbox mailbox) : this(() => mailbox) { }
        public Mailbox Mailbox => source();
    }

    /// <summary>Wraps model objects in Outlook objects.</summary>
    public static class Ol
    {
        public static object Item(MailItemData d) =>
            d == null ? null : d.Hidden ? new OlStorageItem(d) : d.IsAppointment ? (object)new OlAppointmentItem(d) : new OlMailItem(d);
        public static OlFolder Folder(MailFolder f) => f == null ? null : new OlFolder(f);
        public static MailItemData DataOf(object item) => item is OlItemBase o ? o.Data : item as MailItemData;
        public static MailFolder FolderOf(object folder) => folder is OlFolder f ? f.Data : folder as MailFolder
            ?? throw MapiError.Make(MapiError.InvalidParameter, "Not a folder of the stand-in: " + folder);

        public static string ItemClass(object type, MailFolder folder)
        {
            if (!Com.Given(type)) return folder.DefaultMessageClass;
            if (type is string s) return s;
            switch ((OlItemType)Convert.ToInt32(type))
            {
                case OlItemType.olAppointmentItem: return "IPM.Appointment";
                case OlItemType.olContactItem: return "IPM.Contact";
                case OlItemType.olTaskItem: return "IPM.Task";
                case OlItemType.olJournalItem: return "IPM.Activity";
                case OlItemType.olNoteItem: return "IPM.StickyNote";
                case OlItemType.olPostItem: return "IPM.Post";
                case OlItemType.olDistributionListItem: return "IPM.DistList";
                default: return "IPM.Note";
            }
        }
    }

    public sealed class OlNameSpace : StandInObject, NameSpace, IMailboxHolder
    {
        static OlNameSpace() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly ApplicationClass app;
        public OlNameSpace(ApplicationClass app) { this.app = app; }
        public Mailbox Mailbox => app.Mailbox;
        public Categories Categories => new OlCategories(Mailbox);
        public Folders Folders => new OlFolders(null, Mailbox);
        public OlExchangeConnectionMode ExchangeConnectionMode => (OlExchangeConnectionMode)Mailbox.ExchangeConnectionMode;
        /// <summary>
        /// CurrentProfileName is the fixed "Outlook" in this stub, whatever profile is in use.
        /// Outlook gives the name of the profile actually loaded.
        /// </summary>
        public string CurrentProfileName => "Outlook";
        /// <summary>
        /// MAPIOBJECT here is the managed MapiSession object. Outlook gives the IUnknown of the
        /// session's MAPI session.
        /// </summary>
        public object MAPIOBJECT => app.MapiObject;
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => Ol.Folder(Mailbox.GetDefaultFolder((int)FolderType));
        /// <summary>
        /// GetFolderFromID ignores EntryIDStore in this stub and searches only the current mailbox.
        /// Outlook uses the given store ID to open the folder in that store.
        /// </summary>
        public MAPIFolder GetFolderFromID(string EntryIDFolder, object EntryIDStore = null) =>
            Ol.Folder(Mailbox.FindFolder(EntryIDFolder) ?? throw MapiError.Make(MapiError.NotFound, "No folder with EntryID " + EntryIDFolder));
        /// <summary>
        /// GetItemFromID ignores EntryIDStore in this stub and searches only the current mailbox.
        /// Outlook uses the given store ID to open the item from that store.
        /// </summary>
        public dynamic GetItemFromID(string EntryIDItem, object EntryIDStore = null) =>
            Ol.Item(Mailbox.FindItem(EntryIDItem) ?? throw MapiError.Make(MapiError.NotFound, "No item with EntryID " + EntryIDItem));
    }

    public sealed class OlFolder : StandInObject, Folder
    {
        static OlFolder() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        public MailFolder Data { get; }
        public OlFolder(MailFolder f) { Data = f; }
        public string Name { get => Data.Name; set { Data.Name = value; Data.Save(); } }
        public string EntryID => Data.EntryID;
        public string StoreID => Data.Mailbox.StoreID;
        public string FolderPath => Data.FolderPath;
        public Folders Folders => new OlFolders(Data, Data.Mailbox);
        public Items Items => new OlItems(Data, null);
        public void Delete() => Data.Delete();

        public StorageItem GetStorage(string StorageIdentifier, OlStorageIdentifierType StorageIdentifierType)
        {
            lock (Data.Sync)
            {
                var hidden = Data.GetItems(true);
                MailItemData found;
                switch (StorageIdentifierType)
                {
                    case OlStorageIdentifierType.olIdentifyByEntryID:
                        found = hidden.FirstOrDefault(i => i.EntryID == StorageIdentifier)
                            ?? throw MapiError.Make(MapiError.NotFound, "No storage item with EntryID " + StorageIdentifier);
                        break;
                    case OlStorageIdentifierType.olIdentifyByMessageClass:
                        found = hidden.FirstOrDefault(i => string.Equals(i.MessageClass, StorageIdentifier, StringComparison.OrdinalIgnoreCase))
                            ?? Data.CreateItem(StorageIdentifier, true);
                        break;
                    default:
                        found = hidden.FirstOrDefault(i => string.Equals(i.Subject, StorageIdentifier, StringComparison.OrdinalIgnoreCase));
                        if (found == null) { found = Data.CreateItem("IPM.Storage", true); found.Subject = StorageIdentifier; }
                        break;
                }
                return new OlStorageItem(found);
            }
        }
    }

    /// <summary>Sub-folders of a folder, or (folder null) the stores' root folders, as NameSpace.Folders.</summary>
    public sealed class OlFolders : StandInObject, Folders
    {
        static OlFolders() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly MailFolder parent; readonly Mailbox mailbox;
        public OlFolders(MailFolder parent, Mailbox mailbox) { this.parent = parent; this.mailbox = mailbox; }
        List<MailFolder> List() => parent?.SubFolders() ?? new List<MailFolder> { mailbox.Root, mailbox.PublicFolders };
        public int Count => List().Count;
        public MAPIFolder this[object Index] => Index is string name
            ? Ol.Folder(List().FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)))
            : Ol.Folder(Com.At(List(), Index));
        public MAPIFolder Add(string Name, object Type = null)
        {
            if (parent == null) throw MapiError.Make(MapiError.InvalidParameter, "A store cannot be added here.");
            string cls = null;
            if (Com.Given(Type))
                switch ((OlDefaultFolders)Convert.ToInt32(Type))
                {
                    case OlDefaultFolders.olFolderCalendar: cls = "IPF.Appointment"; break;
                    case OlDefaultFolders.olFolderContacts: cls = "IPF.Contact"; break;
                    case OlDefaultFolders.olFolderTasks: cls = "IPF.Task"; break;
                    case OlDefaultFolders.olFolderNotes: cls = "IPF.StickyNote"; break;
                    case OlDefaultFolders.olFolderJournal: cls = "IPF.Journal"; break;
                    default: cls = "IPF.Note"; break;
                }
            return Ol.Folder(parent.AddFolder(Name, cls));
        }
        public IEnumerator GetEnumerator() => List().Select(Ol.Folder).GetEnumerator();
    }

    /// <summary>A folder's items (live), or a snapshot made by Restrict.</summary>
    public sealed class OlItems : StandInObject, Items
    {
        static OlItems() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly MailFolder folder; readonly List<MailItemData> snapshot;
        public OlItems(MailFolder folder, List<MailItemData> snapshot) { this.folder = folder; this.snapshot = snapshot; }
        List<MailItemData> List() => snapshot ?? folder.GetItems();
        public int Count => snapshot?.Count ?? folder.ItemCount;
        public dynamic this[object Index] => Index is string subject
            ? Ol.Item(List().FirstOrDefault(i => string.Equals(i.Subject, subject, StringComparison.OrdinalIgnoreCase)))
            : Ol.Item(snapshot != null ? Com.At(snapshot, Index) : folder.ItemAt(Convert.ToInt32(Index)));
        public dynamic Add(object Type = null) => Ol.Item(folder.CreateItem(Ol.ItemClass(Type, folder)));
        public Items Restrict(string Filter) => new OlItems(folder, ItemFilter.Apply(List(), Filter, true));
        public dynamic Find(string Filter) => Ol.Item(List().FirstOrDefault(ItemFilter.Parse(Filter, true)));
        public IEnumerator GetEnumerator() => List().Select(Ol.Item).GetEnumerator();
    }

    public abstract class OlItemBase : StandInObject, _ItemBase
    {
        static OlItemBase() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        public MailItemData Data { get; }
        protected OlItemBase(MailItemData d) { Data = d; }
        public string EntryID => Data.EntryID;
        public string MessageClass { get => Data.MessageClass; set => Data.MessageClass = value; }
        public string Subject { get => Data.Subject ?? ""; set => Data.Subject = value; }
        public string Body { get => Data.GetBody(); set => Data.SetBody(value); }
        public string Categories { get => Data.Categories ?? ""; set => Data.Categories = value; }
        public DateTime CreationTime => Data.CreationTime ?? Mailbox.NoDate;
        public DateTime LastModificationTime => Data.LastModificationTime ?? Mailbox.NoDate;
        public UserProperties UserProperties => new OlUserProperties(Data);
        public PropertyAccessor PropertyAccessor => new OlPropertyAccessor(Data);
        public Attachments Attachments => new OlAttachments(Data);
        public Recipients Recipients => new OlRecipients(Data);
        public dynamic Parent => Ol.Folder(Data.Folder);
        public void Save() => Data.Save();
        /// <summary>Outlook's Delete: to Deleted Items (removed for good when already there).</summary>
        public void Delete() => Data.MoveToDeletedItems();
        public object Move(MAPIFolder DestFldr) { Data.MoveTo(Ol.FolderOf(DestFldr)); return Ol.Item(Data); }
        public void Send() => Data.Send();
    }

    public sealed class OlMailItem : OlItemBase, MailItem
    {
        static OlMailItem() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        public OlMailItem(MailItemData d) : base(d) { }
        public string HTMLBody { get => Data.GetHtmlBody(); set => Data.SetHtmlBody(value); }
        public OlBodyFormat BodyFormat { get => (OlBodyFormat)Data.BodyFormat; set => Data.BodyFormat = (int)value; }
        public OlSensitivity Sensitivity { get => (OlSensitivity)Data.Sensitivity; set => Data.Sensitivity = (int)value; }
        public bool UnRead { get => Data.UnRead; set => Data.UnRead = value; }
        public bool Sent => Data.Sent;
        public DateTime SentOn => Data.SentOn ?? Mailbox.NoDate;
        public DateTime ReceivedTime => Data.ReceivedTime ?? Mailbox.NoDate;
        public string ReceivedByEntryID => Data.ReceivedByEntryID ?? "";
        public string ReceivedByName => Data.ReceivedByName ?? "";
        public string SenderName => Data.SenderName ?? "";
        public string SenderEmailAddress => Data.SenderEmailAddress ?? "";
        public string SenderEmailType => Data.SenderEmailType ?? "";
        public AddressEntry Sender
        {
            get { var a = Data.GetSender(); return a == null ? null : new OlAddressEntry(a); }
            set => Data.SetSender(value is OlAddressEntry e ? e.Data : value == null ? null
                : new AddressData { Name = value.Name, Address = value.Address, AddressType = value.Type });
        }
        public string To => Names(1);
        public string CC => Names(2);
        string Names(int type) => string.Join("; ", Data.GetRecipients().Where(r => r.Type == type).Select(r => r.Name));
    }

    public sealed class OlAppointmentItem : OlItemBase, AppointmentItem
    {
        static OlAppointmentItem() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        public OlAppointmentItem(MailItemData d) : base(d) { }
        public DateTime Start { get => Data.Start ?? Mailbox.NoDate; set => Data.Start = value; }
        public DateTime End { get => Data.End ?? Mailbox.NoDate; set => Data.End = value; }
        public bool AllDayEvent { get => Data.AllDayEvent; set => Data.AllDayEvent = value; }
        public string Location { get => Data.Location ?? ""; set => Data.Location = value; }
        public bool IsRecurring => Data.Recurrence != null;
        public bool ReminderSet { get => Data.ReminderSet; set => Data.ReminderSet = value; }
        public int ReminderMinutesBeforeStart { get => Data.ReminderMinutesBeforeStart; set => Data.ReminderMinutesBeforeStart = value; }
    }

    public sealed class OlStorageItem : OlItemBase, StorageItem
    {
        static OlStorageItem() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        public OlStorageItem(MailItemData d) : base(d) { }
    }

    public sealed class OlUserProperties : StandInObject, UserProperties
    {
        static OlUserProperties() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly MailItemData item;
        public OlUserProperties(MailItemData item) { this.item = item; }
        UserProperty Wrap(UserPropertyData p) => p == null ? null : new OlUserProperty(item, p);
        public int Count => item.GetUserProperties().Count;
        /// <summary>By 1-based index or by name (null when there is none of that name).</summary>
        public UserProperty this[object Index] => Wrap(Index is string name ? item.FindUserProperty(name) : Com.At(item.GetUserProperties(), Index));
        /// <summary>
        /// AddToFolderFields and DisplayFormat are ignored in this stub, so the folder never gets
        /// the field. Outlook adds the property to the folder's fields when AddToFolderFields is
        /// true, which is its default.
        /// </summary>
        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null) =>
            Wrap(item.AddUserProperty(Name, (int)Type));
        public UserProperty Find(string Name, object Custom = null) => Wrap(item.FindUserProperty(Name));
        public void Remove(int Index) => item.RemoveUserProperty(Com.At(item.GetUserProperties(), Index).Name);
        public IEnumerator GetEnumerator() => item.GetUserProperties().Select(Wrap).GetEnumerator();
    }

    public sealed class OlUserProperty : StandInObject, UserProperty
    {
        static OlUserProperty() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly MailItemData item; readonly UserPropertyData p;
        public OlUserProperty(MailItemData item, UserPropertyData p) { this.item = item; this.p = p; }
        public string Name => p.Name;
        public OlUserPropertyType Type => (OlUserPropertyType)p.Type;
        public dynamic Value { get => p.Value; set { lock (item.Sync) p.Value = UserPropertyData.Coerce(p.Type, value); } }
        public void Delete() => item.RemoveUserProperty(p.Name);
    }

    public sealed class OlPropertyAccessor : StandInObject, PropertyAccessor
    {
        static OlPropertyAccessor() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly IPropertyHost host;
        public OlPropertyAccessor(IPropertyHost host) { this.host = host; }
        public dynamic GetProperty(string SchemaName) =>
            host.GetProperty(SchemaName) ?? throw MapiError.Make(MapiError.NotFound, "The property \"" + SchemaName + "\" is unknown or cannot be found.");
        public void SetProperty(string SchemaName, object Value) => host.SetProperty(SchemaName, Value);
        public void DeleteProperty(string SchemaName) => host.SetProperty(SchemaName, null);
    }

    public sealed class OlRecipients : StandInObject, Recipients
    {
        static OlRecipients() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly MailItemData item;
        public OlRecipients(MailItemData item) { this.item = item; }
        public int Count => item.GetRecipients().Count;
        public Recipient this[object Index] => new OlRecipient(item, Com.At(item.GetRecipients(), Index));
        public Recipient Add(string Name) => new OlRecipient(item, item.AddRecipient(Name));
        public void Remove(int Index) { lock (item.Sync) item.Recipients.Remove(Com.At(item.Recipients, Index)); }
        /// <summary>
        /// ResolveAll returns true in this stub without checking any address. Outlook resolves each
        /// recipient against the address book and returns false when any of them fails.
        /// </summary>
        public bool ResolveAll() => true;
        public IEnumerator GetEnumerator() => item.GetRecipients().Select(r => new OlRecipient(item, r)).GetEnumerator();
    }

    public sealed class OlRecipient : StandInObject, Recipient
    {
        static OlRecipient() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly MailItemData item; readonly RecipientData r;
        public OlRecipient(MailItemData item, RecipientData r) { this.item = item; this.r = r; }
        public string Name => r.Name;
        public string Address => r.Address;
        public int Type { get => r.Type; set => r.Type = value; }
        /// <summary>
        /// Resolved is always true in this stub. In Outlook it stays false until the recipient has
        /// been resolved against the address book.
        /// </summary>
        public bool Resolved => true;
        public AddressEntry AddressEntry => new OlAddressEntry(r);
        public PropertyAccessor PropertyAccessor => new OlPropertyAccessor(r);
        /// <summary>
        /// Resolve does nothing here and returns true. Outlook returns false when the name cannot
        /// be matched in the address book.
        /// </summary>
        public bool Resolve() => true;
        public void Delete() { lock (item.Sync) item.Recipients.Remove(r); }
    }

    public sealed class OlAddressEntry : StandInObject, ExchangeUser
    {
        static OlAddressEntry() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        public AddressData Data { get; }
        public OlAddressEntry(AddressData a) { Data = a; }
        public string Name => Data.Name;
        public string Address => Data.Address;
        public string Type => Data.AddressType;
        public string ID => Data.EntryID;
        public OlAddressEntryUserType AddressEntryUserType =>
            Data.IsExchange ? OlAddressEntryUserType.olExchangeUserAddressEntry : OlAddressEntryUserType.olSmtpAddressEntry;
        public PropertyAccessor PropertyAccessor => new OlPropertyAccessor(Data);
        /// <summary>Null for an Exchange entry whose SMTP address is not known: it is not in the directory (e.g. a deleted mailbox).</summary>
        public ExchangeUser GetExchangeUser() => Data.IsExchange && !string.IsNullOrEmpty(Data.SmtpAddress) ? this : null;
        public string PrimarySmtpAddress => Data.Smtp;
    }

    public sealed class OlAttachments : StandInObject, Attachments
    {
        static OlAttachments() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly MailItemData item;
        public OlAttachments(MailItemData item) { this.item = item; }
        public int Count => item.GetAttachments().Count;
        public Attachment this[object Index] => new OlAttachment(Com.At(item.GetAttachments(), Index));
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null) =>
            new OlAttachment(item.AddAttachment(Source, Com.Int(Type, 1), Com.Str(DisplayName), Com.Int(Position, -1)));
        public void Remove(int Index) => item.RemoveAttachment(Com.At(item.GetAttachments(), Index));
        public IEnumerator GetEnumerator() => item.GetAttachments().Select(a => new OlAttachment(a)).GetEnumerator();
    }

    public sealed class OlAttachment : StandInObject, Attachment
    {
        static OlAttachment() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        public AttachmentData Data { get; }
        public OlAttachment(AttachmentData a) { Data = a; }
        public string FileName => Data.Name;
        public string DisplayName { get => Data.DisplayName ?? Data.Name; set => Data.DisplayName = value; }
        public OlAttachmentType Type => (OlAttachmentType)Data.Type;
        public int Size => Data.Data?.Length ?? 0;
        public int Index => Data.Item.GetAttachments().IndexOf(Data) + 1;
        public dynamic Parent => Ol.Item(Data.Item);
        public void SaveAsFile(string Path) => Data.SaveAsFile(Path);
        public void Delete() => Data.Item.RemoveAttachment(Data);
    }

    public sealed class OlCategories : StandInObject, Categories
    {
        static OlCategories() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly Mailbox mb;
        public OlCategories(Mailbox mb) { this.mb = mb; }
        List<MasterCategory> List() { lock (mb.Sync) return mb.Categories.ToList(); }
        Category Wrap(MasterCategory c) => c == null ? null : new OlCategory(mb, c);
        public int Count => List().Count;
        /// <summary>By name or 1-based index; null when there is none.</summary>
        public Category this[object Index]
        {
            get
            {
                if (Index is string name) return Wrap(mb.FindCategory(name));
                var l = List(); int i = Convert.ToInt32(Index);
                return i >= 1 && i <= l.Count ? Wrap(l[i - 1]) : null;
            }
        }
        public Category Add(string Name, object Color = null, object ShortcutKey = null) =>
            Wrap(mb.AddCategory(Name, Com.Int(Color, 0), Com.Int(ShortcutKey, 0)));
        public void Remove(object Index)
        {
            if (Index is string name) mb.RemoveCategory(name);
            else mb.RemoveCategory(Com.At(List(), Index).Name);
        }
        public IEnumerator GetEnumerator() => List().Select(Wrap).GetEnumerator();
    }

    public sealed class OlCategory : StandInObject, Category
    {
        static OlCategory() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly Mailbox mb; readonly MasterCategory c;
        public OlCategory(Mailbox mb, MasterCategory c) { this.mb = mb; this.c = c; }
        public string Name { get => c.Name; set { c.Name = value; mb.Changed(); } }
        public string CategoryID => c.CategoryID;
        public OlCategoryColor Color { get => (OlCategoryColor)c.Color; set { c.Color = (int)value; mb.Changed(); } }
        public OlCategoryShortcutKey ShortcutKey { get => (OlCategoryShortcutKey)c.ShortcutKey; set { c.ShortcutKey = (int)value; mb.Changed(); } }
        public int CategoryGradientTopColor => c.OleColor(1.15);
        public int CategoryGradientBottomColor => c.OleColor(1.0);
        public int CategoryBorderColor => c.OleColor(0.7);
    }

    /// <summary>The main window. The host sets what is selected: SetSelection, SetAttachmentSelection, SelectedText.</summary>
    public sealed class OlExplorer : StandInObject, Explorer
    {
        static OlExplorer() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly ApplicationClass app;
        readonly Dictionary<OlPane, bool> panes = new Dictionary<OlPane, bool>
            { { OlPane.olPreview, true }, { OlPane.olNavigationPane, true }, { OlPane.olToDoBar, false }, { OlPane.olFolderList, false }, { OlPane.olOutlookBar, false } };
        OlSelection selection = new OlSelection(new List<object>());
        OlAttachmentSelection attachmentSelection = new OlAttachmentSelection(new List<Attachment>());
        MAPIFolder current;
        public OlExplorer(ApplicationClass app) { this.app = app; }

        public Selection Selection => selection;
        public AttachmentSelection AttachmentSelection => attachmentSelection;
        public MAPIFolder CurrentFolder { get => current ?? Ol.Folder(app.Mailbox.Inbox); set => current = value; }
        /// <summary>The text selected in the reading pane (Redemption's SafeExplorer.ReadingPane.SelText).</summary>
        public string SelectedText { get; set; } = "";
        public bool IsPaneVisible(OlPane Pane) { lock (panes) return panes.TryGetValue(Pane, out var v) && v; }
        public void ShowPane(OlPane Pane, bool Visible) { lock (panes) panes[Pane] = Visible; }
        public void Activate() => app.ActivateExplorer();

        /// <summary>Selects items: Outlook items, model items or EntryIDs.</summary>
        public Selection SetSelection(params object[] items)
        {
            selection = new OlSelection(items.Select(o => o is string id ? Ol.Item(app.Mailbox.FindItem(id)) : o is MailItemData d ? Ol.Item(d) : o)
                .Where(o => o != null).ToList());
            return selection;
        }

        /// <summary>Selects attachments (Outlook attachments or model attachments).</summary>
        public AttachmentSelection SetAttachmentSelection(params object[] attachments)
        {
            attachmentSelection = OlAttachmentSelection.Of(attachments);
            return attachmentSelection;
        }
    }

    /// <summary>An open item window; the host opens it with ApplicationClass.OpenInspector.</summary>
    public sealed class OlInspector : StandInObject, Inspector
    {
        static OlInspector() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly ApplicationClass app;
        readonly object item;
        OlAttachmentSelection attachmentSelection = new OlAttachmentSelection(new List<Attachment>());
        public OlInspector(ApplicationClass app, object item) { this.app = app; this.item = item is MailItemData d ? Ol.Item(d) : item; }
        public dynamic CurrentItem => item;
        public AttachmentSelection AttachmentSelection => attachmentSelection;
        public AttachmentSelection SetAttachmentSelection(params object[] attachments) => attachmentSelection = OlAttachmentSelection.Of(attachments);
        public void Activate() => app.ActivateInspector(this);
        public void Close(OlInspectorClose SaveMode)
        {
            if (SaveMode == OlInspectorClose.olSave) Ol.DataOf(item)?.Save();
            app.CloseInspector(this);
        }
    }

    public sealed class OlSelection : StandInObject, Selection
    {
        static OlSelection() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly List<object> items;
        public OlSelection(List<object> items) { this.items = items; }
        public int Count => items.Count;
        public dynamic this[object Index] => Com.At(items, Index);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public sealed class OlAttachmentSelection : StandInObject, AttachmentSelection
    {
        static OlAttachmentSelection() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly List<Attachment> items;
        public OlAttachmentSelection(List<Attachment> items) { this.items = items; }
        public static OlAttachmentSelection Of(object[] attachments) =>
            new OlAttachmentSelection(attachments.Select(a => a is AttachmentData d ? new OlAttachment(d) : (Attachment)a).ToList());
        public int Count => items.Count;
        public Attachment this[object Index] => Com.At(items, Index);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}

namespace Microsoft.Office.Interop.Outlook
{
    using OutlookStandIn;

    /// <summary>The Outlook application the host creates (stand-in; the real one is created by Outlook):
    /// new ApplicationClass(folder) keeps its mailbox in folder/mailbox.json.</summary>
    public class ApplicationClass : StandInObject, Application, IMailboxHolder
    {
        static ApplicationClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        Mailbox mailbox;
        OlInspector inspector;
        readonly MapiSession mapi;

        /// <summary>An application on the mailbox kept in folderPath/mailbox.json (created empty when the file is absent).</summary>
        public ApplicationClass(string folderPath) : this(Mailbox.Open(folderPath)) { }
        /// <summary>An application on a mailbox in memory, or on a given mailbox.</summary>
        public ApplicationClass(Mailbox mailbox = null)
        {
            this.mailbox = mailbox ?? Mailbox.Create();
            MainExplorer = new OlExplorer(this);
            mapi = new MapiSession(() => this.mailbox);
        }

        /// <summary>The mailbox shown; assigning another switches every session (Outlook and RDO) to it.</summary>
        public Mailbox Mailbox { get => mailbox; set => mailbox = value ?? throw new ArgumentNullException(nameof(value)); }
        /// <summary>Switches to the mailbox kept in another folder.</summary>
        public Mailbox SwitchMailbox(string folderPath) => Mailbox = Mailbox.Open(folderPath);
        /// <summary>The main window (the host sets its selection).</summary>
        public OlExplorer MainExplorer { get; }
        /// <summary>What NameSpace.MAPIOBJECT returns.</summary>
        public object MapiObject => mapi;

        public NameSpace Session => new OlNameSpace(this);
        public NameSpace GetNamespace(string Type) =>
            string.Equals(Type, "MAPI", StringComparison.OrdinalIgnoreCase) ? Session : throw MapiError.Make(MapiError.InvalidParameter, "Only the MAPI namespace exists.");
        public Explorer ActiveExplorer() => MainExplorer;
        public Inspector ActiveInspector() => inspector;
        /// <summary>The active window: the open inspector if there is one, else the explorer.</summary>
        public dynamic ActiveWindow() => (object)inspector ?? MainExplorer;

        /// <summary>Opens an item (Outlook item, model item or EntryID) in an inspector that becomes the active window.</summary>
        public OlInspector OpenInspector(object item)
        {
            if (item is string id) item = Ol.Item(mailbox.FindItem(id));
            return inspector = new OlInspector(this, item);
        }
        internal void ActivateInspector(OlInspector i) => inspector = i;
        internal void ActivateExplorer() => inspector = null;
        internal void CloseInspector(OlInspector i) { if (inspector == i) inspector = null; }

        /// <summary>Writes the mailbox file (Outlook's shut-down).</summary>
        public void Quit() => mailbox.Save();
    }
}
