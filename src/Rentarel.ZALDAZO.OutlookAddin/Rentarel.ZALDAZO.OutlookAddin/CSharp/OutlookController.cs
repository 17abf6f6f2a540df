using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;

using Newtonsoft.Json;

using Outlook = Microsoft.Office.Interop.Outlook;
using Redemption;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    public static partial class OutlookController
    {
        #region API Method: Redemption RDOGetAppointmentsFromZALDAZO
        public static void RDOGetAppointmentsFromZALDAZO(DateTime lastSyncDate)
        {
            MSOServiceAccess msoSvcAccess = new MSOServiceAccess();

            RDOSession rdoSession = null;
            RDOFolder rdoCalFolder = null;
            RDOItems rdoCalItems = null;

            RDOMail rdoMailItem = null;
            RDOAppointmentItem rdoAppointmentItem = null;
            RDORecurrencePattern rdoRecurrencePattern = null;
            RDORecipients rdoRecipients = null;
            RDORecipient rdoRecipient = null;
            RDOAddressBook rdoOutlookAddressBook = null;
            RDOUserProperties rdoUserProperties = null;
            RDOUserProperty rdoUserProperty = null;

            RDOUserProperty rdoModifiedProp = null;
            
            try
            {
                
                rdoSession = new RDOSession();
                rdoSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;
                rdoCalFolder = rdoSession.GetDefaultFolder(rdoDefaultFolders.olFolderCalendar);                
                rdoCalItems = rdoCalFolder.Items;

                rdoOutlookAddressBook = rdoSession.AddressBook;

                for(int i = 0; i < 50; i++) //For at most 50 iterations
                {
                    string jsonData = msoSvcAccess.Service.GetZALDAZOCalendarItems(msoSvcAccess.ZaldazoUserID, lastSyncDate.ToUniversalTime());
                    
                    if (!String.IsNullOrEmpty(jsonData) && jsonData != "0")
                    {

                        ZALDAZOScheduleItemList zaldazoScheduleItemList = JsonConvert.DeserializeObject<ZALDAZOScheduleItemList>(jsonData);

                        if (zaldazoScheduleItemList != null)
                        {
                            foreach (ZALDAZOScheduleItem zaldazoSchedule in zaldazoScheduleItemList.ZALDAZOScheduleItems)
                            {
                                try
                                {
                                    rdoMailItem = null;
                                    rdoAppointmentItem = null;
                                    rdoRecurrencePattern = null;
                                    rdoRecipients = null;
                                    rdoRecipient = null;
                                    rdoUserProperties = null;
                                    rdoUserProperty = null;
                                    rdoModifiedProp = null;

                                    if (zaldazoSchedule.UpdateItem == 1 || zaldazoSchedule.UpdateItem == 0) //Add || Edit
                                    {
                                        string filter = "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZOScheduleID\" like '@scheduleid' ";
                                        filter = filter.Replace("@scheduleid", zaldazoSchedule.ScheduleID.ToString());
                                        rdoMailItem = rdoCalItems.Find(filter);
                                        if (rdoMailItem != null)
                                        {
                                            rdoAppointmentItem = rdoMailItem as RDOAppointmentItem;

                                            rdoUserProperties = rdoAppointmentItem.UserProperties;
                                            rdoModifiedProp = rdoUserProperties["ZALDAZOModifiedTime"];
                                            if (rdoModifiedProp != null)
                                            {
                                                DateTime existingLastModifyDate = rdoModifiedProp.Value;
                                                double lastModDateDiff = (rdoAppointmentItem.LastModificationTime.ToUniversalTime() - zaldazoSchedule.OutlookLastModificationDate).TotalSeconds;
                                                double zaldazoLastModDate = (zaldazoSchedule.ZALDAZOLastModificationDate - existingLastModifyDate).TotalSeconds;

                                                bool IsCurrentUpdate = false;
                                                bool IsOutlookUpdateOnly = false;
                                                if (zaldazoLastModDate > lastModDateDiff && lastModDateDiff == 0)
                                                {
                                                    IsCurrentUpdate = true;
                                                }
                                                else
                                                {
                                                    // For conflict resolution. Either ZALDAZO or Outlook needs to be prioritized over the other, considering both have changed.
                                                    // For this we will first get the summary hash strings from both systems.
                                                    bool IsZaldazoUpdated = false;
                                                    bool IsOutlookUpdated = false;

                                                    string zaldazoHashStr = zaldazoSchedule.HashCodeString;
                                                    string outlookHashStr = GenerateOutlookScheduleHashCodeString(rdoAppointmentItem, msoSvcAccess);
                                                    string masterHashStr = zaldazoSchedule.MasterHashCodeString;

                                                    if (!zaldazoHashStr.Equals(masterHashStr))
                                                    {
                                                        IsZaldazoUpdated = true;
                                                    }

                                                    if (!outlookHashStr.Equals(masterHashStr))
                                                    {
                                                        IsOutlookUpdated = true;
                                                    }

                                                    if (IsZaldazoUpdated && !IsOutlookUpdated)
                                                    {
                                                        // CASE 3
                                                        IsCurrentUpdate = true;
                                                    }
                                                    else if ((IsZaldazoUpdated && IsOutlookUpdated) && msoSvcAccess.ConflictResolution == MSOServiceAccess.ConflictResolutionMode.PriortizeZALDAZO)
                                                    {
                                                        // CASE 4.1: ZALDAZO Updated, Outlook Updated, Prioritize ZALDAZO.
                                                        IsCurrentUpdate = true;
                                                    }
                                                    else if ((IsZaldazoUpdated && IsOutlookUpdated) && msoSvcAccess.ConflictResolution == MSOServiceAccess.ConflictResolutionMode.PriortizeOutlook)
                                                    {
                                                        // CASE 4.2: ZALDAZO Updated, Outlook Updated, Prioritize Outlook.
                                                        IsCurrentUpdate = false;
                                                        IsOutlookUpdateOnly = true;
                                                    }
                                                }

                                                if (IsCurrentUpdate)
                                                {

                                                    //Update content
                                                    try
                                                    {
                                                        //Start
                                                        rdoAppointmentItem.Start = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.StartTime.Hour, zaldazoSchedule.StartTime.Minute, zaldazoSchedule.StartTime.Second);

                                                        //Subject
                                                        rdoAppointmentItem.Subject = zaldazoSchedule.Subject;

                                                        //Location
                                                        rdoAppointmentItem.Location = zaldazoSchedule.Location;

                                                        //Body
                                                        rdoAppointmentItem.BodyFormat = (int)Outlook.OlBodyFormat.olFormatHTML;
                                                        rdoAppointmentItem.HTMLBody = zaldazoSchedule.Body;

                                                        //Show As
                                                        switch (zaldazoSchedule.ShowAsID)
                                                        {
                                                            case 1: //Free
                                                                rdoAppointmentItem.BusyStatus = rdoBusyStatus.olFree;
                                                                break;
                                                            case 2: // Busy
                                                                rdoAppointmentItem.BusyStatus = rdoBusyStatus.olBusy;
                                                                break;
                                                            case 3: //Out of office
                                                                rdoAppointmentItem.BusyStatus = rdoBusyStatus.olOutOfOffice;
                                                                break;
                                                            case 4: //Tentative
                                                                rdoAppointmentItem.BusyStatus = rdoBusyStatus.olTentative;
                                                                break;
                                                        }

                                                        // Recipients
                                                        rdoRecipients = rdoAppointmentItem.Recipients;

                                                        //Keep the recipients that are not ZALDAZO users, then clear and re-add.
                                                        List<string> recipientList = new List<string>();
                                                        for (int recipientIndex = rdoRecipients.Count; recipientIndex > 0; recipientIndex--)
                                                        {
                                                            rdoRecipient = null;
                                                            string recipientEmailAddress = "";

                                                            try
                                                            {
                                                                rdoRecipient = rdoRecipients[recipientIndex];
                                                                if (rdoRecipient != null)
                                                                {
                                                                    recipientEmailAddress = RDOGetRecipientSMTPAddress(rdoRecipient);

                                                                    if (!String.IsNullOrEmpty(recipientEmailAddress))
                                                                    {
                                                                        //Check if user is part of the organization.
                                                                        if (!msoSvcAccess.Service.CheckIfEmailExistsInZaldazo(msoSvcAccess.ZaldazoUserID, recipientEmailAddress))
                                                                        {
                                                                            //Not a ZALDAZO user - keep it
                                                                            recipientList.Add(recipientEmailAddress);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            finally
                                                            {
                                                                if (rdoRecipient != null)
                                                                {
                                                                    Marshal.ReleaseComObject(rdoRecipient);
                                                                    rdoRecipient = null;
                                                                }
                                                            }
                                                        }

                                                        //Now clear recipients.
                                                        rdoRecipients.Clear();

                                                        foreach (ZALDAZOScheduleRecipient recipient in zaldazoSchedule.Recipients)
                                                        {
                                                            recipientList.Add(recipient.EmailAddress);
                                                        }

                                                        //Now re-add recipients
                                                        foreach (string recipientEmail in recipientList)
                                                        {
                                                            rdoRecipient = null;

                                                            rdoRecipient = rdoRecipients.Add(recipientEmail);
                                                            rdoRecipient.Type = (int)Outlook.OlMeetingRecipientType.olRequired;
                                                            rdoRecipient.Resolve(System.Reflection.Missing.Value, System.Reflection.Missing.Value);

                                                            if (rdoRecipient != null)
                                                            {
                                                                Marshal.ReleaseComObject(rdoRecipient);
                                                                rdoRecipient = null;
                                                            }
                                                        }

                                                        // Meeting settings
                                                        if (zaldazoSchedule.Recipients.Count > 1)
                                                        {
                                                            rdoAppointmentItem.MeetingStatus = rdoMeetingStatus.olMeeting;
                                                        }

                                                        //Recurrence
                                                        if (zaldazoSchedule.RecurrencePattern.Recurrence)
                                                        {
                                                            rdoAppointmentItem.ClearRecurrencePattern();
                                                            rdoRecurrencePattern = rdoAppointmentItem.GetRecurrencePattern();

                                                            rdoAppointmentItem.End = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.EndTime.Hour, zaldazoSchedule.EndTime.Minute, zaldazoSchedule.EndTime.Second);

                                                            if (zaldazoSchedule.RecurrencePattern.EndByDate)
                                                            {
                                                                rdoRecurrencePattern.PatternEndDate = zaldazoSchedule.EndDate;
                                                                rdoRecurrencePattern.EndTime = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.EndTime.Hour, zaldazoSchedule.EndTime.Minute, zaldazoSchedule.EndTime.Second);
                                                            }

                                                            rdoRecurrencePattern.PatternStartDate = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.StartTime.Hour, zaldazoSchedule.StartTime.Minute, zaldazoSchedule.StartTime.Second);
                                                            rdoRecurrencePattern.StartTime = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.StartTime.Hour, zaldazoSchedule.StartTime.Minute, zaldazoSchedule.StartTime.Second);

                                                            ConvertToRDORecurrencePattern(zaldazoSchedule.RecurrencePattern, ref rdoRecurrencePattern);
                                                        }
                                                        else
                                                        {
                                                            rdoAppointmentItem.ClearRecurrencePattern();

                                                            //End
                                                            rdoAppointmentItem.End = new DateTime(zaldazoSchedule.EndDate.Year, zaldazoSchedule.EndDate.Month, zaldazoSchedule.EndDate.Day, zaldazoSchedule.EndTime.Hour, zaldazoSchedule.EndTime.Minute, zaldazoSchedule.EndTime.Second);
                                                        }

                                                        //Update the last updated date in schedule.
                                                        rdoModifiedProp.Value = zaldazoSchedule.ZALDAZOLastModificationDate;

                                                        Debug.WriteLine("Updated calendar in Outlook. SID: {0}, Subject: {1}, ZALDAZO LMD: {2}, Outlook LMD {3}", new object[4] { zaldazoSchedule.ScheduleID.ToString(), zaldazoSchedule.Subject, zaldazoSchedule.ModifiedDate.ToString(), rdoAppointmentItem.LastModificationTime.ToUniversalTime().ToString() });

                                                        rdoAppointmentItem.Save();

                                                        List<CalendarSyncResponse> responses = new List<CalendarSyncResponse>();
                                                        CalendarSyncResponse resp = new CalendarSyncResponse();
                                                        resp.ScheduleID = zaldazoSchedule.ScheduleID;
                                                        resp.OutlookLastModificationDate = rdoAppointmentItem.LastModificationTime.ToUniversalTime();
                                                        resp.ZALDAZOLastModificationDate = zaldazoSchedule.ZALDAZOLastModificationDate;
                                                        resp.UserID = msoSvcAccess.ZaldazoUserID;
                                                        resp.IsNew = false;
                                                        resp.HashCodeString = zaldazoSchedule.HashCodeString;
                                                        responses.Add(resp);

                                                        string responseJSON = JsonConvert.SerializeObject(responses);
                                                        msoSvcAccess.Service.UpdateZALDAZOCalendarOnExchange(responseJSON);
                                                    }
                                                    catch (Exception ex)
                                                    {

                                                        List<CalendarSyncResponse> responses = new List<CalendarSyncResponse>();
                                                        CalendarSyncResponse resp = new CalendarSyncResponse();
                                                        resp.ScheduleID = zaldazoSchedule.ScheduleID;
                                                        resp.IsNew = false;
                                                        resp.HasFailed = true;
                                                        resp.FailureMessage = ex.Message;
                                                        resp.UserID = msoSvcAccess.ZaldazoUserID;
                                                        responses.Add(resp);
                                                        string responseJSON = JsonConvert.SerializeObject(responses);
                                                        msoSvcAccess.Service.UpdateZALDAZOCalendarOnExchange(responseJSON);
                                                    }
                                                }
                                                else if (IsOutlookUpdateOnly)  // Outlook update superseding ZALDAZO. CASE 4.2
                                                {
                                                    string[] jsonScheduleResults = RDOSyncAppointment(rdoAppointmentItem, true, false).Split(';');
                                                    if (jsonScheduleResults.Length == 2)
                                                    {
                                                        if (jsonScheduleResults[0] == "3")
                                                        {
                                                            rdoUserProperties = rdoAppointmentItem.UserProperties;

                                                            rdoUserProperty = rdoUserProperties["ZALDAZOScheduleID"];
                                                            rdoModifiedProp = rdoUserProperties["ZALDAZOModifiedTime"];
                                                            if (rdoUserProperty != null && rdoModifiedProp != null)
                                                            {
                                                                List<CalendarSyncResponse> responses = new List<CalendarSyncResponse>();
                                                                CalendarSyncResponse resp = new CalendarSyncResponse();
                                                                resp.ScheduleID = Convert.ToInt32(rdoUserProperty.Value);
                                                                resp.OutlookLastModificationDate = rdoAppointmentItem.LastModificationTime.ToUniversalTime();
                                                                resp.ZALDAZOLastModificationDate = rdoModifiedProp.Value;
                                                                resp.IsNew = false;
                                                                resp.UserID = msoSvcAccess.ZaldazoUserID;
                                                                resp.HashCodeString = jsonScheduleResults[1];

                                                                responses.Add(resp);

                                                                string responseJSON = JsonConvert.SerializeObject(responses);
                                                                msoSvcAccess.Service.UpdateZALDAZOCalendarOnExchange(responseJSON);
                                                            }


                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    //Outlook update superseding ZALDAZO update. CASE 5.

                                                    List<CalendarSyncResponse> responses = new List<CalendarSyncResponse>();
                                                    CalendarSyncResponse resp = new CalendarSyncResponse();
                                                    resp.ScheduleID = zaldazoSchedule.ScheduleID;
                                                    resp.IsNew = false;
                                                    resp.UserID = msoSvcAccess.ZaldazoUserID;
                                                    resp.UpdateProcessingOnly = true;

                                                    responses.Add(resp);

                                                    string responseJSON = JsonConvert.SerializeObject(responses);
                                                    msoSvcAccess.Service.UpdateZALDAZOCalendarOnExchange(responseJSON);
                                                }

                                            }
                                            else
                                            {
                                                rdoModifiedProp = rdoUserProperties.Add("ZALDAZOModifiedTime", rdoUserPropertyType.olDateTime, true);
                                                rdoModifiedProp.Value = zaldazoSchedule.ZALDAZOLastModificationDate;

                                                DateTime outlookItemLastModifyDate = rdoAppointmentItem.LastModificationTime.ToUniversalTime();
                                                rdoAppointmentItem.Save();

                                                List<CalendarSyncResponse> responses = new List<CalendarSyncResponse>();
                                                CalendarSyncResponse resp = new CalendarSyncResponse();
                                                resp.ScheduleID = zaldazoSchedule.ScheduleID;
                                                resp.OutlookLastModificationDate = outlookItemLastModifyDate;
                                                resp.ZALDAZOLastModificationDate = zaldazoSchedule.ZALDAZOLastModificationDate;
                                                resp.UserID = msoSvcAccess.ZaldazoUserID;
                                                resp.IsNew = true;
                                                resp.HashCodeString = "0";
                                                responses.Add(resp);

                                                string responseJSON = JsonConvert.SerializeObject(responses);
                                                msoSvcAccess.Service.UpdateZALDAZOCalendarOnExchange(responseJSON);
                                            }
                                        }
                                        else
                                        {
                                            //No matching found....add
                                            rdoMailItem = rdoCalItems.Add();

                                            rdoAppointmentItem = rdoMailItem as RDOAppointmentItem;



                                            //Start
                                            rdoAppointmentItem.Start = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.StartTime.Hour, zaldazoSchedule.StartTime.Minute, zaldazoSchedule.StartTime.Second);

                                            //Subject
                                            rdoAppointmentItem.Subject = zaldazoSchedule.Subject;

                                            //Location
                                            rdoAppointmentItem.Location = zaldazoSchedule.Location;

                                            //Body
                                            rdoAppointmentItem.BodyFormat = (int)Outlook.OlBodyFormat.olFormatHTML;
                                            rdoAppointmentItem.HTMLBody = zaldazoSchedule.Body;

                                            //Reminder
                                            if (zaldazoSchedule.Reminder > 0 && (zaldazoSchedule.StartDate >= DateTime.Now.Date.AddDays(-1)))
                                            {
                                                rdoAppointmentItem.ReminderSet = true;
                                                rdoAppointmentItem.ReminderMinutesBeforeStart = zaldazoSchedule.Reminder;
                                            }
                                            else if (!zaldazoSchedule.RecurrencePattern.Recurrence)
                                            {
                                                rdoAppointmentItem.ReminderSet = false;
                                            }


                                            //Show As
                                            switch (zaldazoSchedule.ShowAsID)
                                            {
                                                case 1: //Free
                                                    rdoAppointmentItem.BusyStatus = rdoBusyStatus.olFree;
                                                    break;
                                                case 2: // Busy
                                                    rdoAppointmentItem.BusyStatus = rdoBusyStatus.olBusy;
                                                    break;
                                                case 3: //Out of office
                                                    rdoAppointmentItem.BusyStatus = rdoBusyStatus.olOutOfOffice;
                                                    break;
                                                case 4: //Tentative
                                                    rdoAppointmentItem.BusyStatus = rdoBusyStatus.olTentative;
                                                    break;
                                            }


                                            //Sender
                                            string xEntryId = rdoOutlookAddressBook.CreateOneOffEntryID(zaldazoSchedule.SenderName, "SMTP", zaldazoSchedule.SenderEmail, false, true);
                                            rdoAppointmentItem.Sender = (RDOAddressEntry)rdoSession.GetAddressEntryFromID(xEntryId);
                                            rdoAppointmentItem.Sent = true;
                                            rdoAppointmentItem.SentOn = zaldazoSchedule.EnteredDate;

                                            // Recipients
                                            rdoRecipients = rdoAppointmentItem.Recipients;
                                            foreach (ZALDAZOScheduleRecipient recipient in zaldazoSchedule.Recipients)
                                            {
                                                rdoRecipient = null;

                                                rdoRecipient = rdoRecipients.Add(recipient.EmailAddress);
                                                rdoRecipient.Type = (int)Outlook.OlMeetingRecipientType.olRequired;
                                                rdoRecipient.Resolve(System.Reflection.Missing.Value, System.Reflection.Missing.Value);

                                                if (rdoRecipient != null)
                                                {
                                                    Marshal.ReleaseComObject(rdoRecipient);
                                                    rdoRecipient = null;
                                                }
                                            }

                                            // Meeting settings
                                            if (zaldazoSchedule.Recipients.Count > 1)
                                            {
                                                rdoAppointmentItem.MeetingStatus = rdoMeetingStatus.olMeeting;
                                            }



                                            //Recurrence
                                            if (zaldazoSchedule.RecurrencePattern.Recurrence)
                                            {
                                                rdoRecurrencePattern = rdoAppointmentItem.GetRecurrencePattern();

                                                rdoAppointmentItem.End = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.EndTime.Hour, zaldazoSchedule.EndTime.Minute, zaldazoSchedule.EndTime.Second);

                                                if (zaldazoSchedule.RecurrencePattern.EndByDate)
                                                {
                                                    rdoRecurrencePattern.PatternEndDate = zaldazoSchedule.EndDate;
                                                    rdoRecurrencePattern.EndTime = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.EndTime.Hour, zaldazoSchedule.EndTime.Minute, zaldazoSchedule.EndTime.Second);
                                                }

                                                rdoRecurrencePattern.PatternStartDate = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.StartTime.Hour, zaldazoSchedule.StartTime.Minute, zaldazoSchedule.StartTime.Second);
                                                rdoRecurrencePattern.StartTime = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.StartTime.Hour, zaldazoSchedule.StartTime.Minute, zaldazoSchedule.StartTime.Second);

                                                ConvertToRDORecurrencePattern(zaldazoSchedule.RecurrencePattern, ref rdoRecurrencePattern);
                                            }
                                            else
                                            {
                                                //End
                                                rdoAppointmentItem.End = new DateTime(zaldazoSchedule.EndDate.Year, zaldazoSchedule.EndDate.Month, zaldazoSchedule.EndDate.Day, zaldazoSchedule.EndTime.Hour, zaldazoSchedule.EndTime.Minute, zaldazoSchedule.EndTime.Second);
                                            }


                                            //Register states
                                            rdoUserProperties = rdoAppointmentItem.UserProperties;
                                            rdoUserProperty = rdoUserProperties.Add("ZALDAZOScheduleID", rdoUserPropertyType.olText, true);
                                            rdoUserProperty.Value = zaldazoSchedule.ScheduleID.ToString();

                                            rdoModifiedProp = rdoUserProperties.Add("ZALDAZOModifiedTime", rdoUserPropertyType.olDateTime, true);
                                            rdoModifiedProp.Value = zaldazoSchedule.ZALDAZOLastModificationDate;

                                            //Save changes
                                            rdoAppointmentItem.Save();

                                            List<CalendarSyncResponse> responses = new List<CalendarSyncResponse>();
                                            CalendarSyncResponse resp = new CalendarSyncResponse();
                                            resp.ScheduleID = zaldazoSchedule.ScheduleID;
                                            resp.OutlookLastModificationDate = rdoAppointmentItem.LastModificationTime.ToUniversalTime();
                                            resp.ZALDAZOLastModificationDate = zaldazoSchedule.ZALDAZOLastModificationDate;
                                            resp.UserID = msoSvcAccess.ZaldazoUserID;
                                            resp.IsNew = true;
                                            resp.HashCodeString = zaldazoSchedule.HashCodeString;
                                            responses.Add(resp);

                                            string responseJSON = JsonConvert.SerializeObject(responses);
                                            msoSvcAccess.Service.UpdateZALDAZOCalendarOnExchange(responseJSON);

                                            Debug.WriteLine("Added calendar in Outlook. SID: {0}, Subject: {1}, ZALDAZO LMD: {2}, Outlook LMD {3}", new object[4] { zaldazoSchedule.ScheduleID.ToString(), zaldazoSchedule.Subject, zaldazoSchedule.ModifiedDate.ToString(), rdoAppointmentItem.LastModificationTime.ToUniversalTime().ToString() });

                                        }
                                    }
                                    else if (zaldazoSchedule.UpdateItem == 2) // Cancel
                                    {
                                        string filter = "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZOScheduleID\" like '@scheduleid' ";
                                        filter = filter.Replace("@scheduleid", zaldazoSchedule.ScheduleID.ToString());
                                        rdoMailItem = rdoCalItems.Find(filter);
                                        if (rdoMailItem != null)
                                        {
                                            rdoAppointmentItem = rdoMailItem as RDOAppointmentItem;
                                            rdoUserProperties = rdoAppointmentItem.UserProperties;
                                            rdoUserProperty = rdoUserProperties["ZALDAZOScheduleID"];
                                            rdoUserProperty.Delete();


                                            Debug.WriteLine("Deleted calendar in Outlook. SID: {0}, Subject: {1}, ZALDAZO LMD: {2}, Outlook LMD {3}", new object[4] { zaldazoSchedule.ScheduleID.ToString(), zaldazoSchedule.Subject, zaldazoSchedule.ModifiedDate.ToString(), rdoAppointmentItem.LastModificationTime.ToUniversalTime().ToString() });

                                            rdoAppointmentItem.Save();
                                            DateTime outlookItemLastModifyDate = rdoAppointmentItem.LastModificationTime.ToUniversalTime();
                                            rdoAppointmentItem.Delete();

                                            List<CalendarSyncResponse> responses = new List<CalendarSyncResponse>();
                                            CalendarSyncResponse resp = new CalendarSyncResponse();
                                            resp.ScheduleID = zaldazoSchedule.ScheduleID;
                                            resp.OutlookLastModificationDate = outlookItemLastModifyDate;
                                            resp.ZALDAZOLastModificationDate = zaldazoSchedule.ZALDAZOLastModificationDate;
                                            resp.UserID = msoSvcAccess.ZaldazoUserID;
                                            resp.IsNew = false;
                                            resp.IsDelete = true;
                                            resp.HashCodeString = zaldazoSchedule.HashCodeString;
                                            responses.Add(resp);

                                            string responseJSON = JsonConvert.SerializeObject(responses);
                                            msoSvcAccess.Service.UpdateZALDAZOCalendarOnExchange(responseJSON);
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                    LogFileEntry logFileEntry = new LogFileEntry();
                                    logFileEntry.Date = DateTime.Now;
                                    if (ex != null)
                                    {
                                        try
                                        {
                                            logFileEntry.ExceptionName = ex.GetType().Name;
                                        }
                                        finally { }
                                        logFileEntry.ExceptionMessage = ex.Message;
                                        logFileEntry.StackTrace = ex.StackTrace;
                                    }
                                    else
                                    {
                                        logFileEntry.ExceptionName = "Exception object is null";
                                    }
                                    logFileEntry.CustomMessage = String.Format("Caused during OutlookController.RDOGetAppointmentsFromZALDAZO. ScheduleID: {0}, Subject: {1}", zaldazoSchedule.ScheduleID, zaldazoSchedule.Subject);

                                    LogFile.WriteToLogFile(logFileEntry);
                                }
                                finally
                                {
                                    if (rdoUserProperty != null)
                                    {
                                        Marshal.ReleaseComObject(rdoUserProperty);
                                        rdoUserProperty = null;
                                    }

                                    if (rdoModifiedProp != null)
                                    {
                                        Marshal.ReleaseComObject(rdoModifiedProp);
                                        rdoModifiedProp = null;
                                    }

                                    if (rdoUserProperties != null)
                                    {
                                        Marshal.ReleaseComObject(rdoUserProperties);
                                        rdoUserProperties = null;
                                    }

                                    if (rdoRecipient != null)
                                    {
                                        Marshal.ReleaseComObject(rdoRecipient);
                                        rdoRecipient = null;
                                    }

                                    if (rdoRecipients != null)
                                    {
                                        Marshal.ReleaseComObject(rdoRecipients);
                                        rdoRecipients = null;
                                    }

                                    if (rdoRecurrencePattern != null)
                                    {
                                        Marshal.ReleaseComObject(rdoRecurrencePattern);
                                        rdoRecurrencePattern = null;
                                    }

                                    if (rdoAppointmentItem != null)
                                    {
                                        Marshal.ReleaseComObject(rdoAppointmentItem);
                                        rdoAppointmentItem = null;
                                    }

                                    if (rdoMailItem != null)
                                    {
                                        Marshal.ReleaseComObject(rdoMailItem);
                                        rdoMailItem = null;
                                    }
                                }
                            }
                        }

                        // Checks to see if there is more than 1 page
                        if (!zaldazoScheduleItemList.AdditionalSchedules)
                        {
                            i = 50; //Lets break the loop here. No more schedules exist.
                        }
                    }
                    else
                    {
                        break;
                    }

                }



            }
            catch (Exception ex)
            {
                LogFileEntry logFileEntry = new LogFileEntry();
                logFileEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logFileEntry.ExceptionName = ex.GetType().Name;
                    }
                    finally { }
                    logFileEntry.ExceptionMessage = ex.Message;
                    logFileEntry.StackTrace = ex.StackTrace;
                }
                else
                {
                    logFileEntry.ExceptionName = "Exception object is null";
                }
                logFileEntry.CustomMessage = "Caused during OutlookController.RDOGetAppointmentsFromZALDAZO";
                LogFile.WriteToLogFile(logFileEntry);

            }
            finally
            {
                if (rdoOutlookAddressBook != null)
                {
                    Marshal.ReleaseComObject(rdoOutlookAddressBook);
                    rdoOutlookAddressBook = null;
                }


                if (rdoCalItems != null)
                {
                    Marshal.ReleaseComObject(rdoCalItems);
                    rdoCalItems = null;
                }

                if (rdoCalFolder != null)
                {
                    Marshal.ReleaseComObject(rdoCalFolder);
                    rdoCalFolder = null;
                }

                if (rdoSession != null)
                {
                    Marshal.ReleaseComObject(rdoSession);
                    rdoSession = null;
                }
            }
        }
        #endregion
    }
}
