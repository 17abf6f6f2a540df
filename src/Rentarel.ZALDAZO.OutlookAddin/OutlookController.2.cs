using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;
using System.Windows;
using System.IO.Compression;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Office = Microsoft.Office.Interop.Outlook;
using Redemption;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    public static partial class OutlookController
    {
        public static void ConvertToRDORecurrencePattern(ZALDAZORecurrencePattern rec_pattern, ref RDORecurrencePattern empty_rdo_pattern)
        {
            try {
                //Start of requirement validation
                if(empty_rdo_pattern!=null)
                {
                    if(rec_pattern!=null)
                    {
                        if(rec_pattern.Recurrence)
                        {
                            //Start of setting recurrence type
                            if(rec_pattern.DailyRecurrence)
                            {
                                empty_rdo_pattern.RecurrenceType = rdoRecurrenceType.olRecursDaily;

                                if(rec_pattern.EveryWeekDay)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 62;
                                }
                                else
                                {
                                    empty_rdo_pattern.Interval = rec_pattern.IntervalDays;
                                }
                            }
                            else if(rec_pattern.WeeklyRecurrence)
                            {
                                empty_rdo_pattern.RecurrenceType = rdoRecurrenceType.olRecursWeekly;
                                empty_rdo_pattern.Interval = rec_pattern.IntervalWeeks;
                                
                                int val = 0;
                                if(rec_pattern.OnSaturday)
                                {
                                    val = val + 64;
                                }
                                if(rec_pattern.OnFriday)
                                {
                                    val = val + 32;
                                }
                                if(rec_pattern.OnThursday)
                                {
                                    val = val + 16;
                                }
                                if(rec_pattern.OnWednesday)
                                {
                                    val = val + 8;
                                }
                                if(rec_pattern.OnTuesday)
                                {
                                    val = val + 4;
                                }
                                if(rec_pattern.OnMonday)
                                {
                                    val = val + 2;
                                }
                                if(rec_pattern.OnSunday)
                                {
                                    val = val + 1;
                                }

                                empty_rdo_pattern.DayOfWeekMask = val;
                            }
                            else if(rec_pattern.MonthlyRecurrence && rec_pattern.BySpecificDay)
                            {
                                empty_rdo_pattern.RecurrenceType = rdoRecurrenceType.olRecursMonthly;
                                empty_rdo_pattern.Interval = rec_pattern.IntervalMonths;
                                empty_rdo_pattern.DayOfMonth = rec_pattern.OnWhichDay;
                            }
                            else if(rec_pattern.MonthlyRecurrence && rec_pattern.SequenceID > 0)
                            {
                                empty_rdo_pattern.RecurrenceType = rdoRecurrenceType.olRecursMonthNth;
                                empty_rdo_pattern.Interval = rec_pattern.IntervalMonths;
                                empty_rdo_pattern.Instance = rec_pattern.SequenceID;

                                if(rec_pattern.DayID==1)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 127;
                                }
                                if (rec_pattern.DayID == 2)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 62;
                                }
                                if (rec_pattern.DayID == 3)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 65;
                                }
                                if (rec_pattern.DayID == 4)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 2;
                                }
                                if (rec_pattern.DayID == 5)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 4;
                                }
                                if (rec_pattern.DayID == 6)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 8;
                                }
                                if (rec_pattern.DayID == 7)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 16;
                                }
                                if (rec_pattern.DayID == 8)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 32;
                                }
                                if (rec_pattern.DayID == 9)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 64;
                                }
                                if (rec_pattern.DayID == 10)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 1;
                                }
                            }
                            else if(rec_pattern.YearlyRecurrence && rec_pattern.BySpecificDay)
                            {
                                empty_rdo_pattern.RecurrenceType = rdoRecurrenceType.olRecursYearly;
                                empty_rdo_pattern.MonthOfYear = rec_pattern.MonthID;
                                empty_rdo_pattern.DayOfMonth = rec_pattern.OnWhichDay;
                            }
                            else if(rec_pattern.YearlyRecurrence && rec_pattern.SequenceID > 0)
                            {
                                empty_rdo_pattern.RecurrenceType = rdoRecurrenceType.olRecursYearNth;
                                empty_rdo_pattern.Instance = rec_pattern.SequenceID;

                                if (rec_pattern.DayID == 1)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 127;
                                }
                                if (rec_pattern.DayID == 2)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 62;
                                }
                                if (rec_pattern.DayID == 3)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 65;
                                }
                                if (rec_pattern.DayID == 4)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 2;
                                }
                                if (rec_pattern.DayID == 5)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 4;
                                }
                                if (rec_pattern.DayID == 6)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 8;
                                }
                                if (rec_pattern.DayID == 7)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 16;
                                }
                                if (rec_pattern.DayID == 8)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 32;
                                }
                                if (rec_pattern.DayID == 9)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 64;
                                }
                                if (rec_pattern.DayID == 10)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 1;
                                }

                                empty_rdo_pattern.MonthOfYear = rec_pattern.MonthID;
                            }
                            //End of setting recurrence type

                            //Start of setting number of occurrences
                            if(rec_pattern.NumberOfOccurrences > 0)
                            {
                                empty_rdo_pattern.PatternEndKind = rdoRecurrenceEndKind.rekEndAfterOccurrences;
                                empty_rdo_pattern.Occurrences = rec_pattern.NumberOfOccurrences;
                            }
                            else if(rec_pattern.EndByDate)
                            {
                                empty_rdo_pattern.PatternEndKind = rdoRecurrenceEndKind.rekEndByDate;
                            }
                            else if(rec_pattern.NoEndDate)
                            {
                                empty_rdo_pattern.PatternEndKind = rdoRecurrenceEndKind.rekNoEndDate;
                            }
                            //End of setting number of occurrences
                        }
                    }
                }
                //End of requirement validation
            }
            catch (System.Exception ex)
            {
                LogFileEntry log_file_entry = new LogFileEntry();
                log_file_entry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        log_file_entry.ExceptionName = ex.GetType().Name;
                    }
                    finally
                    {

                    }
                    log_file_entry.ExceptionMessage = ex.Message;
                    log_file_entry.StackTrace = ex.StackTrace;
                }
                else
                {
                    log_file_entry.ExceptionName = "Exception object is null";
                }
                log_file_entry.CustomMessage = "Caused during OutlookController.ConvertToRDORecurrencePattern";
                LogFile.WriteToLogFile(log_file_entry);
            }
        }

        public static ZALDAZORecurrencePattern ConvertToZALDAZORecurrencePattern(RDORecurrencePattern rec_pattern)
        {
            ZALDAZORecurrencePattern result = new ZALDAZORecurrencePattern();
            try
            {
                if (rec_pattern != null)
                {
                    result.Recurrence = true;

                    //Start of setting recurrence type
                    if (rec_pattern.RecurrenceType == rdoRecurrenceType.olRecursDaily)
                    {
                        result.DailyRecurrence = true;
                        if (rec_pattern.DayOfWeekMask == 62)
                        {
                            result.EveryWeekDay = true;
                        }
                        else
                        {
                            result.IntervalDays = rec_pattern.Interval;
                        }
                    }
                    else if (rec_pattern.RecurrenceType == rdoRecurrenceType.olRecursWeekly)
                    {
                        result.WeeklyRecurrence = true;
                        result.IntervalWeeks = rec_pattern.Interval;

                        /*
                         //Source on DayID
                         http://msdn.microsoft.com/en-us/library/office/microsoft.office.interop.outlook.recurrencestate(v=office.14).
                         aspx
                         */
                        int val = rec_pattern.DayOfWeekMask;
                        if (val >= 64)
                        {
                            result.OnSaturday = true;
                            val = val - 64;
                        }
                        if (val >= 32)
                        {
                            result.OnFriday = true;
                            val = val - 32;
                        }
                        if (val >= 16)
                        {
                            result.OnThursday = true;
                            val = val - 16;
                        }
                        if (val >= 8)
                        {
                            result.OnWednesday = true;
                            val = val - 8;
                        }
                        if (val >= 4)
                        {
                            result.OnTuesday = true;
                            val = val - 4;
                        }
                        if (val >= 2)
                        {
                            result.OnMonday = true;
                            val = val - 2;
                        }
                        if (val >= 1)
                        {
                            result.OnSunday = true;
                            val = val - 1;
                        }
                    }
                    else if (rec_pattern.RecurrenceType == rdoRecurrenceType.olRecursMonthly)
                    {
                        result.MonthlyRecurrence = true;
                        result.IntervalMonths = rec_pattern.Interval;
                        result.BySpecificDay = true;
                        result.OnWhichDay = rec_pattern.DayOfMonth;
                    }
                    else if (rec_pattern.RecurrenceType == rdoRecurrenceType.olRecursMonthNth)
                    {
                        result.MonthlyRecurrence = true;
                        result.IntervalMonths = rec_pattern.Interval;
                        if (rec_pattern.Instance > 0)
                        {
                            result.SequenceID = rec_pattern.Instance;

                            /*
                             //Source on DayID
                             http://msdn.microsoft.com/en-us/library/office/microsoft.office.interop.outlook.recurrencestate(v=office.14).
                             aspx
                             */
                            if (rec_pattern.DayOfWeekMask == 127)
                            {
                                result.DayID = 1;
                            }
                            else if (rec_pattern.DayOfWeekMask == 62)
                            {
                                result.DayID = 2;
                            }
                            else if (rec_pattern.DayOfWeekMask == 65)
                            {
                                result.DayID = 3;
                            }
                            else if (rec_pattern.DayOfWeekMask == 2)
                            {
                                result.DayID = 4;
                            }
                            else if (rec_pattern.DayOfWeekMask == 4)
                            {
                                result.DayID = 5;
                            }
                            else if (rec_pattern.DayOfWeekMask == 8)
                            {
                                result.DayID = 6;
                            }
                            else if (rec_pattern.DayOfWeekMask == 16)
                            {
                                result.DayID = 7;
                            }
                            else if (rec_pattern.DayOfWeekMask == 32)
                            {
                                result.DayID = 8;
                            }
                            else if (rec_pattern.DayOfWeekMask == 64)
                            {
                                result.DayID = 9;
                            }
                            else if (rec_pattern.DayOfWeekMask == 1)
                            {
                                result.DayID = 10;
                            }
                        }
                    }
                    else if (rec_pattern.RecurrenceType == rdoRecurrenceType.olRecursYearly)
                    {
                        result.YearlyRecurrence = true;
                        result.MonthID = rec_pattern.MonthOfYear;
                        result.BySpecificDay = true;
                        result.OnWhichDay = rec_pattern.DayOfMonth;
                    }
                    else if (rec_pattern.RecurrenceType == rdoRecurrenceType.olRecursYearNth)
                    {
                        result.YearlyRecurrence = true;
                        result.SequenceID = rec_pattern.Instance;

                        /*
                         //Source on DayID
                         http://msdn.microsoft.com/en-us/library/office/microsoft.office.interop.outlook.recurrencestate(v=office.14).
                         aspx
                         */
                        if (rec_pattern.DayOfWeekMask == 127)
                        {
                            result.DayID = 1;
                        }
                        else if (rec_pattern.DayOfWeekMask == 62)
                        {
                            result.DayID = 2;
                        }
                        else if (rec_pattern.DayOfWeekMask == 65)
                        {
                            result.DayID = 3;
                        }
                        else if (rec_pattern.DayOfWeekMask == 2)
                        {
                            result.DayID = 4;
                        }
                        else if (rec_pattern.DayOfWeekMask == 4)
                        {
                            result.DayID = 5;
                        }
                        else if (rec_pattern.DayOfWeekMask == 8)
                        {
                            result.DayID = 6;
                        }
                        else if (rec_pattern.DayOfWeekMask == 16)
                        {
                            result.DayID = 7;
                        }
                        else if (rec_pattern.DayOfWeekMask == 32)
                        {
                            result.DayID = 8;
                        }
                        else if (rec_pattern.DayOfWeekMask == 64)
                        {
                            result.DayID = 9;
                        }
                        else if (rec_pattern.DayOfWeekMask == 1)
                        {
                            result.DayID = 10;
                        }

                        result.MonthID = rec_pattern.MonthOfYear;
                    }
                    //End of setting recurrence type

                    //Start of setting number of occurrences
                    if (rec_pattern.PatternEndKind == rdoRecurrenceEndKind.rekEndAfterOccurrences)
                    {
                        result.NumberOfOccurrences = rec_pattern.Occurrences;
                    }
                    else if (rec_pattern.PatternEndKind == rdoRecurrenceEndKind.rekEndByDate)
                    {
                        result.EndByDate = true;
                    }
                    else if (rec_pattern.PatternEndKind == rdoRecurrenceEndKind.rekNoEndDate)
                    {
                        result.NoEndDate = true;
                    }
                    //End of setting number of occurrences
                }
            }
            catch (System.Exception ex)
            {
                LogFileEntry log_file_entry = new LogFileEntry();
                log_file_entry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        log_file_entry.ExceptionName = ex.GetType().Name;
                    }
                    finally
                    {

                    }
                    log_file_entry.ExceptionMessage = ex.Message;
                    log_file_entry.StackTrace = ex.StackTrace;
                }
                else
                {
                    log_file_entry.ExceptionName = "Exception object is null";
                }
                log_file_entry.CustomMessage = "Caused during OutlookController.ConvertToZALDAZORecurrencePattern";
                LogFile.WriteToLogFile(log_file_entry);
            }
            finally
            {

            }

            return result;
        }

        public static string GenerateOutlookScheduleHashCodeString(RDOAppointmentItem ra, MSOServiceAccess sa)
        {
            RDORecurrencePattern rec_pattern = null;
            RDORecipients recipients = null;
            string hash_code_string = "";

            if (ra != null)
            {
                try
                {
                    //Start of getting important details about the current schedule
                    recipients = ra.Recipients;
                    List<string> recipients_SMTP_addresses = RDOGetRecipientsSMTPAddresses(recipients);
                    ZALDAZORecurrencePattern zaldazo_recur_pattern = new ZALDAZORecurrencePattern();
                    string body = "";
                    string text_body = "";
                    int reminder = 0;
                    int busy_status = -1;
                    if (!String.IsNullOrEmpty(ra.Body))
                    {
                        if (!String.IsNullOrEmpty(ra.Body.Trim()))
                        {
                            body = ra.HTMLBody;
                            text_body = ra.Body;
                        }
                    }
                    if (ra.ReminderSet)
                    {
                        reminder = ra.ReminderMinutesBeforeStart;
                    }
                    busy_status = (int)ra.BusyStatus;
                    //End of getting important details about the current schedule

                    //Start of initialising ZALDAZO schedule object
                    ZALDAZOScheduleItem schedule_item = new ZALDAZOScheduleItem();
                    schedule_item.Subject = ra.Subject;
                    if (!String.IsNullOrEmpty(schedule_item.Subject))
                    {
                        if (schedule_item.Subject.Length >= 199)
                        {
                            schedule_item.Subject = schedule_item.Subject.Substring(0, 198);
                        }
                    }
                    schedule_item.Location = ra.Location;
                    if (!String.IsNullOrEmpty(schedule_item.Location))
                    {
                        if (schedule_item.Location.Length >= 199)
                        {
                            schedule_item.Location = schedule_item.Location.Substring(0, 198);
                        }
                    }
                    schedule_item.Body = body;
                    schedule_item.BodyText = text_body;
                    schedule_item.Reminder = reminder;
                    switch (busy_status)
                    {
                        case 0:
                            schedule_item.ShowAsID = 1;
                            break;
                        case 1:
                            schedule_item.ShowAsID = 4;
                            break;
                        case 2:
                            schedule_item.ShowAsID = 2;
                            break;
                        case 3:
                            schedule_item.ShowAsID = 3;
                            break;
                    }
                    //End of initialising ZALDAZO schedule object

                    foreach (string e in recipients_SMTP_addresses[0].Split(','))
                    {
                        if(!String.IsNullOrEmpty(e.Trim()))
                        {
                            if(schedule_item.Recipients.Any(x=>x.EmailAddress==e.Trim()) == false)
                            {
                                ZALDAZOScheduleRecipient sr = new ZALDAZOScheduleRecipient();
                                sr.EmailAddress = e.Trim();
                                sr.Name = "";
                                schedule_item.Recipients.Add(sr);
                            }
                        }
                    }

                    foreach (string e in recipients_SMTP_addresses[1].Split(','))
                    {
                        if(!String.IsNullOrEmpty(e.Trim()))
                        {
                            if(schedule_item.Recipients.Any(x=>x.EmailAddress==e.Trim()) == false)
                            {
                                ZALDAZOScheduleRecipient sr = new ZALDAZOScheduleRecipient();
                                sr.EmailAddress = e.Trim();
                                sr.Name = "";
                                schedule_item.Recipients.Add(sr);
                            }
                        }
                    }

                    foreach (string e in recipients_SMTP_addresses[2].Split(','))
                    {
                        if (!String.IsNullOrEmpty(e.Trim()))
                        {
                            if (schedule_item.Recipients.Any(x => x.EmailAddress == e.Trim()) == false)
                            {
                                ZALDAZOScheduleRecipient sr = new ZALDAZOScheduleRecipient();
                                sr.EmailAddress = e.Trim();
                                sr.Name = "";
                                schedule_item.Recipients.Add(sr);
                            }
                        }
                    }

                    if (schedule_item.Recipients.Count == 0 || schedule_item.Recipients.Any(x => x.EmailAddress == sa.ZaldazoUsername.Trim()) == false)
                    {
                        ZALDAZOScheduleRecipient sr = new ZALDAZOScheduleRecipient();
                        sr.EmailAddress = sa.ZaldazoUsername.Trim();
                        sr.Name = "";
                        schedule_item.Recipients.Add(sr);
                    }

                    schedule_item.AllDayEvent = ra.AllDayEvent;
                    if (ra.IsRecurring)
                    {
                        /*
                         * Outlook does not have precise start and end datetime
                         * values because it is a recurring schedule since PatternStartDate and PatternEndDate are left out 
                         * for the calculations.
                         * 
                         * The end result of the code below will produce a more precise datetime values after taking into account
                         * the PatternStartDate and PatternEndDate from RDORecurrencePattern class
                        */

                        rec_pattern = ra.GetRecurrencePattern();
                        zaldazo_recur_pattern = ConvertToZALDAZORecurrencePattern(rec_pattern);
                        DateTime end = new DateTime(rec_pattern.PatternEndDate.Year, rec_pattern.PatternEndDate.Month,
                        rec_pattern.PatternEndDate.Day, ra.End.Hour,
                        ra.End.Minute, ra.End.Second);
                        DateTime start = new DateTime(rec_pattern.PatternStartDate.Year,
                            rec_pattern.PatternStartDate.Month, rec_pattern.PatternStartDate.Day, ra.Start.Hour,
                            ra.Start.Minute, ra.Start.Second);
                        schedule_item.StartDate = start;
                        schedule_item.EndDate = end;
                        schedule_item.StartTime = start;
                        schedule_item.EndTime = end;
                        schedule_item.RecurrencePattern = zaldazo_recur_pattern;
                        string schedule_json = JsonConvert.SerializeObject(schedule_item);
                        hash_code_string =
                            sa.Service.GenerateScheduleHashCodeStringOutlook(sa.ZaldazoUserID, schedule_json);
                    }
                    else
                    {
                        schedule_item.StartDate = ra.Start;
                        schedule_item.EndDate = ra.End;
                        schedule_item.StartTime = ra.Start;
                        schedule_item.EndTime = ra.End;
                        string schedule_json = JsonConvert.SerializeObject(schedule_item);
                        hash_code_string =
                            sa.Service.GenerateScheduleHashCodeStringOutlook(sa.ZaldazoUserID, schedule_json);
                    }
                }
                finally
                {
                    if (recipients != null)
                    {
                        Marshal.ReleaseComObject(recipients);
                        recipients = null;
                    }
                    if (rec_pattern != null)
                    {
                        Marshal.ReleaseComObject(rec_pattern);
                        rec_pattern = null;
                    }
                }
            }

            return hash_code_string;
        }

        private static void GetFolders(Office.Folder folder, Office.Folder root, ref List<string> folderList, ref List<string> skipFolderList)
        {
            if (!skipFolderList.Contains(folder.EntryID))
            {
                if (folder.Folders.Count == 0 && folder.EntryID != root.EntryID)
                {
                    folderList.Add(folder.EntryID);
                    return;
                }
                else
                {
                    if (folder.EntryID != root.EntryID)
                    {
                        folderList.Add(folder.EntryID);
                    }

                    foreach (Office.Folder f in folder.Folders)
                    {
                        GetFolders(f, root, ref folderList, ref skipFolderList);
                    }
                }
            }
        }

        private static void RDOGetFolders(RDOFolder folder, RDOFolder root, ref List<string> folderList, ref List<string> skipFolderList)
        {
            if (!skipFolderList.Contains(folder.EntryID))
            {
                if (folder.Folders.Count == 0 && folder.EntryID != root.EntryID)
                {
                    folderList.Add(folder.EntryID);
                    return;
                }
                else
                {
                    if (folder.EntryID != root.EntryID)
                    {
                        folderList.Add(folder.EntryID);
                    }

                    RDOFolders folders = folder.Folders;
                    for (int i = 1; i <= folders.Count; i++)
                    {
                        RDOFolder f = folders[i];
                        RDOGetFolders(f, root, ref folderList, ref skipFolderList);
                        if (f != null)
                        {
                            Marshal.ReleaseComObject(f);
                            f = null;
                        }
                    }
                    if (folders != null)
                    {
                        Marshal.ReleaseComObject(folders);
                        folders = null;
                    }
                }
            }
        }
    }
}
