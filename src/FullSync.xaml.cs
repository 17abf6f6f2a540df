/*
 * Runs a one-time sync of existing Outlook mail folders and/or the default calendar from a WPF
 * dialog. btnNext_Click reads two checkboxes and starts CategorizeEmails on a thread-pool task.
 * That method opens a Redemption session on the add-in's MAPI object, builds a list of folder
 * entry IDs and walks it: appointments are synced one at a time, and mail items are handed to
 * OutlookController in parallel sets of 20. The UI is updated through methods that marshal
 * themselves onto the dispatcher thread. The cancelTask and closeWindow fields are shared by the
 * UI thread and the worker, and the worker polls cancelTask between folders, items and sets.
 */
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using Redemption;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// Interaction logic for FullSync.xaml
    /// </summary>
    public partial class FullSync : Window
    {
        /// <summary>
        /// These delegates match the signatures of the UI-update methods below, so each method can
        /// re-invoke itself through Dispatcher.Invoke when it is called from a worker thread.
        /// </summary>
        public delegate void SetupCompletedDelegate(bool completed, bool fullsynccompleted, bool email_sync, bool calendar_sync);
        public delegate void UpdateProgressBarDelegate(double total, double current, bool reset);
        public delegate void UpdateProgressBar2Delegate(double total, double current);
        public delegate void UpdateProgressLabelDelegate(string text);

        #region Variables
        /// <summary>
        /// The Outlook objects are taken in the constructor; categories and category are only
        /// released in FullSync_Closing.
        /// </summary>
        Microsoft.Office.Interop.Outlook.Application app = null;
        Microsoft.Office.Interop.Outlook._NameSpace session = null;
        Microsoft.Office.Interop.Outlook.Categories categories = null;
        Microsoft.Office.Interop.Outlook.Category category = null;
        /// <summary>
        /// This is created on the worker thread in CategorizeEmails and used there to open folders
        /// by entry ID.
        /// </summary>
        RDOSession rdoSession = null;

        /// <summary>
        /// When this is true the window closes without a confirmation prompt. It is set once a run
        /// finishes, when there was nothing to sync, or after the user confirms through
        /// btnClose_Click.
        /// </summary>
        bool closeWindow = false;
        /// <summary>
        /// This is set from the UI thread when the user confirms exit. The worker only reads it
        /// between folders, appointments and email sets, so work already started on a set finishes
        /// first.
        /// </summary>
        bool cancelTask = false;
        #endregion

        #region Form Setup
        public FullSync()
        {
            InitializeComponent();

            this.closeWindow = false;
            this.cancelTask = false;
            this.Closing += FullSync_Closing;

            // Binds to the running Outlook instance of the add-in; the categories collection comes
            // from the same session.
            this.app = Globals.ThisAddIn.Application;
            this.session = app.Session;
            this.categories = this.session.Categories;


            this.progressBar.Minimum = 0;
            this.progressBar.Maximum = 100;
            this.progressBar.Value = 0;
            // The maximum of progressBar2 is set later by UpdateProgressBar2 to the number of
            // folders in the run.
            this.progressBar2.Minimum = 0;

            this.progressBar.Visibility = System.Windows.Visibility.Hidden;
            this.progressBar2.Visibility = System.Windows.Visibility.Hidden;
        }
        #endregion

        #region Events
        /// <summary>
        /// Both buttons are disabled for the whole run; SetupCompleted or the failure handler in
        /// CategorizeEmails turns them back on.
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            this.progressBar.Value = 0;
            this.progressBar2.Value = 0;
            this.btnNext.IsEnabled = false;
            this.btnClose.IsEnabled = false;

            if ((this.chkSyncExistingEmails.IsChecked.HasValue && this.chkSyncExistingEmails.IsChecked.Value) || (this.chkEnableCalendarAutoSync.IsChecked.HasValue && this.chkEnableCalendarAutoSync.IsChecked.Value))
            {
                // The worker gets copies of the checkbox values, because it cannot read WPF
                // controls from the thread pool.
                bool sync_email = this.chkSyncExistingEmails.IsChecked.Value;
                bool sync_calendar = this.chkEnableCalendarAutoSync.IsChecked.Value;

                progressBar.Visibility = System.Windows.Visibility.Visible;
                progressBar2.Visibility = System.Windows.Visibility.Visible;

                // CategorizeEmails is async void and is started on the thread pool. Its awaits
                // therefore resume on pool threads, which is why every UI update goes through the
                // dispatcher-checking helpers.
                Task.Run(() => {
                    CategorizeEmails(sync_email, sync_calendar);
                });
            }
            else 
            {
                // With neither option checked nothing runs; closeWindow lets the next close go
                // through without the exit prompt.
                this.closeWindow = true;
                this.btnNext.IsEnabled = true;
                this.btnClose.IsEnabled = true;
            }
        }

        private async void CategorizeEmails(bool sync_emails, bool sync_calendar)
        {
            #region 1. Categorize All Emails/Calendars

            //VARS
            Globals.ThisAddIn.SyncInProcess = true;
            // Both add-in flags stay raised while the run works; every exit path below lowers them
            // again.
            Globals.ThisAddIn.CalendarSyncInProcess = true;
            List<string> folder_list = new List<string>();
            // This sentinel stays in place when the calendar is not synced, so no mail folder's
            // entry ID matches the calendar test in the loop.
            string calendar_entry_id = "EMPTY";

            //STEP 01: Catagorize Emails/Calendar
            try
            {
                // Creates the Redemption session from a fixed COM CLSID and attaches it to the
                // add-in's existing MAPI object, so it uses Outlook's logged-on profile instead of
                // a new logon.
                this.rdoSession = (RDOSession)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("29AB7A12-B531-450E-8F7A-EA94C2F3C05F")));
                this.rdoSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;

                #region Get Folders to sync
                if (sync_emails)
                {
                    this.UpdateProgressLabel("Getting folders...");
                    folder_list = OutlookController.RDOGetOutlookFolders();
                }
                if (sync_calendar)
                {
                    RDOFolder calendarFolder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderCalendar);
                    calendar_entry_id = calendarFolder.EntryID;
                    // The calendar ID is appended after the mail folders, so the calendar is
                    // processed last.
                    folder_list.Add(calendar_entry_id);
                }
                #endregion

                #region Categorize/Sync all emails/calendar in folders
                int pos = 0;
                // A failure in one folder is recorded here and the loop goes on to the next
                // folder. The final result then reads "Completed with errors", and SetupCompleted
                // records the full sync as not completed.
                bool syncFailed = false;
                foreach (String entryID in folder_list)
                {
                    // Cancelling between folders lowers both in-process flags and leaves the loop.
                    // Completion is then not reported and SetupCompleted is never called.
                    if (this.cancelTask) { Globals.ThisAddIn.SyncInProcess = false; Globals.ThisAddIn.CalendarSyncInProcess = false; break; }

                    RDOFolder rdoFolder = null;
                    RDOItems cachedItems = null;
                    try
                    {
                        #region Calendar Folder
                        if (entryID == calendar_entry_id)
                        {
                            UpdateProgressBar(0, 0, true);
                            UpdateProgressLabel("Working on Calendars...");

                            MSOServiceAccess msvcAccess = new MSOServiceAccess();
                            List<CalendarSyncResponse> syncItems = new List<CalendarSyncResponse>();
                            rdoFolder = this.rdoSession.GetFolderFromID(entryID);
                            cachedItems = rdoFolder.Items;

                            // The DASL filter keeps only items whose named string property
                            // ZALDAZOScheduleID is absent, which limits the work to appointments
                            // that don't yet carry a schedule ID.
                            string whereCriteria = "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZOScheduleID\" IS NULL";
                            RDOItems restrictItems = cachedItems.Restrict(whereCriteria);

                            #region Sync calendar
                            int count1 = restrictItems.Count;
                            // Redemption collections are 1-based, so the walk runs from count1
                            // down to 1. count1 is captured once, while the debug line also prints
                            // the live Count.
                            for (int i = count1; i >= 1; i--)
                            {
                                if (this.cancelTask) break;

                                System.Diagnostics.Debug.WriteLine("Schedule " + i.ToString() + "/" + restrictItems.Count.ToString() + " (TOTAL: " + count1 + ")");

                                if (restrictItems[i] is RDOAppointmentItem)
                                {
                                    RDOAppointmentItem item = null;
                                    RDOUserProperties item_properties = null;
                                    RDOUserProperty prop_schedule_id = null;
                                    RDOUserProperty prop_Modified = null;
                                    try
                                    {
                                        item = restrictItems[i] as RDOAppointmentItem;
                                        // The response is expected as "status;hash" (for example
                                        // "1;abc"). Only a two-part response with status "1" goes
                                        // on to report back to the service. Any other status, or a
                                        // different number of parts, leaves the item unreported.
                                        string syncResponse = OutlookController.RDOSyncAppointment(item, false, false);

                                        string[] response_splitter = syncResponse.Split(';');
                                        //ERROR 0 | SUCCESS 1 | INSERT 2 | UPDATE 3 | SKIP 4
                                        if (response_splitter.Length == 2 && response_splitter[0] == "1")
                                        {
                                            item_properties = item.UserProperties;
                                            prop_schedule_id = item_properties["ZALDAZOScheduleID"];
                                            prop_Modified = item_properties["ZALDAZOModifiedTime"];

                                            // Reporting needs both user properties, the schedule
                                            // ID and the modified time, on the synced item. If
                                            // either is missing, the item is skipped quietly.
                                            if (prop_schedule_id != null && prop_Modified != null)
                                            {
                                                // A new list is built for each appointment, so each
                                                // UpdateZALDAZOCalendarOnExchange call sends a JSON
                                                // array holding exactly one entry.
                                                syncItems = new List<CalendarSyncResponse>();
                                                CalendarSyncResponse newResponseItem = new CalendarSyncResponse();
                                                newResponseItem.ScheduleID = Convert.ToInt32(prop_schedule_id.Value);
                                                newResponseItem.OutlookLastModificationDate = item.LastModificationTime.ToUniversalTime();
                                                newResponseItem.ZALDAZOLastModificationDate = prop_Modified.Value;
                                                newResponseItem.IsNew = true;
                                                newResponseItem.UserID = msvcAccess.ZaldazoUserID;
                                                newResponseItem.HashCodeString = response_splitter[1];
                                                syncItems.Add(newResponseItem);
                                                string calendarJSON = JsonConvert.SerializeObject(syncItems);

                                                msvcAccess.Service.UpdateZALDAZOCalendarOnExchange(calendarJSON);
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        // The COM wrappers from this iteration are released in the
                                        // finally block, even when the sync call throws, so no
                                        // references to the item are held across iterations.
                                        if (prop_schedule_id != null) { Marshal.ReleaseComObject(prop_schedule_id); prop_schedule_id = null; }
                                        if (prop_Modified != null) { Marshal.ReleaseComObject(prop_Modified); prop_Modified = null; }
                                        if (item_properties != null) { Marshal.ReleaseComObject(item_properties); item_properties = null; }
                                        if (item != null) { Marshal.ReleaseComObject(item); item = null; }
                                    }
                                }
                                // This runs for every index, including items that are not
                                // appointments, so the bar reaches count1 after the full walk. For
                                // example, with 50 unsynced items the maximum is 50 and each step
                                // adds 1.
                                UpdateProgressBar(count1, 1, false);
                            }
                            // msvcAccess is closed only on the normal path. If an exception leaves
                            // the calendar block, the folder catch below handles it instead.
                            msvcAccess.Close();
                            #endregion

                            // The calendar flag is lowered as soon as the calendar folder is done;
                            // SyncInProcess stays raised until the whole run ends.
                            Globals.ThisAddIn.CalendarSyncInProcess = false;
                        }
                        #endregion

                        #region Email Folder
                        else
                        {
                            rdoFolder = this.rdoSession.GetFolderFromID(entryID);

                            UpdateProgressBar(0, 0, true);
                            this.UpdateProgressLabel(String.Format("Working on {0}...", rdoFolder.Name));

                            cachedItems = rdoFolder.Items;
                            if (rdoFolder != null && cachedItems.Count > 0)
                            {
                                #region Sync Emails
                                // Mail items are processed in sets of 20 consecutive indexes. The
                                // set_end of one set is the set_start of the next. With 45 items
                                // the sets are (1,21), (21,41) and (41,46): the last end is
                                // clamped to totalItems+1 and marks the final set.
                                Action<Task> echoTask = null;
                                int totalItems = cachedItems.Count;

                                List<Task> tasks = new List<Task>();
                                int counter = 0;
                                int sin = 1;//START
                                // The counter is reset to 0 at the end of each batch, so this loop
                                // is left only through a break: by cancellation, or after a batch
                                // that holds the final set.
                                for (counter = 0; counter < 5; counter++)
                                {
                                    if (this.cancelTask) break;

                                    int set_start = sin;
                                    int set_end = sin + 20;

                                    bool break_after_set = false;
                                    if (set_end > totalItems)
                                    {
                                        set_end = totalItems + 1;
                                        break_after_set = true;
                                    }

                                    // The 300 ms delay staggers the start of each background set,
                                    // and the await lets cancellation be checked between them.
                                    await Task.Delay(300);

                                    tasks.Add(
                                        Task.Run(() => {

                                            // The lambda uses set_start and set_end, which are
                                            // fresh locals on each pass, so each task gets its own
                                            // range even though sin keeps changing.
                                            OutlookController.RDOCategorizeAndSyncEmailSet(cachedItems, set_start, set_end);

                                        }).ContinueWith(echoTask = (task) => {
                                            // The continuation adds a flat 20 to the bar for each
                                            // finished set, whatever the real size of the set,
                                            // against a maximum of totalItems.
                                            this.UpdateProgressBar(totalItems, 20, false);
                                        })
                                    );

                                    //WAIT FOR ALL TASKS TO COMPLETE
                                    if (counter == 4)
                                    {
                                        Debug.WriteLine("Start: " + DateTime.Now.ToLongTimeString());
                                        // Up to five sets run at once. The run waits for the whole
                                        // batch before launching more, and before finishing once
                                        // the final set has been queued.
                                        await Task.WhenAll(tasks.ToArray());
                                        Debug.WriteLine("End: " + DateTime.Now.ToLongTimeString());
                                        tasks = new List<Task>();
                                        counter = 0;
                                        if(break_after_set) break;
                                    }

                                    sin = set_end;
                                }
                                #endregion
                            }
                        }
                        #endregion
                    }
                    catch (System.Exception ex)
                    {
                        Debug.WriteLine("ERROR");
                        syncFailed = true;
                    }
                    finally
                    {
                        // The folder's items and the folder are released for every folder, whether
                        // it succeeded or failed, before the loop moves on.
                        if (cachedItems != null) { Marshal.ReleaseComObject(cachedItems); cachedItems = null; }
                        if (rdoFolder != null) { Marshal.ReleaseComObject(rdoFolder); rdoFolder = null; }
                    }

                    pos++;
                    // The second bar tracks whole folders: with three folders it ends at 3 of 3.
                    UpdateProgressBar2(folder_list.Count, pos);
                }//end-foreach
                #endregion

                // On cancellation no completion message is shown and SetupCompleted is skipped, so
                // the completion state stored through MSOServiceAccess is not written.
                if (!this.cancelTask)
                {
                    UpdateProgressBar(100, 100, false);
                    UpdateProgressLabel(syncFailed ? "Completed with errors" : "Completed");
                    this.closeWindow = true;
                    // fullsynccompleted is true only when no folder recorded a failure.
                    this.SetupCompleted(true, !syncFailed, sync_emails, sync_calendar);
                }

                Globals.ThisAddIn.SyncInProcess = false;
                Globals.ThisAddIn.CalendarSyncInProcess = false;
            }
            catch (System.Exception ex)
            {
                Globals.ThisAddIn.SyncInProcess = false;
                Globals.ThisAddIn.CalendarSyncInProcess = false;
                // The message box and button changes must run on the UI thread, so they are
                // invoked through the window's dispatcher.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBox.Show("The full sync failed: " + ex.Message, "Error", MessageBoxButton.OK);
                    this.btnNext.IsEnabled = true;
                    this.btnClose.IsEnabled = true;
                }));
            }
            #endregion
        }

        void SetupCompleted(bool completed, bool fullsynccompleted, bool email_sync, bool calendar_sync)
        {
            // This is the same marshalling pattern the progress helpers use. Called off the UI
            // thread, the method re-enters itself synchronously through Dispatcher.Invoke, so the
            // worker waits until the settings are saved.
            if (this.btnClose.Dispatcher.Thread == Thread.CurrentThread)
            {
                if (completed)
                {
                    MSOServiceAccess msvcAccess = new MSOServiceAccess();
                    if (fullsynccompleted)
                    {
                        msvcAccess.FullSyncCompleted = true;
                    }
                    else
                    {
                        msvcAccess.FullSyncCompleted = false;
                    }

                    // The calendar flag is recorded as complete only when the run had no folder
                    // failures and the calendar was part of the run.
                    if (fullsynccompleted && calendar_sync)
                    {
                        msvcAccess.FullCalendarSyncCompleted = true;
                    }
                    else
                    {
                        msvcAccess.FullCalendarSyncCompleted = false;
                    }

                    this.btnNext.IsEnabled = true;
                    this.btnClose.IsEnabled = true;

                    // Both completion flags are set before SaveChanges, so they are saved in one
                    // call, and the service is then closed.
                    msvcAccess.SaveChanges();
                    msvcAccess.Close();
                }
            }
            else
            {
                SetupCompletedDelegate d = new SetupCompletedDelegate(SetupCompleted);
                this.btnNext.Dispatcher.Invoke(d, new object[] { completed, fullsynccompleted, email_sync, calendar_sync });
            }
        }

        void UpdateProgressBar2(double total, double current)
        {
            if (this.progressBar2.Dispatcher.Thread == Thread.CurrentThread)
            {
                // The maximum is overwritten on every call, so the caller passes the folder total
                // each time.
                this.progressBar2.Maximum = total;
                this.progressBar2.Value = current;
            }
            else
            {
                UpdateProgressBar2Delegate d = new UpdateProgressBar2Delegate(UpdateProgressBar2);
                this.progressBar2.Dispatcher.Invoke(d, new object[] { total, current });
            }
        }

        void UpdateProgressBar(double total, double current, bool reset)
        {
            if (this.progressBar.Dispatcher.Thread == Thread.CurrentThread)
            {
                // A reset only zeroes the value and keeps the old maximum; the next non-reset call
                // replaces the maximum with its total.
                if (reset)
                {
                    this.progressBar.Value = 0;
                }
                else
                {
                    this.progressBar.Maximum = total;
                    // The value accumulates: current is added as an increment to the existing
                    // value rather than set as an absolute position. This is why the final call
                    // with 100 and 100 adds 100 to whatever value is already there.
                    this.progressBar.Value = this.progressBar.Value + current;
                }
            }
            else
            {
                UpdateProgressBarDelegate d = new UpdateProgressBarDelegate(UpdateProgressBar);
                this.progressBar.Dispatcher.Invoke(d, new object[] { total, current, reset });
            }
        }

        void UpdateProgressLabel(string text)
        {
            if (this.lblProgress.Dispatcher.Thread == Thread.CurrentThread)
            {
                this.lblProgress.Content = text;
            }
            else
            {
                UpdateProgressLabelDelegate d = new UpdateProgressLabelDelegate(UpdateProgressLabel);
                this.lblProgress.Dispatcher.Invoke(d, new object[] { text });
            }
        }

        /// <summary>
        /// Handles every close path, including the window's own close button. Without closeWindow,
        /// the user must confirm; Cancel keeps the window open, and OK sets cancelTask so the
        /// worker stops at its next check.
        /// </summary>
        void FullSync_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!this.closeWindow)
            {
                MessageBoxResult response = MessageBox.Show("Are you sure you want to exit?", "", MessageBoxButton.OKCancel);
                if (response == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                }
                else
                {
                    this.cancelTask = true;
                }
            }

            // The Outlook category COM objects are released only when the window is really
            // closing, either cancelled or cleared to close.
            if (this.cancelTask || this.closeWindow)
            {
                if (this.category != null)
                {
                    Marshal.ReleaseComObject(category);
                    this.category = null;
                }
                if (this.categories != null)
                {
                    Marshal.ReleaseComObject(categories);
                    this.categories = null;
                }
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (!this.closeWindow)
            {
                MessageBoxResult response = MessageBox.Show("Are you sure you want to exit?", "", MessageBoxButton.OKCancel);
                if (response == MessageBoxResult.OK)
                {
                    // Both flags are set before Close, so FullSync_Closing sees closeWindow and
                    // does not ask a second time. It still releases the category objects.
                    this.cancelTask = true;
                    this.closeWindow = true;
                    this.Close();
                }
            }
            else
            {
                this.Close();
            }
        }
        #endregion
    }
}
