// Stand-in for the Redemption library: the classes behind the RDO interfaces, thin views of the Outlook
// stand-in's Mailbox model (so an RDOSession attached through MAPIOBJECT sees what Outlook sees), written for
// running the Rentarel ZALDAZO add-in here; not the real library. Every class derives from StandInObject and
// registers a creation callback in its own static constructor, so Marshal.ReleaseComObject accepts it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using OutlookStandIn;
using RedemptionStandIn;

namespace Redemption
{
    [Guid("29AB7A12-B531-450E-8F7A-EA94C2F3C05F")]
    public class RDOSessionClass : StandInObject, RDOSession, IMailboxHolder
    {
        static RDOSessionClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        object mapiObject;

        /// <summary>Attaches the session to the mailbox behind Outlook's NameSpace.MAPIOBJECT (or an Application, NameSpace or Mailbox).</summary>
        public object MAPIOBJECT
        {
            get => mapiObject;
            set { if (value != null) Mailbox.From(value); mapiObject = value; }
        }
        public bool LoggedOn => mapiObject != null;
        public Mailbox Mailbox => mapiObject != null ? Mailbox.From(mapiObject)
            : throw MapiError.Make(unchecked((int)0x80040111), "The RDOSession is not logged on: set MAPIOBJECT first.");
        public RDOStores Stores => new RDOStoresClass(Mailbox);
        public RDOAddressBook AddressBook => new RDOAddressBookClass(this);
        public RDOAddressEntry CurrentUser => new RDOAddressEntryClass(Mailbox.Owner);
        public rdoExchangeConnectionMode ExchangeConnectionMode => (rdoExchangeConnectionMode)Mailbox.ExchangeConnectionMode;
        public RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType) => Rdo.Folder(Mailbox.GetDefaultFolder((int)FolderType));
        public RDOFolder GetFolderFromID(string EntryID, object EntryIDStore = null, object Flags = null) =>
            Rdo.Folder(Mailbox.FindFolder(EntryID) ?? throw MapiError.Make(MapiError.NotFound, "No folder with EntryID " + EntryID));
        public RDOMail GetMessageFromID(string EntryID, object EntryIDStore = null, object Flags = null) =>
            Rdo.Item(Mailbox.FindItem(EntryID) ?? throw MapiError.Make(MapiError.NotFound, "No message with EntryID " + EntryID));
        public RDOAddressEntry GetAddressEntryFromID(string EntryID, object Flags = null)
        {
            var a = Mailbox.ParseOneOffEntryID(EntryID);
            // Only one-off entry IDs and the mailbox owner's entry ID resolve in this stub, and
            // any other ID throws the not-found error; Redemption looks up any address book entry
            // ID.
            if (a == null && EntryID == Mailbox.Owner.EntryID) a = Mailbox.Owner;
            return new RDOAddressEntryClass(a ?? throw MapiError.Make(MapiError.NotFound, "No address entry with EntryID " + EntryID));
        }
        public void Logoff() => mapiObject = null;
    }

    /// <summary>Redemption's SafeExplorer over the Outlook stand-in's Explorer: ReadingPane.SelText is the host's SelectedText.</summary>
    [Guid("C3B05695-AE2C-4FD5-A191-2E4C782C03E0")]
    public class SafeExplorerClass : StandInObject, SafeExplorer
    {
        static SafeExplorerClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        public object Item { get; set; }
        public SafeReadingPane ReadingPane => new SafeReadingPaneClass(this);
    }
}

namespace RedemptionStandIn
{
    using Redemption;

    /// <summary>Wraps model objects in RDO objects.</summary>
    public static class Rdo
    {
        public static RDOMail Item(MailItemData d) => d == null ? null : d.IsAppointment ? new RDOAppointmentItemClass(d) : new RDOMailClass(d);
        public static RDOFolder Folder(MailFolder f) => f == null ? null : new RDOFolderClass(f);
        // No `x?.Member` on the stand-in classes: Mono (aarch64) miscompiles such non-virtual calls on COM-derived objects.
        public static MailFolder FolderOf(RDOFolder f) => f is RDOFolderClass c ? c.Data : throw MapiError.Make(MapiError.InvalidParameter, "Not a folder of the stand-in: " + f);
    }

