// Stand-in for the Redemption library (interfaces and enums of namespace Redemption, Interop.Redemption),
// written for running the Rentarel ZALDAZO add-in here; not the real library. Only the members the add-in
// uses, plus what a host or a test needs. Fields (this[...]) and property values are `dynamic` (VARIANTs).
// The classes behind the interfaces are in RedemptionObjects.cs; they show the Outlook stand-in's mailbox.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Redemption
{
    /// <summary>`new RDOSession()` creates an RDOSessionClass; set MAPIOBJECT to Outlook's NameSpace.MAPIOBJECT to attach it.</summary>
    [ComImport, Guid("E54C5168-AA8C-405F-9C14-A4037302BD9D"), CoClass(typeof(RDOSessionClass))]
    public interface RDOSession
    {
        object MAPIOBJECT { get; set; }
        bool LoggedOn { get; }
        RDOStores Stores { get; }
        RDOAddressBook AddressBook { get; }
        RDOAddressEntry CurrentUser { get; }
        rdoExchangeConnectionMode ExchangeConnectionMode { get; }
        RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType);
        RDOFolder GetFolderFromID(string EntryID, object EntryIDStore = null, object Flags = null);
        RDOMail GetMessageFromID(string EntryID, object EntryIDStore = null, object Flags = null);
        RDOAddressEntry GetAddressEntryFromID(string EntryID, object Flags = null);
        void Logoff();
    }

    public interface RDOStores
    {
        int Count { get; }
        RDOStore DefaultStore { get; }
    }

    public interface RDOStore
    {
        string EntryID { get; }
        string Name { get; }
        RDOFolder IPMRootFolder { get; }
    }

    public interface RDOFolder
    {
        string EntryID { get; }
        string StoreID { get; }
        string Name { get; set; }
        string FolderPath { get; }
        RDOFolders Folders { get; }
        RDOItems Items { get; }
        dynamic this[object PropTag] { get; set; }
        void Save();
        void Delete();
    }

    public interface RDOFolders
    {
        int Count { get; }
        /// <summary>By name (null when absent) or 1-based index.</summary>
        RDOFolder Item(object Index);
        [IndexerName("_Item")] RDOFolder this[object Index] { get; }
        RDOFolder Add(string Name, object FolderType = null);
    }

    public interface RDOItems
    {
        int Count { get; }
        /// <summary>By 1-based index, or by Subject (null when none has it).</summary>
        RDOMail this[object Index] { get; }
        RDOMail Add(object Type = null);
        RDOMail Find(string Filter);
        RDOItems Restrict(string Filter);
    }

    public interface RDOMail
    {
        string EntryID { get; }
        string MessageClass { get; set; }
        string Subject { get; set; }
        string Body { get; set; }
        string HTMLBody { get; set; }
        int BodyFormat { get; set; }
        string Categories { get; set; }
        int Sensitivity { get; set; }
        bool UnRead { get; set; }
        bool Sent { get; set; }
        DateTime SentOn { get; set; }
        DateTime ReceivedTime { get; set; }
        DateTime CreationTime { get; }
        DateTime LastModificationTime { get; }
        string ReceivedByEntryID { get; set; }
        string ReceivedByName { get; set; }
        string SenderName { get; set; }
        string SenderEmailAddress { get; set; }
        string SenderEmailType { get; set; }
        RDOAddressEntry Sender { get; set; }
        RDORecipients Recipients { get; }
        RDOAttachments Attachments { get; }
        RDOUserProperties UserProperties { get; }
        RDOFolder Parent { get; }
        dynamic this[object PropTag] { get; set; }
        void Save();
        void Send();
        void Delete(object DeleteFlags = null);
        RDOMail Move(RDOFolder DestFolder);
    }

    public interface RDOAppointmentItem : RDOMail
    {
        DateTime Start { get; set; }
        DateTime End { get; set; }
        bool AllDayEvent { get; set; }
        string Location { get; set; }
        rdoBusyStatus BusyStatus { get; set; }
        rdoMeetingStatus MeetingStatus { get; set; }
        bool ReminderSet { get; set; }
        int ReminderMinutesBeforeStart { get; set; }
        bool IsRecurring { get; }
        RDORecurrencePattern GetRecurrencePattern();
        void ClearRecurrencePattern();
    }

    public interface RDORecurrencePattern
    {
        rdoRecurrenceType RecurrenceType { get; set; }
        int Interval { get; set; }
        int DayOfWeekMask { get; set; }
        int DayOfMonth { get; set; }
        int MonthOfYear { get; set; }
        int Instance { get; set; }
        int Occurrences { get; set; }
        rdoRecurrenceEndKind PatternEndKind { get; set; }
        DateTime PatternStartDate { get; set; }
        DateTime PatternEndDate { get; set; }
        DateTime StartTime { get; set; }
        DateTime EndTime { get; set; }
    }

    public interface RDOUserProperties
    {
        int Count { get; }
        /// <summary>By name (null when absent) or 1-based index.</summary>
        RDOUserProperty this[object Index] { get; }
        RDOUserProperty Add(string Name, rdoUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null);
        RDOUserProperty Find(string Name);
        void Remove(object Index);
    }

    public interface RDOUserProperty
    {
        string Name { get; }
        rdoUserPropertyType Type { get; }
        dynamic Value { get; set; }
        void Delete();
    }

    public interface RDORecipients
    {
        int Count { get; }
        RDORecipient this[object Index] { get; }
        RDORecipient Add(object Name);
        void Remove(int Index);
        void Clear();
    }

    public interface RDORecipient
    {
        string Name { get; }
        string Address { get; }
        int Type { get; set; }
        bool Resolved { get; }
        RDOAddressEntry AddressEntry { get; }
        bool Resolve(object ShowDialog = null, object ParentWndHandle = null);
        void Delete();
    }

    public interface RDOAddressEntry
    {
        string Name { get; }
        string Address { get; }
        string Type { get; }
        string SMTPAddress { get; }
        string EntryID { get; }
        dynamic this[object PropTag] { get; }
    }

    public interface RDOAddressBook
    {
        string CreateOneOffEntryID(string Name, string AddressType, string Address, object SendRichInfo = null, object Unicode = null);
        RDOAddressEntry GetAddressEntryFromID(string EntryID);
    }

    public interface RDOAttachments
    {
        int Count { get; }
        RDOAttachment this[object Index] { get; }
        RDOAttachment Add(object Source, object Type = null, object Position = null, object DisplayName = null);
        void Remove(int Index);
    }

    public interface RDOAttachment
    {
        string FileName { get; set; }
        string DisplayName { get; set; }
        string ContentID { get; set; }
        rdoAttachmentType Type { get; }
        int Size { get; }
        void Save();
        void SaveAsFile(string Path);
        void Delete();
    }

    public interface SafeExplorer
    {
        /// <summary>The Outlook Explorer this wraps.</summary>
        object Item { get; set; }
        SafeReadingPane ReadingPane { get; }
    }

    public interface SafeReadingPane
    {
        string SelText { get; }
    }

    public enum rdoDefaultFolders
    {
        olFolderDeletedItems = 3, olFolderOutbox = 4, olFolderSentMail = 5, olFolderInbox = 6, olFolderCalendar = 9,
        olFolderContacts = 10, olFolderJournal = 11, olFolderNotes = 12, olFolderTasks = 13, olFolderDrafts = 16,
        olPublicFoldersAllPublicFolders = 18, olFolderConflicts = 19, olFolderSyncIssues = 20, olFolderLocalFailures = 21,
        olFolderServerFailures = 22, olFolderJunk = 23, olFolderRssSubscriptions = 25, olFolderToDo = 28,
        olFolderManagedEmail = 29, olFolderSuggestedContacts = 30, olPublicFoldersFavorites = 1000
    }

    public enum rdoExchangeConnectionMode
    {
        olNoExchange = 0, olOffline = 100, olCachedOffline = 200, olDisconnected = 300, olCachedDisconnected = 400,
        olCachedConnectedHeaders = 500, olCachedConnectedDrizzle = 600, olCachedConnectedFull = 700, olOnline = 800
    }

    public enum rdoUserPropertyType
    {
        olOutlookInternal = 0, olText = 1, olNumber = 3, olDateTime = 5, olYesNo = 6, olDuration = 7, olKeywords = 11,
        olPercent = 12, olCurrency = 14, olFormula = 18, olCombination = 19, olInteger = 20
    }

    public enum rdoAttachmentType { olByValue = 1, olByReference = 4, olEmbeddeditem = 5, olOLE = 6 }
    public enum rdoBodyFormat { olFormatPlain = 1, olFormatHTML = 2, olFormatRichText = 3 }
    public enum rdoBusyStatus { olFree = 0, olTentative = 1, olBusy = 2, olOutOfOffice = 3, olWorkingElsewhere = 4 }
    public enum rdoMeetingStatus { olNonMeeting = 0, olMeeting = 1, olMeetingReceived = 3, olMeetingCanceled = 5, olMeetingReceivedAndCanceled = 7 }
    public enum rdoRecipientType { olOriginator = 0, olTo = 1, olCC = 2, olBCC = 3 }
    public enum rdoRecurrenceType { olRecursDaily = 0, olRecursWeekly = 1, olRecursMonthly = 2, olRecursMonthNth = 3, olRecursYearly = 5, olRecursYearNth = 6 }
    public enum rdoRecurrenceEndKind { rekEndByDate = 0x2021, rekEndAfterOccurrences = 0x2022, rekNoEndDate = 0x2023 }
    public enum rdoDeleteFlags { dfSoftDelete = 0, dfMoveToDeletedItems = 1, dfHardDelete = 2 }
}
