// Stand-in for Microsoft's Outlook object model (interfaces and enums of Microsoft.Office.Interop.Outlook),
// written for running the Rentarel ZALDAZO add-in here; not the real library. Only the members the add-in
// uses, plus what a host or a test needs. Members that are VARIANTs in Outlook are `dynamic`, as with
// embedded interop types. The implementing classes are in OutlookObjects.cs, the mailbox in Mailbox.cs.
using System;
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Application
    {
        NameSpace Session { get; }
        NameSpace GetNamespace(string Type);
        Explorer ActiveExplorer();
        Inspector ActiveInspector();
        dynamic ActiveWindow();
        void Quit();
    }

    public interface _NameSpace
    {
        Categories Categories { get; }
        Folders Folders { get; }
        OlExchangeConnectionMode ExchangeConnectionMode { get; }
        string CurrentProfileName { get; }
        object MAPIOBJECT { get; }
        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
        MAPIFolder GetFolderFromID(string EntryIDFolder, object EntryIDStore = null);
        dynamic GetItemFromID(string EntryIDItem, object EntryIDStore = null);
    }

    public interface NameSpace : _NameSpace { }

    public interface MAPIFolder
    {
        string Name { get; set; }
        string EntryID { get; }
        string StoreID { get; }
        string FolderPath { get; }
        Folders Folders { get; }
        Items Items { get; }
        StorageItem GetStorage(string StorageIdentifier, OlStorageIdentifierType StorageIdentifierType);
        void Delete();
    }

    public interface Folder : MAPIFolder { }

    public interface Folders : IEnumerable
    {
        int Count { get; }
        MAPIFolder this[object Index] { get; }
        MAPIFolder Add(string Name, object Type = null);
    }

    public interface Items : IEnumerable
    {
        int Count { get; }
        dynamic this[object Index] { get; }
        dynamic Add(object Type = null);
        Items Restrict(string Filter);
        dynamic Find(string Filter);
    }

    public interface PropertyAccessor
    {
        dynamic GetProperty(string SchemaName);
        void SetProperty(string SchemaName, object Value);
        void DeleteProperty(string SchemaName);
    }

    /// <summary>Members common to mail, appointment and storage items (not an Outlook type).</summary>
    public interface _ItemBase
    {
        string EntryID { get; }
        string MessageClass { get; set; }
        string Subject { get; set; }
        string Body { get; set; }
        string Categories { get; set; }
        DateTime CreationTime { get; }
        DateTime LastModificationTime { get; }
        UserProperties UserProperties { get; }
        PropertyAccessor PropertyAccessor { get; }
        Attachments Attachments { get; }
        dynamic Parent { get; }
        void Save();
        void Delete();
        object Move(MAPIFolder DestFldr);
    }

    public interface MailItem : _ItemBase
    {
        string HTMLBody { get; set; }
        OlBodyFormat BodyFormat { get; set; }
        OlSensitivity Sensitivity { get; set; }
        bool UnRead { get; set; }
        bool Sent { get; }
        DateTime SentOn { get; }
        DateTime ReceivedTime { get; }
        string ReceivedByEntryID { get; }
        string ReceivedByName { get; }
        string SenderName { get; }
        string SenderEmailAddress { get; }
        string SenderEmailType { get; }
        AddressEntry Sender { get; set; }
        /// <summary>
        /// To and CC can only be read in this stub, while in Outlook both are read/write strings
        /// that set the item's recipients.
        /// </summary>
        string To { get; }
        string CC { get; }
        Recipients Recipients { get; }
        void Send();
    }

    public interface AppointmentItem : _ItemBase
    {
        DateTime Start { get; set; }
        DateTime End { get; set; }
        bool AllDayEvent { get; set; }
        string Location { get; set; }
        bool IsRecurring { get; }
        bool ReminderSet { get; set; }
        int ReminderMinutesBeforeStart { get; set; }
        Recipients Recipients { get; }
        void Send();
    }

    public interface StorageItem
    {
        string EntryID { get; }
        string Subject { get; set; }
        string Body { get; set; }
        string MessageClass { get; }
        UserProperties UserProperties { get; }
        PropertyAccessor PropertyAccessor { get; }
        void Save();
        void Delete();
    }

    public interface UserProperties : IEnumerable
    {
        int Count { get; }
        UserProperty this[object Index] { get; }
        UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null);
        UserProperty Find(string Name, object Custom = null);
        void Remove(int Index);
    }

    public interface UserProperty
    {
        string Name { get; }
        OlUserPropertyType Type { get; }
        dynamic Value { get; set; }
        void Delete();
    }

    public interface Recipients : IEnumerable
    {
        int Count { get; }
        Recipient this[object Index] { get; }
        Recipient Add(string Name);
        void Remove(int Index);
        bool ResolveAll();
    }

    public interface Recipient
    {
        string Name { get; }
        string Address { get; }
        int Type { get; set; }
        bool Resolved { get; }
        AddressEntry AddressEntry { get; }
        PropertyAccessor PropertyAccessor { get; }
        bool Resolve();
        void Delete();
    }

    public interface AddressEntry
    {
        string Name { get; }
        string Address { get; }
        string Type { get; }
        string ID { get; }
        OlAddressEntryUserType AddressEntryUserType { get; }
        PropertyAccessor PropertyAccessor { get; }
        ExchangeUser GetExchangeUser();
    }

    public interface ExchangeUser : AddressEntry
    {
        string PrimarySmtpAddress { get; }
    }

    public interface Attachments : IEnumerable
    {
        int Count { get; }
        Attachment this[object Index] { get; }
        Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null);
        void Remove(int Index);
    }

    public interface Attachment
    {
        string FileName { get; }
        string DisplayName { get; set; }
        OlAttachmentType Type { get; }
        int Size { get; }
        int Index { get; }
        dynamic Parent { get; }
        void SaveAsFile(string Path);
        void Delete();
    }

    public interface Categories : IEnumerable
    {
        int Count { get; }
        Category this[object Index] { get; }
        Category Add(string Name, object Color = null, object ShortcutKey = null);
        void Remove(object Index);
    }

    public interface Category
    {
        string Name { get; set; }
        string CategoryID { get; }
        OlCategoryColor Color { get; set; }
        OlCategoryShortcutKey ShortcutKey { get; set; }
        int CategoryGradientTopColor { get; }
        int CategoryGradientBottomColor { get; }
        int CategoryBorderColor { get; }
    }

    public interface Explorer
    {
        Selection Selection { get; }
        AttachmentSelection AttachmentSelection { get; }
        MAPIFolder CurrentFolder { get; set; }
        bool IsPaneVisible(OlPane Pane);
        void ShowPane(OlPane Pane, bool Visible);
        void Activate();
    }

    public interface Inspector
    {
        dynamic CurrentItem { get; }
        AttachmentSelection AttachmentSelection { get; }
        void Activate();
        void Close(OlInspectorClose SaveMode);
    }

    public interface Selection : IEnumerable
    {
        int Count { get; }
        dynamic this[object Index] { get; }
    }

    public interface AttachmentSelection : IEnumerable
    {
        int Count { get; }
        Attachment this[object Index] { get; }
    }

    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3, olFolderOutbox = 4, olFolderSentMail = 5, olFolderInbox = 6, olFolderCalendar = 9,
        olFolderContacts = 10, olFolderJournal = 11, olFolderNotes = 12, olFolderTasks = 13, olFolderDrafts = 16,
        olPublicFoldersAllPublicFolders = 18, olFolderConflicts = 19, olFolderSyncIssues = 20, olFolderLocalFailures = 21,
        olFolderServerFailures = 22, olFolderJunk = 23, olFolderRssFeeds = 25, olFolderToDo = 28, olFolderManagedEmail = 29,
        olFolderSuggestedContacts = 30
    }

    public enum OlExchangeConnectionMode
    {
        olNoExchange = 0, olOffline = 100, olCachedOffline = 200, olDisconnected = 300, olCachedDisconnected = 400,
        olCachedConnectedHeaders = 500, olCachedConnectedDrizzle = 600, olCachedConnectedFull = 700, olOnline = 800
    }

    public enum OlItemType
    {
        olMailItem = 0, olAppointmentItem = 1, olContactItem = 2, olTaskItem = 3, olJournalItem = 4, olNoteItem = 5,
        olPostItem = 6, olDistributionListItem = 7
    }

    public enum OlUserPropertyType
    {
        olOutlookInternal = 0, olText = 1, olNumber = 3, olDateTime = 5, olYesNo = 6, olDuration = 7, olKeywords = 11,
        olPercent = 12, olCurrency = 14, olFormula = 18, olCombination = 19, olInteger = 20
    }

    public enum OlStorageIdentifierType { olIdentifyByEntryID = 0, olIdentifyByMessageClass = 1, olIdentifyBySubject = 2 }
    public enum OlAttachmentType { olByValue = 1, olByReference = 4, olEmbeddeditem = 5, olOLE = 6 }
    public enum OlBodyFormat { olFormatUnspecified = 0, olFormatPlain = 1, olFormatHTML = 2, olFormatRichText = 3 }
    public enum OlSensitivity { olNormal = 0, olPersonal = 1, olPrivate = 2, olConfidential = 3 }
    public enum OlMailRecipientType { olOriginator = 0, olTo = 1, olCC = 2, olBCC = 3 }
    public enum OlMeetingRecipientType { olOrganizer = 0, olRequired = 1, olOptional = 2, olResource = 3 }
    public enum OlPane { olOutlookBar = 1, olFolderList = 2, olPreview = 3, olNavigationPane = 4, olToDoBar = 5 }
    public enum OlInspectorClose { olSave = 0, olDiscard = 1, olPromptForSave = 2 }

    public enum OlAddressEntryUserType
    {
        olExchangeUserAddressEntry = 0, olExchangeDistributionListAddressEntry = 1, olExchangePublicFolderAddressEntry = 2,
        olExchangeAgentAddressEntry = 3, olExchangeOrganizationAddressEntry = 4, olExchangeRemoteUserAddressEntry = 5,
        olOutlookContactAddressEntry = 10, olOutlookDistributionListAddressEntry = 11, olLdapAddressEntry = 20,
        olSmtpAddressEntry = 30, olOtherAddressEntry = 40
    }

    public enum OlCategoryColor
    {
        olCategoryColorNone = 0, olCategoryColorRed = 1, olCategoryColorOrange = 2, olCategoryColorPeach = 3,
        olCategoryColorYellow = 4, olCategoryColorGreen = 5, olCategoryColorTeal = 6, olCategoryColorOlive = 7,
        olCategoryColorBlue = 8, olCategoryColorPurple = 9, olCategoryColorMaroon = 10, olCategoryColorSteel = 11,
        olCategoryColorDarkSteel = 12, olCategoryColorGray = 13, olCategoryColorDarkGray = 14, olCategoryColorBlack = 15,
        olCategoryColorDarkRed = 16, olCategoryColorDarkOrange = 17, olCategoryColorDarkPeach = 18,
        olCategoryColorDarkYellow = 19, olCategoryColorDarkGreen = 20, olCategoryColorDarkTeal = 21,
        olCategoryColorDarkOlive = 22, olCategoryColorDarkBlue = 23, olCategoryColorDarkPurple = 24,
        olCategoryColorDarkMaroon = 25
    }

    public enum OlCategoryShortcutKey
    {
        olCategoryShortcutKeyNone = 0, olCategoryShortcutKeyCtrlF2 = 1, olCategoryShortcutKeyCtrlF3 = 2,
        olCategoryShortcutKeyCtrlF4 = 3, olCategoryShortcutKeyCtrlF5 = 4, olCategoryShortcutKeyCtrlF6 = 5,
        olCategoryShortcutKeyCtrlF7 = 6, olCategoryShortcutKeyCtrlF8 = 7, olCategoryShortcutKeyCtrlF9 = 8,
        olCategoryShortcutKeyCtrlF10 = 9, olCategoryShortcutKeyCtrlF11 = 10, olCategoryShortcutKeyCtrlF12 = 11
    }
}