    public sealed class RDOStoresClass : StandInObject, RDOStores
    {
        static RDOStoresClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly Mailbox mb;
        public RDOStoresClass(Mailbox mb) { this.mb = mb; }
        /// <summary>
        /// Count is fixed at 1 and DefaultStore wraps the single mailbox in this stub, while in
        /// Redemption the collection lists every store in the profile.
        /// </summary>
        public int Count => 1;
        public RDOStore DefaultStore => new RDOStoreClass(mb);
    }

    public sealed class RDOStoreClass : StandInObject, RDOStore
    {
        static RDOStoreClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly Mailbox mb;
        public RDOStoreClass(Mailbox mb) { this.mb = mb; }
        public string EntryID => mb.StoreID;
        public string Name => mb.OwnerAddress;
        public RDOFolder IPMRootFolder => Rdo.Folder(mb.Root);
    }

    public sealed class RDOFolderClass : StandInObject, RDOFolder
    {
        static RDOFolderClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        public MailFolder Data { get; }
        public RDOFolderClass(MailFolder f) { Data = f; }
        public string EntryID => Data.EntryID;
        public string StoreID => Data.Mailbox.StoreID;
        public string Name { get => Data.Name; set => Data.Name = value; }
        public string FolderPath => Data.FolderPath;
        public RDOFolders Folders => new RDOFoldersClass(Data);
        public RDOItems Items => new RDOItemsClass(Data, null);
        public dynamic this[object PropTag] { get => Data.GetProperty(Dasl.Name(PropTag)); set => Data.SetProperty(Dasl.Name(PropTag), (object)value); }
        public void Save() => Data.Save();
        public void Delete() => Data.Delete();
    }

    public sealed class RDOFoldersClass : StandInObject, RDOFolders
    {
        static RDOFoldersClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly MailFolder parent;
        public RDOFoldersClass(MailFolder parent) { this.parent = parent; }
        public int Count => parent.SubFolders().Count;
        public RDOFolder Item(object Index) => Index is string name ? Rdo.Folder(parent.FindFolder(name)) : Rdo.Folder(Com.At(parent.SubFolders(), Index));
        [IndexerName("_Item")] public RDOFolder this[object Index] => Item(Index);
        /// <summary>
        /// FolderType is ignored in this stub; Redemption uses it to choose the new folder's kind,
        /// such as a calendar or contacts folder.
        /// </summary>
        public RDOFolder Add(string Name, object FolderType = null) => Rdo.Folder(parent.AddFolder(Name));
    }

    /// <summary>A folder's items (live), or a snapshot made by Restrict.</summary>
    public sealed class RDOItemsClass : StandInObject, RDOItems
    {
        static RDOItemsClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly MailFolder folder; readonly List<MailItemData> snapshot;
        public RDOItemsClass(MailFolder folder, List<MailItemData> snapshot) { this.folder = folder; this.snapshot = snapshot; }
        List<MailItemData> List() => snapshot ?? folder.GetItems();
        public int Count => snapshot?.Count ?? folder.ItemCount;
        public RDOMail this[object Index] => Index is string subject
            ? Rdo.Item(List().FirstOrDefault(i => string.Equals(i.Subject, subject, StringComparison.OrdinalIgnoreCase)))
            : Rdo.Item(snapshot != null ? Com.At(snapshot, Index) : folder.ItemAt(Convert.ToInt32(Index)));
        /// <summary>A new item of a message class ("IPM.Note", "IPM.Appointment"...), by default the folder's kind.</summary>
        public RDOMail Add(object Type = null) => Rdo.Item(folder.CreateItem(Ol.ItemClass(Type, folder)));
        public RDOMail Find(string Filter) => Rdo.Item(List().FirstOrDefault(ItemFilter.Parse(Filter)));
        public RDOItems Restrict(string Filter) => new RDOItemsClass(folder, ItemFilter.Apply(List(), Filter));
    }

