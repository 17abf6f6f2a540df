using Microsoft.Office.Interop.Outlook;
using Redemption;
using System;
using System.Resources;
using System.Collections.Generic;

using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Windows.Interop;

using Newtonsoft.Json;

using System.Security.Cryptography;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    public static partial class OutlookController
    {

        public static void RDOSyncUpdatedAppointments(DateTime lastModificationTime)
        { 

            // Initialize the gateway for redemption.
            RDOSession mapi1 = new RDOSession();
            mapi1.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;

            RDOFolder rdoCalendarFolder = null; 
            RDOItems rdoCalendarItems = null;
            RDOItems rdoCalendarFilteredItems = null;

            RDOFolder rdoDeletedFolder = null; 
            RDOItems rdoDeletedItems = null;
            RDOItems rdoDeletedFilteredItems = null;

            MSOServiceAccess service = new MSOServiceAccess();

            try
            {

                rdoCalendarFolder = mapi1.GetDefaultFolder(
                           rdoDefaultFolders.olFolderCalendar);

                if(rdoCalendarFolder != null)
                {

                    rdoCalendarItems = rdoCalendarFolder.Items;

                    string condition = "LastModificationTime > '" + lastModificationTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";

                    rdoCalendarFilteredItems = rdoCalendarItems.Restrict(condition);

                    int rdoCalendarItemsCount = rdoCalendarFilteredItems.Count;

                    // only for unit test IT
                    if (ZaldazoCalendar.Environment == 3) Debug.WriteLine("Total Updates Outlook > ZALDAZO: " + rdoCalendarItemsCount.ToString());

                    for (int rdoCalendarItemCounter = rdoCalendarItemsCount; rdoCalendarItemCounter >= 1; rdoCalendarItemCounter--)
                    {

                        // Process only appointments.
                        if (rdoCalendarFilteredItems[rdoCalendarItemCounter] is Redemption.RDOAppointmentItem)
                        {

                            RDOAppointmentItem appointment = null;
                            RDOUserProperties userProperties = null;
                            RDOUserProperty scheduleIdProperty = null, modifiedTimeProperty = null;

                            try
                            {
                                // Accesing the read appointment item.
                                appointment = rdoCalendarFilteredItems[rdoCalendarItemCounter] as RDOAppointmentItem;

                                string response = RDOSyncAppointment(appointment, true, false);

                                string[] responseArray = response.Split(';');
                                //# update ZALDAZO when only sync was successful, call after API is done
                                if (responseArray.Length == 2 && responseArray[0] == "3")
                                {

                                    userProperties = appointment.UserProperties;
                                    scheduleIdProperty = userProperties["ZALDAZOScheduleID"];
                                    modifiedTimeProperty = userProperties["ZALDAZOModifiedTime"];

                                    if (scheduleIdProperty != null && modifiedTimeProperty != null)
                                    {
                                        //# Call ZALDAZO API
                                        List<CalendarSyncResponse> syncResponse = new List<CalendarSyncResponse>();

                                        CalendarSyncResponse syncResponseItem = new CalendarSyncResponse();
                                        syncResponseItem.ScheduleID = Convert.ToInt32(scheduleIdProperty.Value);
                                        syncResponseItem.OutlookLastModificationDate = appointment.LastModificationTime.ToUniversalTime();
                                        syncResponseItem.ZALDAZOLastModificationDate = modifiedTimeProperty.Value;
                                        syncResponseItem.IsNew = false;
                                        syncResponseItem.UserID = service.ZaldazoUserID;
                                        syncResponseItem.HashCodeString = responseArray[1];

                                        syncResponse.Add(syncResponseItem);

                                        String jsonString = JsonConvert.SerializeObject(syncResponse);
                                        service.Service.UpdateZALDAZOCalendarOnExchange(jsonString);
                                    }

                                }
                            }
                            finally
                            {
                                if (scheduleIdProperty != null)
                                {
                                    Marshal.ReleaseComObject(scheduleIdProperty);
                                    scheduleIdProperty = null;
                                }
                                if (modifiedTimeProperty != null)
                                {
                                    Marshal.ReleaseComObject(modifiedTimeProperty);
                                    modifiedTimeProperty = null;
                                }
                                if (userProperties != null)
                                {
                                    Marshal.ReleaseComObject(userProperties);
                                    userProperties = null;
                                }
                                if (appointment != null)
                                {
                                    Marshal.ReleaseComObject(appointment);
                                    appointment = null;
                                }
                            }
                        }
                    } // for

                }



                // DELETED ITEMS
                rdoDeletedFolder = mapi1.GetDefaultFolder(    
                            rdoDefaultFolders.olFolderDeletedItems);

                if (rdoDeletedFolder != null)
                {

                    rdoDeletedItems = rdoDeletedFolder.Items;
                    string condition = "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZOScheduleID\" is not null and \"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZODeletedSchedule\" is null ";

                    rdoDeletedFilteredItems = rdoDeletedItems.Restrict(condition);

                    int rdoDeletedItemsCount = rdoDeletedFilteredItems.Count;

                    // only for unit test IT
                    if (ZaldazoCalendar.Environment == 3) Debug.WriteLine("Total Deletes Outlook > ZALDAZO: " + rdoDeletedItemsCount.ToString());

                    for (int rdoDeletedItemCounter = rdoDeletedItemsCount; rdoDeletedItemCounter >= 1; rdoDeletedItemCounter--)
                    {

                        // Process only appointments.
                        if (rdoDeletedFilteredItems[rdoDeletedItemCounter] is Redemption.RDOAppointmentItem)
                        {

                            RDOAppointmentItem appointment = null;

                            try
                            {
                                // Accesing the read appointment item.
                                appointment = rdoDeletedFilteredItems[rdoDeletedItemCounter] as RDOAppointmentItem;

                                RDOSyncAppointment(appointment, false, true);

                            }
                            finally
                            {
                                if (appointment != null)
                                {
                                    Marshal.ReleaseComObject(appointment);
                                    appointment = null;
                                }
                            }
                        }
                    } // for





                }

            }
            catch (Exception ex)
            {
                LogFileEntry entry = new LogFileEntry();
                entry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        entry.ExceptionName = ex.GetType().Name;
                    }
                    finally { }

                    entry.ExceptionMessage = ex.Message;
                    entry.StackTrace = ex.StackTrace;
                }
                else
                {
                    entry.ExceptionName = "Exception object is null";
                }

                entry.CustomMessage = "Caused during OutlookController.RDOSyncUpdatedAppointments";
                // we have no idea if this will work, so we skip exception here
                LogFile.WriteToLogFile(entry);
            }
            finally
            {
                if (rdoCalendarFilteredItems != null)
                {
                    Marshal.ReleaseComObject(rdoCalendarFilteredItems);
                    rdoCalendarFilteredItems = null;
                }
                if (rdoCalendarItems != null)
                {
                    Marshal.ReleaseComObject(rdoCalendarItems);
                    rdoCalendarItems = null;
                }
                if (rdoCalendarFolder != null)
                {
                    Marshal.ReleaseComObject(rdoCalendarFolder);
                    rdoCalendarFolder = null;
                }

                if (rdoDeletedFilteredItems != null)
                {
                    Marshal.ReleaseComObject(rdoDeletedFilteredItems);
                    rdoDeletedFilteredItems = null;
                }
                if (rdoDeletedItems != null)
                {
                    Marshal.ReleaseComObject(rdoDeletedItems);
                    rdoDeletedItems = null;
                }
                if (rdoDeletedFolder != null)
                {
                    Marshal.ReleaseComObject(rdoDeletedFolder);
                    rdoDeletedFolder = null;
                }
                if (mapi1 != null)
                {
                    Marshal.ReleaseComObject(mapi1);
                    mapi1 = null;
                }

                service.Close();
            }
        }

        public static void RDOSyncNewAppointments()
        {
            if (ZaldazoCalendar.Environment == 3) Debug.WriteLine("Processing new appointments");

            // Initialize the gateway for redemption.
            RDOSession mapi1 = new RDOSession();
            mapi1.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;

            RDOFolder rdoCalendarFolder = null;
            RDOItems rdoCalendarItems = null;
            RDOItems rdoCalendarFilteredItems = null;

            MSOServiceAccess service = new MSOServiceAccess();

            try
            {

                rdoCalendarFolder = mapi1.GetDefaultFolder(
                           rdoDefaultFolders.olFolderCalendar);

                if (rdoCalendarFolder != null)
                {

                    rdoCalendarItems = rdoCalendarFolder.Items;

                    string condition = "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZOScheduleID\" IS NULL";

                    rdoCalendarFilteredItems = rdoCalendarItems.Restrict(condition);

                    int rdoCalendarItemsCount = rdoCalendarFilteredItems.Count;

                    for (int rdoCalendarItemCounter = rdoCalendarItemsCount; rdoCalendarItemCounter >= 1; rdoCalendarItemCounter--)
                    {

                        if (ZaldazoCalendar.Environment == 3) Debug.WriteLine("Schedule " + rdoCalendarItemCounter.ToString() + "/" + rdoCalendarFilteredItems.Count.ToString() 
                        + " (TOTAL: " + rdoCalendarItemsCount+ ")");

                        // Process only appointments.
                        if (rdoCalendarFilteredItems[rdoCalendarItemCounter] is Redemption.RDOAppointmentItem)
                        {

                            RDOAppointmentItem appointment = null;
                            RDOUserProperties userProperties = null;
                            RDOUserProperty scheduleIdProperty = null, modifiedTimeProperty = null;

                            try
                            {
                                // Accesing the read appointment item.
                                appointment = rdoCalendarFilteredItems[rdoCalendarItemCounter] as RDOAppointmentItem;

                                string response = RDOSyncAppointment(appointment, false, false);

                                string[] responseArray = response.Split(';');
                                //# update ZALDAZO when only sync was successful, call after API is done
                                if (responseArray.Length == 2 && responseArray[0] == "1")
                                {

                                    userProperties = appointment.UserProperties;
                                    scheduleIdProperty = userProperties["ZALDAZOScheduleID"];
                                    modifiedTimeProperty = userProperties["ZALDAZOModifiedTime"];

                                    if (scheduleIdProperty != null && modifiedTimeProperty != null)
                                    {
                                        //# Call ZALDAZO API
                                        List<CalendarSyncResponse> syncResponse = new List<CalendarSyncResponse>();

                                        CalendarSyncResponse syncResponseItem = new CalendarSyncResponse();
                                        syncResponseItem.ScheduleID = Convert.ToInt32(scheduleIdProperty.Value);
                                        syncResponseItem.OutlookLastModificationDate = appointment.LastModificationTime.ToUniversalTime();
                                        syncResponseItem.ZALDAZOLastModificationDate = modifiedTimeProperty.Value;
                                        syncResponseItem.IsNew = true;
                                        syncResponseItem.UserID = service.ZaldazoUserID;
                                        syncResponseItem.HashCodeString = responseArray[1];

                                        syncResponse.Add(syncResponseItem);

                                        String jsonString = JsonConvert.SerializeObject(syncResponse);
                                        service.Service.UpdateZALDAZOCalendarOnExchange(jsonString);
                                    }

                                }
                            }
                            finally
                            {
                                if (scheduleIdProperty != null)
                                {
                                    Marshal.ReleaseComObject(scheduleIdProperty);
                                    scheduleIdProperty = null;
                                }
                                if (modifiedTimeProperty != null)
                                {
                                    Marshal.ReleaseComObject(modifiedTimeProperty);
                                    modifiedTimeProperty = null;
                                }
                                if (userProperties != null)
                                {
                                    Marshal.ReleaseComObject(userProperties);
                                    userProperties = null;
                                }
                                if (appointment != null)
                                {
                                    Marshal.ReleaseComObject(appointment);
                                    appointment = null;
                                }
                            }
                        }
                    } // for

                }

            }
            catch (Exception ex)
            {
                LogFileEntry entry = new LogFileEntry();
                entry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        entry.ExceptionName = ex.GetType().Name;
                    }
                    finally { }

                    entry.ExceptionMessage = ex.Message;
                    entry.StackTrace = ex.StackTrace;
                }
                else
                {
                    entry.ExceptionName = "Exception object is null";
                }

                entry.CustomMessage = "Caused during OutlookController.RDOSyncNewAppointments";
                // we have no idea if this will work, so we skip exception here
                LogFile.WriteToLogFile(entry);
            }
            finally
            {
                if (rdoCalendarFilteredItems != null)
                {
                    Marshal.ReleaseComObject(rdoCalendarFilteredItems);
                    rdoCalendarFilteredItems = null;
                }
                if (rdoCalendarItems != null)
                {
                    Marshal.ReleaseComObject(rdoCalendarItems);
                    rdoCalendarItems = null;
                }
                if (rdoCalendarFolder != null)
                {
                    Marshal.ReleaseComObject(rdoCalendarFolder);
                    rdoCalendarFolder = null;
                }
                if (mapi1 != null)
                {
                    Marshal.ReleaseComObject(mapi1);
                    mapi1 = null;
                }
                service.Close();
            }
        }
    }
}
