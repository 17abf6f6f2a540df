/*
 * Data holders for calendar synchronisation. A list wrapper has an AdditionalSchedules flag, and a
 * schedule item describes one appointment with its recurrence, recipients, modification dates and
 * hash strings. A recipient holds a name and an address, and a response record holds flags and a
 * failure message. Only the two constructors run code: the response sets UpdateProcessingOnly and
 * IsDelete to false, and each schedule item gets an empty recipient list. Every other member is a
 * plain field-backed property with no validation, and unset dates read as DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    public class ZALDAZOScheduleItemList
    {
        /// <summary>
        /// Stored as given; nothing here links it to how many items the list holds.
        /// </summary>
        private bool _AdditionalSchedules;
        public bool AdditionalSchedules
        {
            get
            {
                return _AdditionalSchedules;
            }
            set
            {
                _AdditionalSchedules = value;
            }
        }

        /// <summary>
        /// No constructor sets this, so it is null until assigned, unlike the Recipients list of
        /// each item.
        /// </summary>
        private List<ZALDAZOScheduleItem> _ZALDAZOScheduleItems;
        public List<ZALDAZOScheduleItem> ZALDAZOScheduleItems
        {
            get
            {
                return _ZALDAZOScheduleItems;
            }
            set
            {
                _ZALDAZOScheduleItems = value;
            }
        }
    }

    /// <summary>
    /// Identifies a schedule through ScheduleID and UserID and carries both modification dates, a
    /// hash string and outcome flags; nothing here ties it to a ZALDAZOScheduleItem object.
    /// </summary>
    public class CalendarSyncResponse
    {
        private int _ScheduleID;
        public int ScheduleID
        {
            get
            {
                return _ScheduleID;
            }
            set
            {
                _ScheduleID = value;
            }
        }

        /// <summary>
        /// A field declared without a modifier is still private in C#, the same as the fields
        /// marked explicitly.
        /// </summary>
        DateTime _OutlookLastModificationDate;
        public DateTime OutlookLastModificationDate
        {
            get
            {
                return _OutlookLastModificationDate;
            }
            set
            {
                _OutlookLastModificationDate = value;
            }
        }

        DateTime _ZALDAZOLastModificationDate;
        public DateTime ZALDAZOLastModificationDate
        {
            get
            {
                return _ZALDAZOLastModificationDate;
            }
            set
            {
                _ZALDAZOLastModificationDate = value;
            }
        }

        int _UserID;
        public int UserID
        {
            get
            {
                return _UserID;
            }
            set
            {
                _UserID = value;
            }
        }

        /// <summary>
        /// IsNew, UpdateProcessingOnly and IsDelete are independent booleans; nothing here stops
        /// several of them from being true together.
        /// </summary>
        bool _IsNew;
        public bool IsNew
        {
            get
            {
                return _IsNew;
            }
            set
            {
                _IsNew = value;
            }
        }


        string _HashCodeString;
        public string HashCodeString
        {
            get
            {
                return _HashCodeString;
            }
            set
            {
                _HashCodeString = value;
            }
        }


        bool _UpdateProcessingOnly;
        public bool UpdateProcessingOnly
        {
            get
            {
                return _UpdateProcessingOnly;
            }
            set
            {
                _UpdateProcessingOnly = value;
            }
        }

        bool _IsDelete;
        public bool IsDelete
        {
            get
            {
                return _IsDelete;
            }
            set
            {
                _IsDelete = value;
            }
        }

        /// <summary>
        /// Sets the two flags explicitly; the other flags keep the bool default of false, and the
        /// strings stay null.
        /// </summary>
        public CalendarSyncResponse()
        {
            UpdateProcessingOnly = false;
            IsDelete = false;
        }

        /// <summary>
        /// HasFailed and FailureMessage are set separately, so a reader should not assume the
        /// message is non-null when the flag is true, or null when it is false.
        /// </summary>
        private bool _HasFailed;
        public bool HasFailed
        {
            get
            {
                return _HasFailed;
            }
            set
            {
                _HasFailed = value;
            }
        }

        private string _FailureMessage;
        public string FailureMessage
        {
            get
            {
                return _FailureMessage;
            }
            set
            {
                _FailureMessage = value;
            }
        }
    }

    public class ZALDAZOScheduleItem
    {
        /// <summary>
        /// Starting with an empty list lets callers add recipients at once without a null check;
        /// the setter can still replace it with null.
        /// </summary>
        public ZALDAZOScheduleItem()
        {
            _Recipients = new List<ZALDAZOScheduleRecipient>();
        }

        private int _ScheduleID;
        public int ScheduleID
        {
            get
            {
                return _ScheduleID;
            }
            set
            {
                _ScheduleID = value;
            }
        }

        /// <summary>
        /// An int, not a bool, so any value can be stored; no range is enforced here.
        /// </summary>
        private int _UpdateItem;
        public int UpdateItem
        {
            get
            {
                return _UpdateItem;
            }
            set
            {
                _UpdateItem = value;
            }
        }

        private string _Subject;
        public string Subject
        {
            get
            {
                return _Subject;
            }
            set
            {
                _Subject = value;
            }
        }

        private string _Location;
        public string Location
        {
            get
            {
                return _Location;
            }
            set
            {
                _Location = value;
            }
        }

        private string _Body;
        public string Body
        {
            get
            {
                return _Body;
            }
            set
            {
                _Body = value;
            }
        }

        private string _BodyText;
        public string BodyText
        {
            get
            {
                return _BodyText;
            }
            set
            {
                _BodyText = value;
            }
        }

        /// <summary>
        /// Reminder and ShowAsID are plain integers with no range or unit checked here, and a zero
        /// value looks the same as an unset one.
        /// </summary>
        private int _Reminder;
        public int Reminder
        {
            get
            {
                return _Reminder;
            }
            set
            {
                _Reminder = value;
            }
        }

        private int _ShowAsID;
        public int ShowAsID
        {
            get
            {
                return _ShowAsID;
            }
            set
            {
                _ShowAsID = value;
            }
        }

        /// <summary>
        /// Stored separately from the dates below; nothing adjusts the start or end when this
        /// changes.
        /// </summary>
        private bool _AllDayEvent;
        public bool AllDayEvent
        {
            get
            {
                return _AllDayEvent;
            }
            set
            {
                _AllDayEvent = value;
            }
        }

        /// <summary>
        /// The start has separate date and time fields, and so does the end, and each is a full
        /// DateTime whose unused part is whatever the caller supplied. Nothing here merges them or
        /// checks that the end is not before the start.
        /// </summary>
        private DateTime _StartDate;
        public DateTime StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                _StartDate = value;
            }
        }

        private DateTime _StartTime;
        public DateTime StartTime
        {
            get
            {
                return _StartTime;
            }
            set
            {
                _StartTime = value;
            }
        }

        private DateTime _EndDate;
        public DateTime EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                _EndDate = value;
            }
        }

        private DateTime _EndTime;
        public DateTime EndTime
        {
            get
            {
                return _EndTime;
            }
            set
            {
                _EndTime = value;
            }
        }

        /// <summary>
        /// Null when no pattern is assigned; nothing here creates one.
        /// </summary>
        private ZALDAZORecurrencePattern _RecurrencePattern;
        public ZALDAZORecurrencePattern RecurrencePattern
        {
            get
            {
                return _RecurrencePattern;
            }
            set
            {
                _RecurrencePattern = value;
            }
        }

        private List<ZALDAZOScheduleRecipient> _Recipients;
        public List<ZALDAZOScheduleRecipient> Recipients
        {
            get
            {
                return _Recipients;
            }
            set
            {
                _Recipients = value;
            }
        }

        /// <summary>
        /// Both modification dates are kept side by side, the same pair that CalendarSyncResponse
        /// carries; this class never compares them.
        /// </summary>
        private DateTime _OutlookLastModificationDate;
        public DateTime OutlookLastModificationDate
        {
            get
            {
                return _OutlookLastModificationDate;
            }
            set
            {
                _OutlookLastModificationDate = value;
            }
        }

        private DateTime _ZALDAZOLastModificationDate;
        public DateTime ZALDAZOLastModificationDate
        {
            get
            {
                return _ZALDAZOLastModificationDate;
            }
            set
            {
                _ZALDAZOLastModificationDate = value;
            }
        }

        /// <summary>
        /// A free-form string; no set of allowed values is defined here.
        /// </summary>
        private string _ConflictResolution;
        public string ConflictResolution
        {
            get
            {
                return _ConflictResolution;
            }
            set
            {
                _ConflictResolution = value;
            }
        }

        /// <summary>
        /// HashCodeString and MasterHashCodeString are stored as given; nothing here computes them
        /// or compares them with the response's HashCodeString.
        /// </summary>
        private string _HashCodeString;
        public string HashCodeString
        {
            get
            {
                return _HashCodeString;
            }
            set
            {
                _HashCodeString = value;
            }
        }

        private string _MasterHashCodeString;
        public string MasterHashCodeString
        {
            get
            {
                return _MasterHashCodeString;
            }
            set
            {
                _MasterHashCodeString = value;
            }
        }

        private string _SenderName;
        public string SenderName
        {
            get
            {
                return _SenderName;
            }
            set
            {
                _SenderName = value;
            }
        }

        private string _SenderEmail;
        public string SenderEmail
        {
            get
            {
                return _SenderEmail;
            }
            set
            {
                _SenderEmail = value;
            }
        }

        /// <summary>
        /// EnteredDate and ModifiedDate are separate from the two modification dates above, and no
        /// code here relates the four.
        /// </summary>
        private DateTime _EnteredDate;
        public DateTime EnteredDate
        {
            get
            {
                return _EnteredDate;
            }
            set
            {
                _EnteredDate = value;
            }
        }

        private DateTime _ModifiedDate;
        public DateTime ModifiedDate
        {
            get
            {
                return _ModifiedDate;
            }
            set
            {
                _ModifiedDate = value;
            }
        }
    }

    public class ZALDAZOScheduleRecipient
    {
        /// <summary>
        /// Recipient address and display name are both unchecked strings that start null.
        /// </summary>
        private string _EmailAddress;
        public string EmailAddress
        {
            get
            {
                return _EmailAddress;
            }
            set
            {
                _EmailAddress = value;
            }
        }

        private string _Name;
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
    }
}