    public class RDOMailClass : StandInObject, RDOMail
    {
        static RDOMailClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        public MailItemData Data { get; }
        public RDOMailClass(MailItemData d) { Data = d; }
        public string EntryID => Data.EntryID;
        public string MessageClass { get => Data.MessageClass; set => Data.MessageClass = value; }
        public string Subject { get => Data.Subject ?? ""; set => Data.Subject = value; }
        public string Body { get => Data.GetBody(); set => Data.SetBody(value); }
        public string HTMLBody { get => Data.GetHtmlBody(); set => Data.SetHtmlBody(value); }
        public int BodyFormat { get => Data.BodyFormat; set => Data.BodyFormat = value; }
        public string Categories { get => Data.Categories ?? ""; set => Data.Categories = value; }
        public int Sensitivity { get => Data.Sensitivity; set => Data.Sensitivity = value; }
        public bool UnRead { get => Data.UnRead; set => Data.UnRead = value; }
        public bool Sent { get => Data.Sent; set => Data.Sent = value; }
        public DateTime SentOn { get => Data.SentOn ?? Mailbox.NoDate; set => Data.SentOn = value; }
        public DateTime ReceivedTime { get => Data.ReceivedTime ?? Mailbox.NoDate; set => Data.ReceivedTime = value; }
        public DateTime CreationTime => Data.CreationTime ?? Mailbox.NoDate;
        public DateTime LastModificationTime => Data.Deleted ? throw MapiError.Make(MapiError.ObjectDeleted, "The message has been deleted.")
            : Data.LastModificationTime ?? Mailbox.NoDate;
        public string ReceivedByEntryID { get => Data.ReceivedByEntryID ?? ""; set => Data.ReceivedByEntryID = value; }
        public string ReceivedByName { get => Data.ReceivedByName ?? ""; set => Data.ReceivedByName = value; }
        public string SenderName { get => Data.SenderName ?? ""; set => Data.SenderName = value; }
        public string SenderEmailAddress { get => Data.SenderEmailAddress ?? ""; set => Data.SenderEmailAddress = value; }
        public string SenderEmailType { get => Data.SenderEmailType ?? ""; set => Data.SenderEmailType = value; }
        public RDOAddressEntry Sender
        {
            get { var a = Data.GetSender(); return a == null ? null : new RDOAddressEntryClass(a); }
            set => Data.SetSender(value is RDOAddressEntryClass e ? e.Data : value == null ? null
                : new AddressData { Name = value.Name, Address = value.Address, AddressType = value.Type, SmtpAddress = value.SMTPAddress });
        }
        public RDORecipients Recipients => new RDORecipientsClass(Data);
        public RDOAttachments Attachments => new RDOAttachmentsClass(Data);
        public RDOUserProperties UserProperties => new RDOUserPropertiesClass(Data);
        public RDOFolder Parent => Rdo.Folder(Data.Folder);
        public dynamic this[object PropTag] { get => Data.GetProperty(Dasl.Name(PropTag)); set => Data.SetProperty(Dasl.Name(PropTag), (object)value); }
        public void Save() => Data.Save();
        public void Send() => Data.Send();
        /// <summary>Removes the item (dfMoveToDeletedItems moves it to Deleted Items instead).</summary>
        public void Delete(object DeleteFlags = null)
        {
            if (Com.Int(DeleteFlags, 0) == (int)rdoDeleteFlags.dfMoveToDeletedItems) Data.MoveToDeletedItems(); else Data.Delete();
        }
        public RDOMail Move(RDOFolder DestFolder) { Data.MoveTo(Rdo.FolderOf(DestFolder)); return Rdo.Item(Data); }
    }

    public sealed class RDOAppointmentItemClass : RDOMailClass, RDOAppointmentItem
    {
        static RDOAppointmentItemClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        public RDOAppointmentItemClass(MailItemData d) : base(d) { }
        public DateTime Start { get => Data.Start ?? Mailbox.NoDate; set => Data.Start = value; }
        public DateTime End { get => Data.End ?? Mailbox.NoDate; set => Data.End = value; }
        public bool AllDayEvent { get => Data.AllDayEvent; set => Data.AllDayEvent = value; }
        public string Location { get => Data.Location ?? ""; set => Data.Location = value; }
        public rdoBusyStatus BusyStatus { get => (rdoBusyStatus)Data.BusyStatus; set => Data.BusyStatus = (int)value; }
        public rdoMeetingStatus MeetingStatus { get => (rdoMeetingStatus)Data.MeetingStatus; set => Data.MeetingStatus = (int)value; }
        public bool ReminderSet { get => Data.ReminderSet; set => Data.ReminderSet = value; }
        public int ReminderMinutesBeforeStart { get => Data.ReminderMinutesBeforeStart; set => Data.ReminderMinutesBeforeStart = value; }
        public bool IsRecurring => Data.Recurrence != null;
        /// <summary>The item's pattern; creates a weekly one (and so makes the item recurring) when there is none.</summary>
        public RDORecurrencePattern GetRecurrencePattern() => new RDORecurrencePatternClass(Data.GetRecurrence());
        public void ClearRecurrencePattern() => Data.ClearRecurrence();
    }

