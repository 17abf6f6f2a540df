/*
 * Shows a progress window that, as soon as it is built, starts a background pass over the calendar
 * folder of the add-in's MAPI session and syncs each appointment whose ZALDAZO.SelectedAppointment
 * user property matches '1'. For each such item it clears the flag, saves the item and hands it to
 * OutlookController.RDOSyncAppointmentAsync. On a success reply it posts a one-element JSON list
 * (schedule ID, both modification times, user ID and hash) to the service. The worker drives the
 * progress bar, the result list and the Close button through helpers that marshal to the UI
 * thread, and closing the window sets a shared cancelled flag that the loop checks before each
 * sync call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Runtime.InteropServices;
using System.Diagnostics;

using Redemption;
using Newtonsoft.Json;


namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// Interaction logic for ApointmentSync.xaml
    /// </summary>
    public partial class ApointmentSync : Window
    {
        /// <summary>
        /// These delegates match the helper signatures so that Dispatcher.Invoke can call the same
        /// helper again on the UI thread.
        /// </summary>
        private delegate void UpdateProgressBarDelegate(double total, double current, string lblCurrent, string lblCounter);
        private delegate void UpdateDetailsListboxDelegate(string text);
        private delegate void UpdateCloseButtonDelegate(bool enabled);

        /// <summary>
        /// Set by the Closed handler on the UI thread and read by the worker loop. Once it is set,
        /// the loop stops calling the sync service but still walks, unflags and saves the remaining
        /// items.
        /// </summary>
        private bool cancelled;

        /// <summary>
        /// Disables Close until the worker reports that it finished or failed, hooks Closed so
        /// closing sets cancelled, then starts SyncAppointment on the thread pool. The constructor
        /// does not wait for it.
        /// </summary>
        public ApointmentSync()
        {
            try
            {
                InitializeComponent();

                cancelled = false;
                UpdateCloseButton(false);

                this.Closed += ApointmentSync_Closed;

                Task.Run(() => SyncAppointment());
            }
            catch (Exception e)
            {
                // A setup failure is logged rather than thrown, so if it happens before Task.Run
                // the window stays open with no sync running.
                LogFileEntry Error = new LogFileEntry();
                Error.Date = DateTime.Now;
                if (e != null)
                {
                    try
                    {
                        // Getting the type name has its own empty catch so that the message and
                        // stack trace are still recorded.
                        Error.ExceptionName = e.GetType().Name;
                    }
                    catch { }

                    Error.ExceptionMessage = e.Message;
                    Error.StackTrace = e.StackTrace;
                }
                else
                {
                    Error.ExceptionName = "Exception object is null";
                }

                Error.CustomMessage = "Caused during ApointmentSync.xaml.cs";
                LogFile.WriteToLogFile(Error);
            }
        }

        /// <summary>
        /// Runs on the UI thread for any close, including the one from Button_Click.
        /// </summary>
        private void ApointmentSync_Closed(object sender, EventArgs e)
        {
            this.cancelled = true;
        }

        /// <summary>
        /// Runs on a pool thread. The COM references sit in locals so that the finally block can
        /// release them, children before parents, and close the service client whether the pass
        /// finished or failed. An exception anywhere in the loop, such as from Convert.ToInt32 or
        /// the service call, ends the whole pass in the catch, which logs it and re-enables Close.
        /// </summary>
        private async void SyncAppointment()
        {
            RDOSession objSession = null;
            RDOFolder objFolder = null;
            RDOItems objAppointmentItems = null;
            RDOItems objRestAppointmentItems = null;

            MSOServiceAccess ZaldazoService = new MSOServiceAccess();

            try
            {
                /* Load Session */
                objSession = new RDOSession();
                // Attaches the RDO session to the MAPI object the add-in already holds instead of
                // opening a separate logon.
                objSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;

                /* Load Calendar Folder of Current Session */
                objFolder = objSession.GetDefaultFolder(rdoDefaultFolders.olFolderCalendar);
                objAppointmentItems = objFolder.Items;

                string strRestrictFilter = "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZO.SelectedAppointment\" like '1' ";
                // Restrict returns a filtered collection, so only items whose
                // ZALDAZO.SelectedAppointment value matches '1' are visited.
                objRestAppointmentItems = objAppointmentItems.Restrict(strRestrictFilter);

                int iRestItemsCount = objRestAppointmentItems.Count;

                int iCounter = 1;

                // RDO collections are indexed from 1, so i runs from Count down to 1 while
                // iCounter rises for display. With 3 items, i = 3 shows "1/3" and i = 1 shows
                // "3/3".
                for (int i = iRestItemsCount; i > 0; i--)
                {
                    string lblCurrentDocumentText = "";
                    string lblCurrentDocumentCountText = "";

                    // Items that are not appointments get no label or sync, but iCounter still
                    // advances past them.
                    if (objRestAppointmentItems[i] is RDOAppointmentItem)
                    {
                        RDOAppointmentItem objTempAppointment = objRestAppointmentItems[i] as RDOAppointmentItem;

                        RDOUserProperties objTempProperties = null;
                        RDOUserProperty objTempSchedulePropertyID = null;
                        RDOUserProperty objTempModifiedTime = null;

                        try
                        {
                            string strTempAppointmentSubject = objTempAppointment.Subject;
                            // An empty subject shows as "(No Subject)". A 75-character subject is
                            // cut to its first 60 characters plus "...", giving 63 characters.
                            if (string.IsNullOrEmpty(strTempAppointmentSubject))
                                strTempAppointmentSubject = "(No Subject)";

                            else if (strTempAppointmentSubject.Length > 60)
                                strTempAppointmentSubject = strTempAppointmentSubject.Substring(0, 60) + "...";

                            lblCurrentDocumentText = "Syncing " + strTempAppointmentSubject + "...";

                            lblCurrentDocumentCountText = iCounter.ToString() + "/" + iRestItemsCount.ToString();

                            // From this worker thread the call blocks until the UI thread has
                            // applied the new values.
                            UpdateProgressBar(iRestItemsCount, iCounter, lblCurrentDocumentText, lblCurrentDocumentCountText);

                            Debug.WriteLine(objTempAppointment.Subject);

                            objTempProperties = objTempAppointment.UserProperties;
                            objTempSchedulePropertyID = objTempProperties["ZALDAZO.SelectedAppointment"];

                            // The flag is cleared and saved before the cancellation check and
                            // before any reply arrives, so the item drops out of the selection
                            // even if the pass is cancelled or the sync fails.
                            objTempSchedulePropertyID.Value = "0";
                            objTempAppointment.Save();


                            // continue still runs the finally block below, so this item's COM
                            // objects are released before the next index.
                            if (cancelled)
                            {
                                continue;
                            }

                            else
                            {
                                // The reply is either "code;hash" for codes 1 and 3 or a bare
                                // code. A null or empty reply writes no line to the list for this
                                // item.
                                string strAppointmentData = await OutlookController.RDOSyncAppointmentAsync(objTempAppointment, true);

                                if (!string.IsNullOrEmpty(strAppointmentData))
                                {
                                    string[] appointmentData = strAppointmentData.Split(';');

                                    // Code 1 marks a newly created schedule. Both properties are
                                    // read from the item again after the sync call; if either one
                                    // is missing, the item is reported as failed and nothing is
                                    // posted.
                                    if (appointmentData.Length == 2 && appointmentData[0] == "1")
                                    {
                                        objTempProperties = objTempAppointment.UserProperties;
                                        objTempSchedulePropertyID = objTempProperties["ZALDAZOScheduleID"];
                                        objTempModifiedTime = objTempProperties["ZALDAZOModifiedTime"];

                                        if (objTempSchedulePropertyID != null && objTempModifiedTime != null)
                                        {
                                            List<CalendarSyncResponse> CalendarSync = new List<CalendarSyncResponse>();
                                            CalendarSyncResponse CalendarSyncInfo = new CalendarSyncResponse();
                                            // A schedule ID that is not numeric throws here and
                                            // ends the whole pass through the outer catch.
                                            CalendarSyncInfo.ScheduleID = Convert.ToInt32(objTempSchedulePropertyID.Value);
                                            // The item's own modification time is sent in UTC,
                                            // while the service-side time is passed exactly as it
                                            // is stored on the item.
                                            CalendarSyncInfo.OutlookLastModificationDate = objTempAppointment.LastModificationTime.ToUniversalTime();
                                            CalendarSyncInfo.ZALDAZOLastModificationDate = objTempModifiedTime.Value;
                                            CalendarSyncInfo.IsNew = true;
                                            CalendarSyncInfo.UserID = ZaldazoService.ZaldazoUserID;
                                            CalendarSyncInfo.HashCodeString = appointmentData[1];
                                            CalendarSync.Add(CalendarSyncInfo);

                                            // The service receives a JSON array even though it
                                            // holds only this one appointment.
                                            string CalendarSyncJson = JsonConvert.SerializeObject(CalendarSync);
                                            ZaldazoService.Service.UpdateZALDAZOCalendarOnExchange(CalendarSyncJson);

                                            UpdateDetailsListbox("Sync completed. (" + strTempAppointmentSubject + ")");
                                        }
                                        else
                                        {
                                            UpdateDetailsListbox("Sync failed. (" + strTempAppointmentSubject + ")");
                                        }
                                    }

                                    /* Zaldazo-CalendarID was created EARLIER */
                                    else if (appointmentData.Length == 2 && appointmentData[0] == "3")
                                    {
                                        // Code 3 takes the same path as code 1, except that IsNew
                                        // is false and the message reads "Appointment updated".
                                        objTempProperties = objTempAppointment.UserProperties;
                                        objTempSchedulePropertyID = objTempProperties["ZALDAZOScheduleID"];
                                        objTempModifiedTime = objTempProperties["ZALDAZOModifiedTime"];

                                        if (objTempSchedulePropertyID != null && objTempModifiedTime != null)
                                        {
                                            List<CalendarSyncResponse> CalendarSync = new List<CalendarSyncResponse>();
                                            CalendarSyncResponse CalendarSyncInfo = new CalendarSyncResponse();
                                            CalendarSyncInfo.ScheduleID = Convert.ToInt32(objTempSchedulePropertyID.Value);
                                            CalendarSyncInfo.OutlookLastModificationDate = objTempAppointment.LastModificationTime.ToUniversalTime();
                                            CalendarSyncInfo.ZALDAZOLastModificationDate = objTempModifiedTime.Value;
                                            CalendarSyncInfo.IsNew = false;
                                            CalendarSyncInfo.UserID = ZaldazoService.ZaldazoUserID;
                                            CalendarSyncInfo.HashCodeString = appointmentData[1];
                                            CalendarSync.Add(CalendarSyncInfo);

                                            string CalendarSyncJson = JsonConvert.SerializeObject(CalendarSync);
                                            ZaldazoService.Service.UpdateZALDAZOCalendarOnExchange(CalendarSyncJson);

                                            UpdateDetailsListbox("Appointment updated. (" + strTempAppointmentSubject + ")");
                                        }
                                        else
                                        {
                                            UpdateDetailsListbox("Sync failed. (" + strTempAppointmentSubject + ")");
                                        }
                                    }

                                    else if (strAppointmentData == "5")
                                    {
                                        UpdateDetailsListbox("Rentarel change detected. This apointment will automatically be synced on the next auto-sync. (" + strTempAppointmentSubject + ")");
                                    }

                                    else if (strAppointmentData == "6")
                                    {
                                        UpdateDetailsListbox("Unable to sync due to conflict. (" + strTempAppointmentSubject + ")");
                                    }

                                    else if (strAppointmentData == "2")
                                    {
                                        UpdateDetailsListbox("Previously synced. (" + strTempAppointmentSubject + ")");
                                    }

                                    else
                                    {
                                        UpdateDetailsListbox("Sync failed. (" + strTempAppointmentSubject + ")");
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // Releasing these in every iteration stops COM references from
                            // building up across a large selection.
                            if (objTempSchedulePropertyID != null)
                            {
                                Marshal.ReleaseComObject(objTempSchedulePropertyID);
                                objTempSchedulePropertyID = null;
                            }
                            if (objTempModifiedTime != null)
                            {
                                Marshal.ReleaseComObject(objTempModifiedTime);
                                objTempModifiedTime = null;
                            }
                            if (objTempProperties != null)
                            {
                                Marshal.ReleaseComObject(objTempProperties);
                                objTempProperties = null;
                            }
                            if (objTempAppointment != null)
                            {
                                Marshal.ReleaseComObject(objTempAppointment);
                                objTempAppointment = null;
                            }
                        }
                    }

                    // This is skipped when continue runs, because continue jumps straight to the
                    // next index.
                    iCounter += 1;
                }

                // Also reached after a cancelled pass, since cancellation only skips the sync
                // calls and does not leave the loop.
                UpdateDetailsListbox("Done!");
                UpdateCloseButton(true);
            }
            catch (Exception e)
            {
                LogFileEntry Error = new LogFileEntry();
                Error.Date = DateTime.Now;
                Error.ExceptionName = e.GetType().Name;
                Error.ExceptionMessage = e.Message;
                Error.StackTrace = e.StackTrace;
                Error.CustomMessage = "Caused during ApointmentSync.SyncAppointment";
                LogFile.WriteToLogFile(Error);

                UpdateDetailsListbox("Sync failed.");
                UpdateCloseButton(true);
            }
            finally
            {
                // Released in reverse order of acquisition, with the filtered items before the
                // collection, folder and session they came from.
                if (objRestAppointmentItems != null)
                {
                    Marshal.ReleaseComObject(objRestAppointmentItems);
                    objRestAppointmentItems = null;
                }
                if (objAppointmentItems != null)
                {
                    Marshal.ReleaseComObject(objAppointmentItems);
                    objAppointmentItems = null;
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

                // Runs after success, failure or cancellation, so the service client is closed
                // once per pass.
                ZaldazoService.Close();
            }
        }

        /// <summary>
        /// Each UI helper checks whether it is on the control's dispatcher thread. If it is, it
        /// updates the control directly; if not, it sends the same call through the dispatcher.
        /// </summary>
        private void UpdateProgressBar(double total, double current, string lblCurrent, string lblCounter)
        {
            if (this.progressBar.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                this.progressBar.Maximum = total;
                this.progressBar.Value = current;
                this.lblCurrentDocument.Content = lblCurrent;
                this.lblDocumentCount.Content = lblCounter;
            }
            else
            {
                UpdateProgressBarDelegate d = new UpdateProgressBarDelegate(UpdateProgressBar);
                // Dispatcher.Invoke is synchronous, so the worker waits here until the UI thread
                // has run the update.
                this.progressBar.Dispatcher.Invoke(d, new object[] { total, current, lblCurrent, lblCounter });
            }
        }

        private void UpdateDetailsListbox(string text)
        {
            if (this.lstDetails.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                ListBoxItem tempItem = new ListBoxItem();
                tempItem.Content = text;
                this.lstDetails.Items.Add(tempItem);
                // Scrolling to the new item keeps the latest result visible as the list grows.
                this.lstDetails.ScrollIntoView(tempItem);
            }
            else
            {
                UpdateDetailsListboxDelegate d = new UpdateDetailsListboxDelegate(UpdateDetailsListbox);
                this.lstDetails.Dispatcher.Invoke(d, new object[] { text });
            }
        }

        private void UpdateCloseButton(bool enabled)
        {
            if (this.btnClose.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                this.btnClose.IsEnabled = enabled;
            }
            else
            {
                UpdateCloseButtonDelegate d = new UpdateCloseButtonDelegate(UpdateCloseButton);
                this.btnClose.Dispatcher.Invoke(d, new object[] { enabled });
            }
        }

        /// <summary>
        /// Close raises Closed, which sets cancelled. Because the button is enabled only after the
        /// pass ends, the flag has no running loop left to affect when the window is closed this
        /// way.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
