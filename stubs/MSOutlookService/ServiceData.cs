// The data of the MSOutlookService753 replacement (see MSOutlookService.cs): what Rentarel would
// keep in its database, held in one JSON file that the service loads at start and saves after
// each change. Newtonsoft.Json (de)serializes these classes as they are; example-data.json beside
// this file shows the form. Dates without a zone are wall-clock times.
using System;
using System.Collections.Generic;

namespace Rentarel.ZALDAZO.MSOutlookServiceStub
{
    public class ServiceData
    {
        public string MinimumAddinVersion = "";          // "" = any; an older add-in gets "Error;...Version..."
        public List<User> Users = new List<User>();
        public List<Candidate> Candidates = new List<Candidate>();
        public List<Contact> Contacts = new List<Contact>();
        public List<Client> Clients = new List<Client>();
        public List<JobOrder> JobOrders = new List<JobOrder>();
        public List<HotList> HotLists = new List<HotList>();
        public List<MatchList> MatchLists = new List<MatchList>();
        public List<NamedItem> CandidateDocumentTypes = new List<NamedItem>();
        public List<NamedItem> ContactDocumentTypes = new List<NamedItem>();
        public List<NamedItem> JobDocumentTypes = new List<NamedItem>();
        public List<NamedItem> MarketingSources = new List<NamedItem>();
        public List<NamedItem> EmploymentTypes = new List<NamedItem>();
        public List<SyncedEmail> Emails = new List<SyncedEmail>();        // SyncEmailNew, ParseEmailAttachment
        public List<Document> Documents = new List<Document>();           // UploadDocument
        public List<Schedule> Schedules = new List<Schedule>();
        public List<QueuedEmail> EmailsToSend = new List<QueuedEmail>();  // written in Rentarel, to send via Outlook
        public List<QueuedEmail> SentEmails = new List<QueuedEmail>();    // sent from Rentarel, to import into Outlook's Sent Items
    }

    public class User
    {
        public int UserID;
        public string Username = "";      // the user's e-mail address
        public string Password = "";
        public string Name = "";
        public string InboxFolderID = "";
        public string SentFolderID = "";
        public string UniqueID = "";      // letters and digits: the add-in uses it as a property name
        public string AddinVersion = "";  // as last sent to AuthorizeUserNew
        public bool CalendarAutoSync;
    }

    public class Candidate
    {
        public int CandidateID;
        public string Name = "";
        public List<string> Emails = new List<string>();
        public string Phone = "";
        public int MarketingSourceID;
        public string ResumeFileName = "";
        public string ResumeText = "";
    }

    public class Contact
    {
        public int ContactID;
        public int ClientID;
        public string Name = "";
        public List<string> Emails = new List<string>();
        public string Phone = "";
    }

    public class Client
    {
        public int ClientID;
        public string Name = "";
    }

    public class JobOrder
    {
        public int JobOrderID;
        public string Title = "";
        public int ClientID;
        public List<int> ContactIDs = new List<int>();
        public int EmploymentTypeID;
        public string Description = "";
        public string SourceFileName = "";
        public List<int> CandidateIDs = new List<int>();   // candidates recorded on the job order
    }

    public class HotList
    {
        public int HotListID;
        public string Name = "";
        public List<int> CandidateIDs = new List<int>();
    }

    public class MatchList
    {
        public int MatchListID;
        public int JobOrderID;
        public string Name = "";
        public List<int> CandidateIDs = new List<int>();
    }

    public class NamedItem
    {
        public int ID;
        public string Name = "";
    }

    public class SyncedEmail
    {
        public int MailItemID;
        public int UserID;
        public bool SentItem;
        public DateTime ReceivedDate;     // UTC
        public string ReceivedBy = "";    // the sender's address
        public string MailTo = "", CC = "", BCC = "";
        public string Subject = "", Body = "";
        public List<int> AddToCandidateIDs = new List<int>();
        public List<int> AddToContactIDs = new List<int>();
        public string MessageID = "";
        public List<StoredFile> Attachments = new List<StoredFile>();
    }

    public class StoredFile
    {
        public string FileName = "";
        public int Length;
        public string Base64 = "";
    }

    public class Document
    {
        public int DocumentID;
        public int UserID;
        public string Target = "";        // "Candidate", "Contact" or "Job"
        public int TargetID;
        public int DocumentTypeID;
        public string FileName = "", FileExt = "";
        public int Length;
        public string Base64 = "";
        public DateTime Uploaded;         // UTC
    }

    public class Schedule
    {
        public int ScheduleID;
        public int UserID;                // the owner
        public string Subject = "", Location = "", Body = "", BodyText = "";
        public int Reminder;              // minutes, 0 = none
        public int ShowAsID = 2;          // 1 Free, 2 Busy, 3 Out of office, 4 Tentative
        public bool AllDayEvent;
        public DateTime StartDate, StartTime, EndDate, EndTime;   // wall clock
        public RecurrencePattern RecurrencePattern = new RecurrencePattern();
        public List<ScheduleRecipient> Recipients = new List<ScheduleRecipient>();
        public string MessageID = "";
        public bool MeetingRequestSent;
        public DateTime EnteredDate;
        public DateTime ZALDAZOLastModificationDate;   // Rentarel's own, UTC wall clock
        public string OutlookLastModificationDate = ""; // as the add-in last sent it, echoed back unchanged
        public string MasterHashCodeString = "";        // hash of the content both sides last agreed on
        public string Pending = "";       // Rentarel-side change not in Outlook yet: "add", "edit", "cancel"; "" = none
        public bool SendViaOutlook;       // a meeting request queued "to send via Outlook"
        public bool Deleted;              // deleted in Outlook, or cancelled in Rentarel and acknowledged
        public string LastFailure = "";   // FailureMessage of the add-in's last failed acknowledgement
    }

    public class ScheduleRecipient
    {
        public string EmailAddress = "";
        public string Name = "";
    }

    // Same properties, in the same order, as the add-in's ZALDAZORecurrencePattern.
    public class RecurrencePattern
    {
        public bool Recurrence, DailyRecurrence;
        public int IntervalDays;
        public bool EveryWeekDay, WeeklyRecurrence;
        public int IntervalWeeks;
        public bool OnMonday, OnTuesday, OnWednesday, OnThursday, OnFriday, OnSaturday, OnSunday;
        public bool MonthlyRecurrence, YearlyRecurrence, BySpecificDay;
        public int OnWhichDay, IntervalMonths, DayID, MonthID;
        public bool NoEndDate;
        public int NumberOfOccurrences;
        public bool EndByDate;
        public int SequenceID;
    }

    public class QueuedEmail
    {
        public int MailItemID;
        public int UserID;
        public string Subject = "", Body = "";
        public string MailTo = "";        // one address
        public string CC = "";            // comma-separated
        public DateTime ReceivedSentOn;   // UTC
        public List<MailAttachment> Attachments = new List<MailAttachment>();
        public bool Acknowledged;         // the add-in confirmed it (sent it / imported it)
    }

    public class MailAttachment
    {
        public string AttachmentName = "";
        public string AttachmentBase64 = "";
        public bool Embedded;
    }
}
