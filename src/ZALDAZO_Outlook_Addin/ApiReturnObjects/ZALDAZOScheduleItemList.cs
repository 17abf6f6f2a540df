using System;
using System.Collections.Generic;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    public class ZALDAZOScheduleItemList
    {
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

        public CalendarSyncResponse()
        {
            UpdateProcessingOnly = false;
            IsDelete = false;
        }
    }
}