    public sealed class RDORecurrencePatternClass : StandInObject, RDORecurrencePattern
    {
        static RDORecurrencePatternClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly RecurrenceData r;
        public RDORecurrencePatternClass(RecurrenceData r) { this.r = r; }
        public rdoRecurrenceType RecurrenceType { get => (rdoRecurrenceType)r.RecurrenceType; set => r.RecurrenceType = (int)value; }
        public int Interval { get => r.Interval; set => r.Interval = value; }
        public int DayOfWeekMask { get => r.DayOfWeekMask; set => r.DayOfWeekMask = value; }
        public int DayOfMonth { get => r.DayOfMonth; set => r.DayOfMonth = value; }
        public int MonthOfYear { get => r.MonthOfYear; set => r.MonthOfYear = value; }
        public int Instance { get => r.Instance; set => r.Instance = value; }
        public int Occurrences { get => r.Occurrences; set => r.Occurrences = value; }
        public rdoRecurrenceEndKind PatternEndKind { get => (rdoRecurrenceEndKind)r.PatternEndKind; set => r.PatternEndKind = (int)value; }
        public DateTime PatternStartDate { get => r.PatternStartDate; set => r.PatternStartDate = value; }
        public DateTime PatternEndDate { get => r.PatternEndDate; set => r.PatternEndDate = value; }
        public DateTime StartTime { get => r.StartTime; set => r.StartTime = value; }
        public DateTime EndTime { get => r.EndTime; set => r.EndTime = value; }
    }

    public sealed class RDOUserPropertiesClass : StandInObject, RDOUserProperties
    {
        static RDOUserPropertiesClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly MailItemData item;
        public RDOUserPropertiesClass(MailItemData item) { this.item = item; }
        RDOUserProperty Wrap(UserPropertyData p) => p == null ? null : new RDOUserPropertyClass(item, p);
        public int Count => item.GetUserProperties().Count;
        public RDOUserProperty this[object Index] => Wrap(Index is string name ? item.FindUserProperty(name) : Com.At(item.GetUserProperties(), Index));
        /// <summary>
        /// AddToFolderFields and DisplayFormat are ignored in this stub; in Redemption they can
        /// also add the property to the folder's fields and set how it is displayed.
        /// </summary>
        public RDOUserProperty Add(string Name, rdoUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null) =>
            Wrap(item.AddUserProperty(Name, (int)Type));
        public RDOUserProperty Find(string Name) => Wrap(item.FindUserProperty(Name));
        /// <summary>Removes a user property by name or 1-based index; fails when there is no such property.</summary>
        public void Remove(object Index)
        {
            if (!item.RemoveUserProperty(Index is string name ? name : Com.At(item.GetUserProperties(), Index).Name))
                throw MapiError.Make(MapiError.NotFound, "No user property " + Index);
        }
    }

    public sealed class RDOUserPropertyClass : StandInObject, RDOUserProperty
    {
        static RDOUserPropertyClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly MailItemData item; readonly UserPropertyData p;
        public RDOUserPropertyClass(MailItemData item, UserPropertyData p) { this.item = item; this.p = p; }
        public string Name => p.Name;
        public rdoUserPropertyType Type => (rdoUserPropertyType)p.Type;
        public dynamic Value { get => p.Value; set { lock (item.Sync) p.Value = UserPropertyData.Coerce(p.Type, (object)value); } }
        public void Delete() => item.RemoveUserProperty(p.Name);
    }

    public sealed class RDORecipientsClass : StandInObject, RDORecipients
    {
        static RDORecipientsClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly MailItemData item;
        public RDORecipientsClass(MailItemData item) { this.item = item; }
        public int Count => item.GetRecipients().Count;
        public RDORecipient this[object Index] => new RDORecipientClass(item, Com.At(item.GetRecipients(), Index));
        public RDORecipient Add(object Name) => new RDORecipientClass(item, item.AddRecipient(Convert.ToString(Name)));
        public void Remove(int Index) { lock (item.Sync) item.Recipients.Remove(Com.At(item.Recipients, Index)); }
        public void Clear() { lock (item.Sync) item.Recipients.Clear(); }
    }

