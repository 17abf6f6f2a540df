using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Outlook;
using Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Reflection;
using System.IO;
using Office = Microsoft.Office.Core;
using System.Net.Mail;
using Redemption;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    public static partial class OutlookController
    {
        public static void RDOGetAppointmentsFromZALDAZOToSendViaOutlook()
        {
            MSOServiceAccess serviceAccessInstance = new MSOServiceAccess();
             RDOSession objSession = null;
            RDOFolder objFolder = null;
            RDOItems objCalendarItems = null;
            RDOMail objRDOMail = null;
            RDOAppointmentItem objRDOAppointmentItem = null;
            RDORecurrencePattern objRecurrencePattern = null;
            RDORecipients objRecipients = null;
            RDORecipient objRecipient = null;
            RDOAddressBook objAddressBook = null;
            RDOUserProperties objUserProperties = null;
            RDOUserProperty objUserProperty = null;
            RDOUserProperty objModifiedTimeProperty = null;

            try
            {
                int iteration = 0;

               
                objSession = new RDOSession();
                objSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;
                objFolder = (RDOFolder)objSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderCalendar);
                objCalendarItems = (RDOItems)objFolder.Items;
                
                objAddressBook = (RDOAddressBook)objSession.AddressBook;
                
                for (; iteration < 10; iteration++)
                {
                    string returnValue = serviceAccessInstance.Service.GetZALDAZOMeetingRequestsToSendViaOutlook(serviceAccessInstance.ZaldazoUserID);
                    if (!string.IsNullOrEmpty(returnValue) && returnValue != "0")
                    {
                        ZALDAZOScheduleItemList arrangedScheduleItems = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALDAZOScheduleItemList>(returnValue);

                        if (arrangedScheduleItems != null)
                        {

                            foreach (ZALDAZOScheduleItem scheduleItem in arrangedScheduleItems.ZALDAZOScheduleItems)
                            {
                                try
                                {
                                    objRDOMail = null;
                                    objRDOAppointmentItem = null;
                                    objRecurrencePattern = null;
                                    objRecipients = null;
                                    objRecipient = null;
                                    objUserProperties = null;
                                    objUserProperty = null;
                                    objModifiedTimeProperty = null;
                                    if (scheduleItem.UpdateItem == 1 || scheduleItem.UpdateItem == 0)
                                    {
                                        string strFilter = "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZOScheduleID\" like '@scheduleid' ";
                                        strFilter = strFilter.Replace("@scheduleid", scheduleItem.ScheduleID.ToString());
                                        objRDOMail = (RDOMail)objCalendarItems.Find(strFilter);

                                        // if schedule item exists then update otherwise add a new one
                                        if (objRDOMail != null)
                                        {
                                            objRDOAppointmentItem = objRDOMail as RDOAppointmentItem;
                                            objUserProperties = objRDOAppointmentItem.UserProperties;
                                            objModifiedTimeProperty = objUserProperties["ZALDAZOModifiedTime"];

                                            if (objModifiedTimeProperty != null)
                                            {
                                                // Update an existing calendar item
                                                objRDOAppointmentItem.Start = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.StartTime.Hour, scheduleItem.StartTime.Minute, scheduleItem.StartTime.Second);
                                                objRDOAppointmentItem.Subject = scheduleItem.Subject;
                                                objRDOAppointmentItem.Location = scheduleItem.Location;


                                                objRDOAppointmentItem.BodyFormat = (int)rdoBodyFormat.olFormatHTML;
                                                objRDOAppointmentItem.HTMLBody = scheduleItem.Body;

                                                switch (scheduleItem.ShowAsID)
                                                {
                                                    case 1:
                                                        objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olFree;
                                                        break;
                                                    case 2:
                                                        objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olBusy;
                                                        break;
                                                    case 3:
                                                        objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olOutOfOffice;
                                                        break;
                                                    case 4:
                                                        objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olTentative;
                                                        break;
                                                }


                                                objRecipients = objRDOAppointmentItem.Recipients;

                                                List<string> recipientEmailList = new List<string>();

                                                for (int reciIndex = objRecipients.Count; reciIndex > 0; reciIndex--)
                                                {
                                                    objRecipient = null;
                                                    string emailAddress = "";

                                                    try
                                                    {

                                                        objRecipient = objRecipients[reciIndex];
                                                        if (objRecipient != null)
                                                        {
                                                            emailAddress = RDOGetRecipientSMTPAddress(objRecipient);

                                                            if (!string.IsNullOrEmpty(emailAddress))
                                                            {
                                                                if (!serviceAccessInstance.Service.CheckIfEmailExistsInZaldazo(serviceAccessInstance.ZaldazoUserID, emailAddress))
                                                                {
                                                                    recipientEmailList.Add(emailAddress);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        if (objRecipient != null)
                                                        {
                                                            Marshal.ReleaseComObject(objRecipient);
                                                            objRecipient = null;
                                                        }
                                                    }
                                                }
                                                objRecipients.Clear();

                                                foreach (var objRecipientE in scheduleItem.Recipients)
                                                {

                                                    ZALDAZOScheduleRecipient scheduleRecipient = objRecipientE as ZALDAZOScheduleRecipient;
                                                    recipientEmailList.Add(scheduleRecipient.EmailAddress);
                                                }

                                                foreach (string emailAdd in recipientEmailList)
                                                {
                                                    objRecipient = null;

                                                    objRecipient = objRecipients.Add(emailAdd);
                                                    objRecipient.Type = (int)rdoRecipientType.olTo;
                                                    objRecipient.Resolve();

                                                    if (objRecipient != null)
                                                    {
                                                        Marshal.ReleaseComObject(objRecipient);
                                                        objRecipient = null;
                                                    }
                                                }

                                                objRDOAppointmentItem.MeetingStatus = Redemption.rdoMeetingStatus.olMeeting;

                                                if (scheduleItem.RecurrencePattern.Recurrence)
                                                {
                                                    objRDOAppointmentItem.ClearRecurrencePattern();
                                                    objRecurrencePattern = objRDOAppointmentItem.GetRecurrencePattern();

                                                    objRDOAppointmentItem.End = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.EndTime.Hour, scheduleItem.EndTime.Minute, scheduleItem.EndTime.Second);

                                                    if (scheduleItem.RecurrencePattern.EndByDate)
                                                    {
                                                        objRecurrencePattern.PatternEndDate = scheduleItem.EndDate;
                                                        objRecurrencePattern.EndTime = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.EndTime.Hour, scheduleItem.EndTime.Minute, scheduleItem.EndTime.Second);
                                                    }

                                                    objRecurrencePattern.PatternStartDate = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.StartTime.Hour, scheduleItem.StartTime.Minute, scheduleItem.StartTime.Second);
                                                    objRecurrencePattern.StartTime = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.StartTime.Hour, scheduleItem.StartTime.Minute, scheduleItem.StartTime.Second);

                                                    ConvertToRDORecurrencePattern(scheduleItem.RecurrencePattern, ref objRecurrencePattern);
                                                }
                                                else
                                                {
                                                    objRDOAppointmentItem.ClearRecurrencePattern();
                                                    objRDOAppointmentItem.End = new DateTime(scheduleItem.EndDate.Year, scheduleItem.EndDate.Month, scheduleItem.EndDate.Day, scheduleItem.EndTime.Hour, scheduleItem.EndTime.Minute, scheduleItem.EndTime.Second);
                                                }

                                                // update modification date to match with the scheduleitem value
                                                objModifiedTimeProperty.Value = scheduleItem.ZALDAZOLastModificationDate;

                                                string logString = "Updated calendar in Outlook. SID: {0}, Subject: {1}, ZALDAZO LMD: {2}, Outlook LMD {3}";
                                                object[] logParms = { scheduleItem.ScheduleID.ToString(), scheduleItem.Subject, scheduleItem.ModifiedDate.ToString(), objRDOAppointmentItem.LastModificationTime.ToUniversalTime().ToString() };
                                                Debug.WriteLine(logString, logParms);

                                                objRDOAppointmentItem.Send();

                                                
                                                List<CalendarSyncResponse> serverResponseList = new List<CalendarSyncResponse>();
                                                CalendarSyncResponse response = new CalendarSyncResponse();
                                                response.ScheduleID = scheduleItem.ScheduleID;
                                                response.OutlookLastModificationDate = objRDOAppointmentItem.LastModificationTime.ToUniversalTime();
                                                response.ZALDAZOLastModificationDate = scheduleItem.ZALDAZOLastModificationDate;
                                                response.UserID = serviceAccessInstance.ZaldazoUserID;
                                                response.IsNew = false;
                                                response.HashCodeString = scheduleItem.HashCodeString;

                                                serverResponseList.Add(response);

                                                string serializeResponse = Newtonsoft.Json.JsonConvert.SerializeObject(serverResponseList);

                                                serviceAccessInstance.Service.UpdateOutlookSentOnZALDAZOMeetingRequests(serializeResponse);

                                            }
                                            else
                                            {

                                                objModifiedTimeProperty = objUserProperties.Add("ZALDAZOModifiedTime", Redemption.rdoUserPropertyType.olDateTime);
                                                objModifiedTimeProperty.Value = scheduleItem.ZALDAZOLastModificationDate;

                                                // OutlookLastModificationDateTime must be noted before we send, as on send it is updated to last modification date
                                                DateTime modificationDate = objRDOAppointmentItem.LastModificationTime.ToUniversalTime();

                                                objRDOAppointmentItem.Send();

                                                List<CalendarSyncResponse> serverResponseList = new List<CalendarSyncResponse>();
                                                CalendarSyncResponse response = new CalendarSyncResponse();
                                                response.ScheduleID = scheduleItem.ScheduleID;
                                                response.OutlookLastModificationDate = modificationDate;
                                                response.ZALDAZOLastModificationDate = scheduleItem.ZALDAZOLastModificationDate;
                                                response.UserID = serviceAccessInstance.ZaldazoUserID;
                                                response.IsNew = true;
                                                response.HashCodeString = "0";

                                                serverResponseList.Add(response);

                                                string serializeResponse = Newtonsoft.Json.JsonConvert.SerializeObject(serverResponseList);

                                                serviceAccessInstance.Service.UpdateOutlookSentOnZALDAZOMeetingRequests(serializeResponse);

                                            }
                                        }
                                        else
                                        {
                                            // Add new calendar item
                                            objRDOMail = objCalendarItems.Add("IPM.Appointment");
                                            objRDOAppointmentItem = objRDOMail as RDOAppointmentItem;
                                            objRDOAppointmentItem.Start = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.StartTime.Hour, scheduleItem.StartTime.Minute, scheduleItem.StartTime.Second);

                                            objRDOAppointmentItem.Subject = scheduleItem.Subject;
                                            objRDOAppointmentItem.Location = scheduleItem.Location;

                                            objRDOAppointmentItem.BodyFormat = (int)rdoBodyFormat.olFormatHTML;
                                            objRDOAppointmentItem.HTMLBody = scheduleItem.Body;

                                            // Only Add reminder if scheudle hasn't passed
                                            if (scheduleItem.Reminder > 0 && scheduleItem.StartDate >= DateTime.Now.Date.AddDays(-1))
                                            {
                                                objRDOAppointmentItem.ReminderSet = true;
                                                objRDOAppointmentItem.ReminderMinutesBeforeStart = scheduleItem.Reminder;
                                            }
                                                       
                                            else if(!scheduleItem.RecurrencePattern.Recurrence)
                                            {
                                                objRDOAppointmentItem.ReminderSet = false;
                                            }

                                            switch (scheduleItem.ShowAsID)
                                            {
                                                case 1:
                                                    objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olFree;
                                                    break;
                                                case 2:
                                                    objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olBusy;
                                                    break;
                                                case 3:
                                                    objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olOutOfOffice;
                                                    break;
                                                case 4:
                                                    objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olTentative;
                                                    break;
                                            }

                                            objRecipients = objRDOAppointmentItem.Recipients;
                                            foreach (var objRecipientE in scheduleItem.Recipients)
                                            {

                                                objRecipient = null;
                                                ZALDAZOScheduleRecipient scheduleRecipient = objRecipientE as ZALDAZOScheduleRecipient;
                                                objRecipient = objRecipients.Add(scheduleRecipient.EmailAddress);
                                                objRecipient.Type = (int)rdoRecipientType.olTo;
                                                objRecipient.Resolve();
                                                if (objRecipient != null)
                                                {
                                                    Marshal.ReleaseComObject(objRecipient);
                                                    objRecipient = null;
                                                }
                                            }
                                            
                                            objRDOAppointmentItem.MeetingStatus = Redemption.rdoMeetingStatus.olMeeting;

                                            if (scheduleItem.RecurrencePattern.Recurrence)
                                            {
                                                objRecurrencePattern = objRDOAppointmentItem.GetRecurrencePattern();
                                                objRDOAppointmentItem.End = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.EndTime.Hour, scheduleItem.EndTime.Minute, scheduleItem.EndTime.Second);

                                                if (scheduleItem.RecurrencePattern.EndByDate)
                                                {
                                                    objRecurrencePattern.PatternEndDate = scheduleItem.EndDate;
                                                    objRecurrencePattern.EndTime = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.EndTime.Hour, scheduleItem.EndTime.Minute, scheduleItem.EndTime.Second);
                                                }

                                                objRecurrencePattern.PatternStartDate = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.StartTime.Hour, scheduleItem.StartTime.Minute, scheduleItem.StartTime.Second);
                                                objRecurrencePattern.StartTime = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.StartTime.Hour, scheduleItem.StartTime.Minute, scheduleItem.StartTime.Second);
                                             
                                                ConvertToRDORecurrencePattern(scheduleItem.RecurrencePattern, ref objRecurrencePattern);
                                            }
                                            else
                                            {
                                                objRDOAppointmentItem.End = new DateTime(scheduleItem.EndDate.Year, scheduleItem.EndDate.Month, scheduleItem.EndDate.Day, scheduleItem.EndTime.Hour, scheduleItem.EndTime.Minute, scheduleItem.EndTime.Second);
                                            }                                           

                                            objUserProperties = objRDOAppointmentItem.UserProperties;
                                            objUserProperty = objUserProperties.Add("ZALDAZOScheduleID", Redemption.rdoUserPropertyType.olText);
                                            objUserProperty.Value = scheduleItem.ScheduleID.ToString();
                                            objModifiedTimeProperty = objUserProperties.Add("ZALDAZOModifiedTime", Redemption.rdoUserPropertyType.olDateTime);
                                            objModifiedTimeProperty.Value = scheduleItem.ZALDAZOLastModificationDate;

                                            objRDOAppointmentItem.Send();

                                            List<CalendarSyncResponse> serverResponseList = new List<CalendarSyncResponse>();
                                            CalendarSyncResponse response = new CalendarSyncResponse();
                                            response.ScheduleID = scheduleItem.ScheduleID;
                                            response.OutlookLastModificationDate = objRDOAppointmentItem.LastModificationTime.ToUniversalTime();
                                            response.ZALDAZOLastModificationDate = scheduleItem.ZALDAZOLastModificationDate;
                                            response.UserID = serviceAccessInstance.ZaldazoUserID;
                                            response.IsNew = true;
                                            response.HashCodeString = scheduleItem.HashCodeString;

                                            serverResponseList.Add(response);

                                            string serializeResponse = Newtonsoft.Json.JsonConvert.SerializeObject(serverResponseList);

                                            serviceAccessInstance.Service.UpdateOutlookSentOnZALDAZOMeetingRequests(serializeResponse);

                                            string logString = "Added calendar in Outlook. SID: {0}, Subject: {1}, ZALDAZO LMD: {2}, Outlook LMD {3}";
                                            object[] logParms = { scheduleItem.ScheduleID.ToString(), scheduleItem.Subject, scheduleItem.ModifiedDate.ToString(), objRDOAppointmentItem.LastModificationTime.ToUniversalTime().ToString() };
                                            Debug.WriteLine(logString, logParms);
                                        }
                                    }
                                }
                                catch (System.Exception exp)
                                {
                                    LogFileEntry entryLog = new LogFileEntry();
                                    entryLog.Date = System.DateTime.Now;
                                    if (exp != null)
                                    {
                                        try
                                        {
                                        entryLog.ExceptionName = exp.GetType().Name;
                                        }
                                        finally { }
                                        entryLog.ExceptionMessage = exp.Message;
                                        entryLog.StackTrace = exp.StackTrace;
                                    }
                                    else
                                    {
                                        entryLog.ExceptionName = "Exception object is null";
                                    }
                                    entryLog.CustomMessage = "Caused during OutlookController.RDOGetAppointmentsFromZALDAZO";
                                    LogFile.WriteToLogFile(entryLog);
                                }
                                finally
                                {
                                    if (objUserProperty != null)
                                    {
                                        Marshal.ReleaseComObject(objUserProperty);
                                        objUserProperty = null;
                                    }

                                    if (objModifiedTimeProperty != null)
                                    {
                                        Marshal.ReleaseComObject(objModifiedTimeProperty);
                                        objModifiedTimeProperty = null;
                                    }
                                    if (objUserProperties != null)
                                    {
                                        Marshal.ReleaseComObject(objUserProperties);
                                        objUserProperties = null;
                                    }
                                    if (objRecipient != null)
                                    {
                                        Marshal.ReleaseComObject(objRecipient);
                                        objRecipient = null;
                                    }
                                    if (objRecipients != null)
                                    {
                                        Marshal.ReleaseComObject(objRecipients);
                                        objRecipients = null;
                                    }
                                    if (objRecurrencePattern != null)
                                    {
                                        Marshal.ReleaseComObject(objRecurrencePattern);
                                        objRecurrencePattern = null;
                                    }

                                    if (objRDOAppointmentItem != null)
                                    {
                                        Marshal.ReleaseComObject(objRDOAppointmentItem);
                                        objRDOAppointmentItem = null;
                                    }

                                    if (objRDOMail != null)
                                    {
                                        Marshal.ReleaseComObject(objRDOMail);
                                        objRDOMail = null;
                                    }
                                }
                            }
                        }

                        if(!arrangedScheduleItems.AdditionalSchedules)
                        {
                            iteration = 10;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (System.Exception exp)
            {
                LogFileEntry entryLog = new LogFileEntry();
                entryLog.Date = System.DateTime.Now;
                if (exp != null)
                {
                    try
                    {
                    entryLog.ExceptionName = exp.GetType().Name;
                    }
                    finally { }
                    entryLog.ExceptionMessage = exp.Message;
                    entryLog.StackTrace = exp.StackTrace;
                }
                else
                {
                    entryLog.ExceptionName = "Exception object is null";
                }
                entryLog.CustomMessage = "Caused during OutlookController.RDOGetAppointmentsFromZALDAZO";
                LogFile.WriteToLogFile(entryLog);
            }
            finally
            {
                if (objAddressBook != null)
                {
                    Marshal.ReleaseComObject(objAddressBook);
                    objAddressBook = null;
                }

                if (objCalendarItems != null)
                {
                    Marshal.ReleaseComObject(objCalendarItems);
                    objCalendarItems = null;
                }

                if (objFolder != null)
                {
                    Marshal.ReleaseComObject(objFolder);
                    objFolder = null;
                }
                if (objSession != null)
                {
                    Marshal.ReleaseComObject(objSession);
                    objSession = null;
                }
            }

        }

        public static string RDOGetEmailsFromZALDAZOToSendViaOutlook()
        {
            string returnMessage = "0";

            MSOServiceAccess serviceAccessInstance = new MSOServiceAccess();

            if (serviceAccessInstance.SetupCompleted)
            {
                RDOSession objSession = new RDOSession();
                objSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;
                RDOFolder objOutboxFolder = (RDOFolder)objSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderOutbox);
                RDOItems objOutboxItems = (RDOItems)objOutboxFolder.Items;
                RDOAddressEntry objCurrentUser = objSession.CurrentUser;

                RDOMail objRDOMail = null;
                RDORecipients objRecipients = null;
                RDORecipient objRecipient = null, objCCRecipient = null;
                RDOAttachments objRDOAttachments = null;
                RDOAttachment objRDOAttachment = null;
                RDOUserProperties objUserProperties = null;
                RDOUserProperty objUserProperty = null;

                for (int i = 0; i < 10; i++)
                {
                    string returnValue = serviceAccessInstance.Service.GetZALDAZOEmailsToSendViaOutlook(serviceAccessInstance.ZaldazoUserID);
                    if (returnValue == "-1")
                    {
                        returnMessage = "-1";
                    }
                    else if (!string.IsNullOrEmpty(returnValue) && returnValue != "0")
                    {
                        ZALDAZOMailItemList arrangedMailItems = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALDAZOMailItemList>(returnValue);

                        if (arrangedMailItems != null)
                        {

                            List<int> outlookSentMailItems = new List<int>();

                            if (objSession.LoggedOn)
                            {
                                string tempFolder = Path.GetTempPath() + "\\";                                    

                                    foreach (ZALDAZOMailItem mailItem in arrangedMailItems.ZALDAZOMailItems)
                                {
                                    try
                                    {
                                        objRDOMail = null;
                                        objRDOMail = objOutboxItems.Add("IPM.Note");

                                        objRDOMail.BodyFormat = (int)Redemption.rdoBodyFormat.olFormatHTML;
                                        objRDOMail.Subject = mailItem.Subject;
                                        objRDOMail.HTMLBody = mailItem.Body;

                                        objRecipients = objRDOMail.Recipients;
                                        objRecipient = objRecipients.Add(mailItem.MailTo);
                                        objRecipient.Type = (int)rdoRecipientType.olTo;
                                        objRecipient.Resolve();

                                        if (!string.IsNullOrEmpty(mailItem.CC))
                                        {
                                            string[] ccList = mailItem.CC.Split(',');

                                            foreach (string ccItem in ccList)
                                            {
                                                objCCRecipient = null;
                                                objCCRecipient = objRecipients.Add(ccItem);
                                                objCCRecipient.Type = (int)rdoRecipientType.olCC;
                                                objCCRecipient.Resolve();

                                                if (objCCRecipient != null)
                                                {
                                                    Marshal.ReleaseComObject(objCCRecipient);
                                                    objCCRecipient = null;
                                                }
                                            }
                                        }
                                        

                                        if (mailItem.Attachments != null && mailItem.Attachments.Count > 0)
                                        {
                                            objRDOAttachments = objRDOMail.Attachments;

                                            foreach (var aBase64attachment in mailItem.Attachments)
                                            {
                                                ZALDAZOMailAttachment attachmentItem = (ZALDAZOMailAttachment)aBase64attachment;

                                                byte[] fileBytes = Convert.FromBase64String(attachmentItem.AttachmentBase64);

                                                objRDOAttachment = null;
                                                if (attachmentItem.Embedded)
                                                {
                                                    objRDOAttachment = objRDOAttachments.Add(fileBytes);
                                                    objRDOAttachment.ContentID = attachmentItem.AttachmentName;
                                                    objRDOAttachment.Save();
                                                }
                                                else
                                                {
                                                    objRDOAttachment = objRDOAttachments.Add(fileBytes, Redemption.rdoAttachmentType.olByValue, Type.Missing, attachmentItem.AttachmentName);
                                                    objRDOAttachment.FileName = attachmentItem.AttachmentName;
                                                    objRDOAttachment.DisplayName = attachmentItem.AttachmentName;
                                                    objRDOAttachment.Save();
                                                }
                                                if (objRDOAttachment != null)
                                                {
                                                    Marshal.ReleaseComObject(objRDOAttachment);
                                                    objRDOAttachment = null;
                                                }
                                            }
                                        
                                        }

                                        objUserProperties = objRDOMail.UserProperties;
                                        objUserProperty = objUserProperties[serviceAccessInstance.UniqueID];

                                        if (objUserProperty == null)
                                        {
                                            objUserProperty = objUserProperties.Add(serviceAccessInstance.UniqueID, rdoUserPropertyType.olText);
                                        }
                                        objUserProperty.Value = "1";
                                        if (objUserProperty != null)
                                        {
                                            Marshal.ReleaseComObject(objUserProperty);
                                            objUserProperty = null;
                                        }

                                        objUserProperty = objUserProperties["MailItemID"];

                                        if (objUserProperty == null)
                                        {
                                            objUserProperty = objUserProperties.Add("MailItemID", rdoUserPropertyType.olText);
                                        }

                                        objUserProperty.Value = mailItem.MailItemID + ";" + serviceAccessInstance.SentFolderID;

                                        if (objUserProperty != null)
                                        {
                                            Marshal.ReleaseComObject(objUserProperty);
                                            objUserProperty = null;
                                        }
                                        
                                        objRDOMail.Send();
                                        outlookSentMailItems.Add(mailItem.MailItemID);
                                    }
                                    catch (System.Exception exp)
                                    {
                                        LogFileEntry entryLog = new LogFileEntry();
                                        entryLog.Date = System.DateTime.Now;
                                        entryLog.ExceptionName = exp.GetType().Name;
                                        entryLog.ExceptionMessage = exp.Message;
                                        entryLog.StackTrace = exp.StackTrace;
                                        entryLog.CustomMessage = "Caused during OutlookController.RDOGetEmailsFromZALDAZOToSendViaOutlook";
                                        LogFile.WriteToLogFile(entryLog);
                                    }
                                    finally
                                    {
                                        if (objRecipient != null)
                                        {
                                            Marshal.ReleaseComObject(objRecipient);
                                            objRecipient = null;
                                        }
                                        if (objCCRecipient != null)
                                        {
                                            Marshal.ReleaseComObject(objCCRecipient);
                                            objCCRecipient = null;
                                        }
                                        if (objRecipients != null)
                                        {
                                            Marshal.ReleaseComObject(objRecipients);
                                            objRecipients = null;
                                        }
                                        if (objUserProperty != null)
                                        {
                                            Marshal.ReleaseComObject(objUserProperty);
                                            objUserProperty = null;
                                        }
                                        if (objUserProperties != null)
                                        {
                                            Marshal.ReleaseComObject(objUserProperties);
                                            objUserProperties = null;
                                        }
                                        if (objRDOAttachment != null)
                                        {
                                            Marshal.ReleaseComObject(objRDOAttachment);
                                            objRDOAttachment = null;
                                        }
                                        if (objRDOAttachments != null)
                                        {
                                            Marshal.ReleaseComObject(objRDOAttachments);
                                            objRDOAttachments = null;
                                        }

                                        if (objRDOMail != null)
                                        {
                                            Marshal.ReleaseComObject(objRDOMail);
                                            objRDOMail = null;
                                        }

                                    }
                                }

                                serviceAccessInstance.Service.UpdateOutlookSentOnZALDAZOEmails(outlookSentMailItems.ToArray());
                            }

                            if (!arrangedMailItems.AdditionalEmails)
                            {
                               i = 10;
                            }
                        }

                    }
                    else
                    {
                        break;
                    }
                }


                if (objOutboxItems != null)
                {
                    Marshal.ReleaseComObject(objOutboxItems);
                    objOutboxItems = null;
                }

                if (objOutboxFolder != null)
                {
                    Marshal.ReleaseComObject(objOutboxFolder);
                    objOutboxFolder = null;
                }

                if (objCurrentUser != null)
                {
                    Marshal.ReleaseComObject(objCurrentUser);
                    objCurrentUser = null;
                }

                if (objSession != null)
                {
                    Marshal.ReleaseComObject(objSession);
                    objSession = null;
                }
                
                
                
            }

            serviceAccessInstance.Close();
            return returnMessage;
        }
        


        public static void RDOSendEmailTest()
        {
            RDOSession objSession = new RDOSession();
            objSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;
            RDOMail objMail = null;
            RDOFolder objFolder;


            objFolder = (RDOFolder)objSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderOutbox);


            objMail = (RDOMail)objFolder.Items.Add();

            objMail.Recipients.Add("test.recipient@mail.example").Type = (int)rdoRecipientType.olTo;
            objMail.Subject = "Test email sent via Redemption";
            objMail.Body = "Test email body";

            objMail.Send();

            if (objMail != null)
            {
                Marshal.ReleaseComObject(objMail);
                objMail = null;
            }

            if (objFolder != null)
            {
                Marshal.ReleaseComObject(objFolder);
                objFolder = null;
            }

            if (objSession != null)
            {
                Marshal.ReleaseComObject(objSession);
                objSession = null;
            }
        }


        public static string GetSenderSMTPAddress(MailItem mail)
        {
            string PR_SMPT_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";

            if (mail == null)
            {
                throw new System.ArgumentNullException();
            }

            if (mail.SenderEmailType == "EX")
            {
                AddressEntry sender = mail.Sender;
                if (sender != null)
                {
                    if (sender.AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry || sender.AddressEntryUserType == OlAddressEntryUserType.olExchangeRemoteUserAddressEntry)
                    {
                        //Use the ExchangeUser object PrimarySMTPAddress
                        ExchangeUser exchUser = sender.GetExchangeUser();
                        if (exchUser != null)
                        {
                            return exchUser.PrimarySmtpAddress;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return sender.PropertyAccessor.GetProperty(PR_SMPT_ADDRESS) as string;
                    }
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return mail.SenderEmailAddress;
            }
        }
    }
}
