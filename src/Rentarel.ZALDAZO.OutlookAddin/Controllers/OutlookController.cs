using Microsoft.Office.Interop.Outlook;
using Rentarel.ZALDAZO.OutlookAddin.MSOServ;
using Newtonsoft.Json;
using Redemption;
using System;
using System.Collections.Generic;
using System.Linq;
using Outl = Microsoft.Office.Interop.Outlook;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// The controller class for Outlook tasks and calendar.
    /// </summary>
    public static partial class OutlookController
    {               
        /// <summary>
        /// Syncronizes an RDO Outlook appointment item with ZALDAZO. 
        /// This method is called when a new appointment is detected in the Outlook Calendar
        /// and when an appointment item is saved. This avoids all the unnecessary checking
        /// in the OutlookSyncCalendar method.
        /// -------------------------------------------
        /// Return codes 
        /// ------------------------
        /// "0" - Ignored
        /// "1" - Added
        /// "2" - No Change
        /// "3" - Updated
        /// "4" - Deleted
        /// "5" - ZALDAZOChange
        /// "6" - No Synch Change
        /// </summary>
        public static string RDOSyncAppointment(RDOAppointmentItem ra, bool update = false, bool delete = false)
        {
            string returncode = "0";

            if (ra != null)
            {
                RDOUserProperties rdoUserProperties = null;
                RDOUserProperty userPropSCHID = null;
                RDORecurrencePattern objPattern = null;
                RDOUserProperty propOriginalOutlookSchedule = null;
                RDOUserProperty propLastModTime = null;

                try
                {
                    MSOServiceAccess sa = new MSOServiceAccess();

                    rdoUserProperties = (RDOUserProperties)ra.UserProperties;

                    userPropSCHID = rdoUserProperties["ZALDAZOScheduleID"];

                    if ((userPropSCHID == null) && (!delete))
                    {
                        // SCHEDULE ITEM IS NOT IN SYNCH 
                        // ADD SCHEDULE ITEM TO ZALDAZO AND UPDATE RDO USER PROPERTIES

                        List<string> emailaddress = RDOGetRecipientsSMTPAddresses(ra.Recipients);
                        string curaprimaryemail = (string)ra["http://schemas.microsoft.com/mapi/proptag/0x1035001F"];

                        ZALDAZORecurrencePattern CURAschedRecurr = new ZALDAZORecurrencePattern();

                        string repjsonresult = "";

                        string description = "";
                        string textdescription = "";
                        int reminderMins = 0;
                        int importanceId = -1;
                        bool isSchedMeeting = false;

                        if (!string.IsNullOrEmpty(ra.Body))
                        {
                            if (!string.IsNullOrEmpty(ra.Body.Trim()))
                            {
                                description = ra.HTMLBody;
                                textdescription = ra.Body;
                            }
                        }

                        if (ra.ReminderSet)
                        {
                            reminderMins = ra.ReminderMinutesBeforeStart;
                        }

                        importanceId = (int)ra.BusyStatus;
                        if (ra.MeetingStatus == rdoMeetingStatus.olMeeting)
                        {
                            isSchedMeeting = true;
                        }

                        ZALDAZOScheduleItem CURAschedItemDetails = new ZALDAZOScheduleItem();

                        CURAschedItemDetails.Subject = ra.Subject;
                        if (!string.IsNullOrEmpty(CURAschedItemDetails.Subject) && CURAschedItemDetails.Subject.Length >= 199)
                        {
                            CURAschedItemDetails.Subject = CURAschedItemDetails.Subject.Substring(0, 198);
                        }

                        CURAschedItemDetails.Location = ra.Location;
                        if (!string.IsNullOrEmpty(CURAschedItemDetails.Location) && CURAschedItemDetails.Location.Length >= 199)
                        {
                            CURAschedItemDetails.Location = CURAschedItemDetails.Location.Substring(0, 198);
                        }

                        CURAschedItemDetails.Body = description;
                        CURAschedItemDetails.BodyText = textdescription;
                        CURAschedItemDetails.Reminder = reminderMins;

                        switch (importanceId)
                        {
                            case 0:
                                CURAschedItemDetails.ShowAsID = 1;
                                break;

                            case 1:
                                CURAschedItemDetails.ShowAsID = 4;
                                break;

                            case 2:
                                CURAschedItemDetails.ShowAsID = 2;
                                break;

                            case 3:
                                CURAschedItemDetails.ShowAsID = 3;
                                break;
                        }

                        string[] tostr = emailaddress[0].Split(',');

                        foreach (string to in tostr)
                        {
                            if ((!string.IsNullOrEmpty(to.Trim())) && !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == to.Trim().ToLower()))
                            {
                                ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                                rep.EmailAddress = to.Trim();
                                rep.Name = "";

                                CURAschedItemDetails.Recipients.Add(rep);
                            }
                        }

                        string[] cctostr = emailaddress[1].Split(',');
                        foreach (string cc in cctostr)
                        {
                            if ((!string.IsNullOrEmpty(cc.Trim())) && !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == cc.Trim().ToLower()))
                            {
                                ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                                rep.EmailAddress = cc.Trim();
                                rep.Name = "";

                                CURAschedItemDetails.Recipients.Add(rep);
                            }
                        }

                        string[] bccstr = emailaddress[2].Split(',');
                        foreach (string bcc in bccstr)
                        {
                            if ((!string.IsNullOrEmpty(bcc.Trim())) && !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == bcc.Trim().ToLower()))
                            {
                                ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                                rep.EmailAddress = bcc.Trim();
                                rep.Name = "";

                                CURAschedItemDetails.Recipients.Add(rep);
                            }
                        }
                        if (CURAschedItemDetails.Recipients.Count == 0 || !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == sa.ZaldazoUsername.ToLower()))
                        {
                            ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                            rep.EmailAddress = sa.ZaldazoUsername.Trim();
                            rep.Name = "";

                            CURAschedItemDetails.Recipients.Add(rep);
                        }

                        CURAschedItemDetails.AllDayEvent = ra.AllDayEvent;

                        if (ra.IsRecurring)
                        {
                            //Schedule is recurring

                            objPattern = ra.GetRecurrencePattern();
                            CURAschedRecurr = ConvertToZALDAZORecurrencePattern(objPattern);
                            var recPatternEndTime = new DateTime(objPattern.PatternEndDate.Year, objPattern.PatternEndDate.Month, objPattern.PatternEndDate.Day, ra.End.Hour, ra.End.Minute, ra.End.Second);
                            var recPatternStartTime = new DateTime(objPattern.PatternStartDate.Year, objPattern.PatternStartDate.Month, objPattern.PatternStartDate.Day, ra.Start.Hour, ra.Start.Minute, ra.Start.Second);
                            CURAschedItemDetails.StartDate = recPatternStartTime;
                            CURAschedItemDetails.EndDate = recPatternEndTime;
                            CURAschedItemDetails.StartTime = recPatternStartTime;
                            CURAschedItemDetails.EndTime = recPatternEndTime;
                            CURAschedItemDetails.RecurrencePattern = CURAschedRecurr;

                            if (CURAschedItemDetails.StartDate.Date < DateTime.Now.Date)
                            {
                                CURAschedItemDetails.Reminder = 0;
                            }
                            string jsontosend = JsonConvert.SerializeObject(CURAschedItemDetails);
                            repjsonresult = sa.Service.SyncCalendarItem(sa.ZaldazoUserID, isSchedMeeting, curaprimaryemail, jsontosend);
                        }
                        else
                        {
                            CURAschedItemDetails.StartDate = ra.Start;
                            CURAschedItemDetails.EndDate = ra.End;
                            CURAschedItemDetails.StartTime = ra.Start;
                            CURAschedItemDetails.EndTime = ra.End;
                            if (CURAschedItemDetails.StartDate < DateTime.Now)
                            {
                                CURAschedItemDetails.Reminder = 0;
                            }
                            string jsontosend = JsonConvert.SerializeObject(CURAschedItemDetails);
                            repjsonresult = sa.Service.SyncCalendarItem(sa.ZaldazoUserID, isSchedMeeting, curaprimaryemail, jsontosend);
                        }


                        if (!string.IsNullOrEmpty(repjsonresult))
                        {
                            returncode = "1";

                            CalendarSyncResponse sresp = JsonConvert.DeserializeObject
                            <CalendarSyncResponse>(repjsonresult);

                            userPropSCHID = rdoUserProperties.Add("ZALDAZOScheduleID", rdoUserPropertyType.olText, true, System.Reflection.Missing.Value);
                            userPropSCHID.Value = sresp.ScheduleID.ToString();

                            propOriginalOutlookSchedule = rdoUserProperties.Add("ZALDAZOOriginalOutlookSchedule", rdoUserPropertyType.olText, true, System.Reflection.Missing.Value);
                            propOriginalOutlookSchedule.Value = "1";

                            propLastModTime = rdoUserProperties.Add("ZALDAZOModifiedTime", rdoUserPropertyType.olDateTime, true, System.Reflection.Missing.Value);
                            propLastModTime.Value = sresp.ZALDAZOLastModificationDate;

                            returncode = returncode + ';' + sresp.HashCodeString;

                            ra.Save();

                            System.Diagnostics.Debug.WriteLine("Added new calendar in ZALDAZO. SID: {0}, Subject: {1}", repjsonresult.ToString(), ra.Subject);
                        }
                    }
                    else if ((userPropSCHID != null) && (update != false) && (!delete))
                    {
                        List<string> emailaddress = RDOGetRecipientsSMTPAddresses(ra.Recipients);

                        if (!string.IsNullOrEmpty(userPropSCHID.Value))
                        {
                            string CURAscheduleid = (string)userPropSCHID.Value;

                            ZALDAZORecurrencePattern CURAschedRecurr = new ZALDAZORecurrencePattern();
                            string repjsonresult = "";
                            string description = "";
                            string textdescription = "";
                            int reminderMins = 0;
                            int importanceId = -1;
                            bool isSchedMeeting = false;

                            if (!string.IsNullOrEmpty(ra.Body))
                            {
                                if (!string.IsNullOrEmpty(ra.Body.Trim()))
                                {
                                    description = ra.HTMLBody;
                                    textdescription = ra.Body;
                                }
                            }

                            if (ra.ReminderSet)
                            {
                                reminderMins = ra.ReminderMinutesBeforeStart;
                            }

                            importanceId = (int)ra.BusyStatus;

                            propOriginalOutlookSchedule = rdoUserProperties["ZALDAZOOriginalOutlookSchedule"];

                            if (propOriginalOutlookSchedule != null && !string.IsNullOrEmpty(propOriginalOutlookSchedule.Value))
                            {
                                if (ra.MeetingStatus == rdoMeetingStatus.olMeeting)
                                {
                                    isSchedMeeting = true;
                                }
                            }

                            propLastModTime = rdoUserProperties["ZALDAZOModifiedTime"];

                            System.Diagnostics.Debug.WriteLine("ScheduleID: " + CURAscheduleid + " -- LastModTime: " + ra.LastModificationTime.ToUniversalTime().ToString());

                            ZALDAZOScheduleItem CURAschedItemDetails = new ZALDAZOScheduleItem();

                            CURAschedItemDetails.Subject = ra.Subject;
                            if (!string.IsNullOrEmpty(CURAschedItemDetails.Subject) && CURAschedItemDetails.Subject.Length >= 199)
                            {
                                CURAschedItemDetails.Subject = CURAschedItemDetails.Subject.Substring(0, 198);
                            }

                            CURAschedItemDetails.Location = ra.Location;
                            if (!string.IsNullOrEmpty(CURAschedItemDetails.Location) && CURAschedItemDetails.Location.Length >= 199)
                            {
                                CURAschedItemDetails.Location = CURAschedItemDetails.Location.Substring(0, 198);
                            }

                            CURAschedItemDetails.Body = description;
                            CURAschedItemDetails.BodyText = textdescription;
                            CURAschedItemDetails.Reminder = reminderMins;
                            CURAschedItemDetails.ScheduleID = Convert.ToInt32(CURAscheduleid);

                            switch (importanceId)
                            {
                                case 0:
                                    CURAschedItemDetails.ShowAsID = 1;
                                    break;

                                case 1:
                                    CURAschedItemDetails.ShowAsID = 4;
                                    break;

                                case 2:
                                    CURAschedItemDetails.ShowAsID = 2;
                                    break;

                                case 3:
                                    CURAschedItemDetails.ShowAsID = 3;
                                    break;
                            }

                            string[] tostr = emailaddress[0].Split(',');
                            foreach (string to in tostr)
                            {
                                if ((!string.IsNullOrEmpty(to.Trim())) && !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == to.Trim().ToLower()))
                                {
                                    ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                                    rep.EmailAddress = to.Trim();
                                    rep.Name = "";

                                    CURAschedItemDetails.Recipients.Add(rep);
                                }
                            }

                            string[] cctostr = emailaddress[1].Split(',');
                            foreach (string cc in cctostr)
                            {
                                if ((!string.IsNullOrEmpty(cc.Trim())) && !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == cc.Trim().ToLower()))
                                {
                                    ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                                    rep.EmailAddress = cc.Trim();
                                    rep.Name = "";

                                    CURAschedItemDetails.Recipients.Add(rep);
                                }
                            }

                            string[] bccstr = emailaddress[2].Split(',');
                            foreach (string bcc in bccstr)
                            {
                                if ((!string.IsNullOrEmpty(bcc.Trim())) && !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == bcc.Trim().ToLower()))
                                {
                                    ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                                    rep.EmailAddress = bcc.Trim();
                                    rep.Name = "";

                                    CURAschedItemDetails.Recipients.Add(rep);
                                }
                            }

                            if (CURAschedItemDetails.Recipients.Count == 0 || !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == sa.ZaldazoUsername.ToLower()))
                            {
                                ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                                rep.EmailAddress = sa.ZaldazoUsername.Trim();
                                rep.Name = "";

                                CURAschedItemDetails.Recipients.Add(rep);
                            }

                            CURAschedItemDetails.AllDayEvent = ra.AllDayEvent;
                            CURAschedItemDetails.OutlookLastModificationDate = ra.LastModificationTime.ToUniversalTime();
                            CURAschedItemDetails.ConflictResolution = ((int)sa.ConflictResolution).ToString();

                            if (propLastModTime != null)
                            {
                                CURAschedItemDetails.ZALDAZOLastModificationDate = propLastModTime.Value;

                                if (ra.IsRecurring)
                                {
                                    objPattern = ra.GetRecurrencePattern();
                                    CURAschedRecurr = ConvertToZALDAZORecurrencePattern(objPattern);

                                    string jsonschedrecurr = JsonConvert.SerializeObject(CURAschedRecurr);
                                    var recPatternEndTime = new DateTime(objPattern.PatternEndDate.Year,
                                        objPattern.PatternEndDate.Month, objPattern.PatternEndDate.Day, ra.End.Hour, ra.End.Minute,
                                        ra.End.Second);
                                    var recPatternStartTime = new DateTime(objPattern.PatternStartDate.Year,
                                        objPattern.PatternStartDate.Month, objPattern.PatternStartDate.Day, ra.Start.Hour,
                                        ra.Start.Minute, ra.Start.Second);
                                    CURAschedItemDetails.StartDate = recPatternStartTime;
                                    CURAschedItemDetails.EndDate = recPatternEndTime;
                                    CURAschedItemDetails.StartTime = recPatternStartTime;
                                    CURAschedItemDetails.EndTime = recPatternEndTime;
                                    CURAschedItemDetails.RecurrencePattern = CURAschedRecurr;

                                    string jsontosend = JsonConvert.SerializeObject(CURAschedItemDetails);
                                    repjsonresult = sa.Service.UpdateCalendarItem(sa.ZaldazoUserID, isSchedMeeting, jsontosend);
                                }
                                else
                                {
                                    CURAschedItemDetails.StartDate = ra.Start;
                                    CURAschedItemDetails.EndDate = ra.End;
                                    CURAschedItemDetails.StartTime = ra.Start;
                                    CURAschedItemDetails.EndTime = ra.End;
                                    string jsontosend = JsonConvert.SerializeObject(CURAschedItemDetails);
                                    repjsonresult = sa.Service.UpdateCalendarItem(sa.ZaldazoUserID, isSchedMeeting, jsontosend);
                                }

                                if ((!string.IsNullOrEmpty(repjsonresult)) && (repjsonresult == "Error"))
                                {
                                    ra.Save();
                                }
                                else if ((!string.IsNullOrEmpty(repjsonresult)) && (repjsonresult == "NoChange"))
                                {
                                    returncode = "2";
                                }
                                else if ((!string.IsNullOrEmpty(repjsonresult)) && (repjsonresult == "NoSync"))
                                {
                                    returncode = "6";
                                }
                                else if ((!string.IsNullOrEmpty(repjsonresult)) && (repjsonresult == "ZaldazoChange"))
                                {
                                    returncode = "5";
                                }
                                else if (!string.IsNullOrEmpty(repjsonresult))
                                {
                                    returncode = "3";

                                    CalendarSyncResponse sresp = JsonConvert.DeserializeObject
                                <CalendarSyncResponse>(repjsonresult);

                                    propLastModTime.Value = sresp.ZALDAZOLastModificationDate;
                                    returncode = returncode + ';' + sresp.HashCodeString;

                                    ra.Save();
                                    System.Diagnostics.Debug.WriteLine("Updated calendar in ZALDAZO. SID: {0}, Subject: {1}", repjsonresult.ToString(), ra.Subject);
                                }
                            }
                        }
                    }
                    else if ((userPropSCHID != null) && (delete))
                    {
                        string repjsonresult = sa.Service.DeleteCalendarItem(sa.ZaldazoUserID, userPropSCHID.Value);

                        if (repjsonresult == "1")
                        {
                            returncode = "4";
                            userPropSCHID.Delete();

                            propOriginalOutlookSchedule = rdoUserProperties.Add("ZALDAZODeletedSchedule", rdoUserPropertyType.olText,
                                true, System.Reflection.Missing.Value);

                            if (propOriginalOutlookSchedule != null)
                            {
                                propOriginalOutlookSchedule.Value = "1";
                            }

                            ra.Save();

                            System.Diagnostics.Debug.WriteLine("Deleted calendar in ZALDAZO. SID: {0}, Subject: {1}", repjsonresult.ToString(), ra.Subject);
                        }

                    }
                    else
                    {
                        returncode = "2";
                    }

                    sa.Close();
                }
                catch (Exception ex)
                {
                    LogFileEntry lfe = new LogFileEntry();
                    lfe.Date = DateTime.Now;

                    if (ex != null)
                    {
                        try 
                        { 
                            lfe.ExceptionName = ex.GetType().Name;
                        }
                        finally { }

                        lfe.ExceptionMessage = ex.Message;
                        lfe.StackTrace = ex.StackTrace;
                    }
                    else 
                    { 
                        lfe.ExceptionName = "Exception object is null"; 
                    }

                    lfe.CustomMessage = "Caused during OutlookController.RDOSyncAppointment";

                    LogFile.WriteToLogFile(lfe);
                }
                finally
                {
                    if (userPropSCHID != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(userPropSCHID);
                        userPropSCHID = null;
                    }

                    if (propOriginalOutlookSchedule != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(propOriginalOutlookSchedule);
                        propOriginalOutlookSchedule = null;
                    }

                    if (propLastModTime != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(propLastModTime);
                        propLastModTime = null;
                    }

                    if (objPattern != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objPattern);
                        objPattern = null;
                    }

                    if (rdoUserProperties != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoUserProperties);
                        rdoUserProperties = null;
                    }
                }
            }

            return returncode;
        }
    }
}