    public sealed class RDORecipientClass : StandInObject, RDORecipient
    {
        static RDORecipientClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly MailItemData item; readonly RecipientData r;
        public RDORecipientClass(MailItemData item, RecipientData r) { this.item = item; this.r = r; }
        public string Name => r.Name;
        public string Address => r.Address;
        public int Type { get => r.Type; set => r.Type = value; }
        /// <summary>
        /// Resolved and Resolve always give true here, and Resolve ignores its arguments and does
        /// no address book lookup; in Redemption a name that matches no entry, or several, stays
        /// unresolved and Resolve returns false.
        /// </summary>
        public bool Resolved => true;
        public RDOAddressEntry AddressEntry => new RDOAddressEntryClass(r);
        public bool Resolve(object ShowDialog = null, object ParentWndHandle = null) => true;
        public void Delete() { lock (item.Sync) item.Recipients.Remove(r); }
    }

    public sealed class RDOAddressEntryClass : StandInObject, RDOAddressEntry
    {
        static RDOAddressEntryClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        public AddressData Data { get; }
        public RDOAddressEntryClass(AddressData a) { Data = a; }
        public string Name => Data.Name ?? "";
        public string Address => Data.Address ?? "";
        public string Type => Data.AddressType ?? "";
        public string SMTPAddress => Data.Smtp ?? "";
        public string EntryID => Data.EntryID;
        public dynamic this[object PropTag] => Data.GetProperty(Dasl.Name(PropTag));
    }

    public sealed class RDOAddressBookClass : StandInObject, RDOAddressBook
    {
        static RDOAddressBookClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly RDOSessionClass session;
        public RDOAddressBookClass(RDOSessionClass session) { this.session = session; }
        /// <summary>
        /// SendRichInfo and Unicode are ignored in this stub; Redemption encodes them as flags
        /// inside the one-off entry ID it builds.
        /// </summary>
        public string CreateOneOffEntryID(string Name, string AddressType, string Address, object SendRichInfo = null, object Unicode = null) =>
            Mailbox.CreateOneOffEntryID(Name, AddressType, Address);
        public RDOAddressEntry GetAddressEntryFromID(string EntryID) => session.GetAddressEntryFromID(EntryID);
    }

    public sealed class RDOAttachmentsClass : StandInObject, RDOAttachments
    {
        static RDOAttachmentsClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly MailItemData item;
        public RDOAttachmentsClass(MailItemData item) { this.item = item; }
        public int Count => item.GetAttachments().Count;
        public RDOAttachment this[object Index] => new RDOAttachmentClass(Com.At(item.GetAttachments(), Index));
        /// <summary>From a file path (read now) or a byte array.</summary>
        public RDOAttachment Add(object Source, object Type = null, object Position = null, object DisplayName = null) =>
            new RDOAttachmentClass(item.AddAttachment(Source, Com.Int(Type, 1), Com.Str(DisplayName), Com.Int(Position, -1)));
        public void Remove(int Index) => item.RemoveAttachment(Com.At(item.GetAttachments(), Index));
    }

    public sealed class RDOAttachmentClass : StandInObject, RDOAttachment
    {
        static RDOAttachmentClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        public AttachmentData Data { get; }
        public RDOAttachmentClass(AttachmentData a) { Data = a; }
        public string FileName { get => Data.Name; set => Data.FileName = value; }
        public string DisplayName { get => Data.DisplayName ?? Data.Name; set => Data.DisplayName = value; }
        public string ContentID { get => Data.ContentID ?? ""; set => Data.ContentID = value; }
        public rdoAttachmentType Type => (rdoAttachmentType)Data.Type;
        public int Size => Data.Data?.Length ?? 0;
        /// <summary>Commits the attachment to its message: here attachments are part of the message at once, and
        /// the file is written when the message is stored.</summary>
        public void Save() { if (Data.Item?.Stored == true) Data.Item.Mailbox?.Changed(); }
        public void SaveAsFile(string Path) => Data.SaveAsFile(Path);
        public void Delete() => Data.Item.RemoveAttachment(Data);
    }

    public sealed class SafeReadingPaneClass : StandInObject, SafeReadingPane
    {
        static SafeReadingPaneClass() { ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create); }
        readonly SafeExplorerClass explorer;
        public SafeReadingPaneClass(SafeExplorerClass explorer) { this.explorer = explorer; }
        /// <summary>The text selected in the Outlook stand-in's explorer (OlExplorer.SelectedText).</summary>
        public string SelText => explorer.Item is OlExplorer e ? e.SelectedText ?? "" : "";
    }
}
