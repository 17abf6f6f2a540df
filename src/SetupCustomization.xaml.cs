/*
 * Drives a first-run setup window for the Outlook add-in: the user picks colors for two add-in
 * categories and sets sync options, and the window then optionally runs an initial sync of
 * existing mail folders and the default calendar. The constructor offers only category colors that
 * no existing category uses, finding each color's RGB by briefly creating and removing a temporary
 * category. btnNext_Click saves the categories and settings, then starts CategorizeEmails on a
 * thread-pool task; that method reports progress through dispatcher-aware helpers and finishes by
 * calling SetupCompleted, which records the outcome and opens a summary dialog. The closeWindow
 * and cancelTask flags are shared by the worker, the Close button and the Closing handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Newtonsoft.Json;
using Redemption;
using NameSpace = Microsoft.Office.Interop.Outlook.NameSpace;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// Interaction logic for SetupCustomization.xaml
    /// </summary>
    public partial class SetupCustomization : Window
    {
        #region Variables
        /// <summary>
        /// Outlook objects are taken once in the constructor; categories stays alive for the
        /// window's lifetime and is released by the Closing handler.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Application app = null;
        private NameSpace session = null;
        private Microsoft.Office.Interop.Outlook.Categories categories = null;
        /// <summary>
        /// Scratch reference reused for whichever category is being created or edited, so each use
        /// releases it and nulls it before the next assignment.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Category category = null;
        /// <summary>
        /// Created by CategorizeEmails and bound to the add-in's existing MAPI session rather than
        /// opening a new logon.
        /// </summary>
        private RDOSession rdoSession = null;

        /// <summary>
        /// Set true only when the window may close without asking the user, that is after setup
        /// finished or after the user confirmed leaving.
        /// </summary>
        private bool closeWindow = false;
        /// <summary>
        /// Polled by the sync loops; once true they stop at the next check and skip the completion
        /// step.
        /// </summary>
        private bool cancelTask = false;
        #endregion

        #region Delegates
        /// <summary>
        /// These delegates let the worker thread re-invoke the matching method on the UI
        /// dispatcher, with arguments packed into an object array.
        /// </summary>
        public delegate void UpdateProgressBarDelegate(double total, double current, bool reset);
        public delegate void UpdateProgressBar2Delegate(double total, double current);
        public delegate void SetupCompletedDelegate(bool completed, bool fullsynccompleted, bool email_sync, bool calendar_sync);
        public delegate void UpdateProgressLabelDelegate(string text);
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Builds the color list, fills the conflict-resolution choices and hides both progress
        /// bars until a sync starts.
        /// </summary>
        public SetupCustomization()
        {
            InitializeComponent();
            this.Closing += SetupCustomization_Closing;
            List<ComboBoxColor> results = new List<ComboBoxColor>();
            // Maps a color enum name such as olCategoryColorRed to the names of categories already
            // using it; Add appends on duplicate keys, so any use makes the key non-null.
            NameValueCollection result = new NameValueCollection();
            app = Globals.ThisAddIn.Application;
            session = app.Session;
            categories = session.Categories;

            this.progressBar.Minimum = 0;
            this.progressBar.Maximum = 100;
            this.progressBar.Value = 0;
            this.progressBar2.Minimum = 0;
            this.progressBar.Visibility = Visibility.Hidden;
            this.progressBar2.Visibility = Visibility.Hidden;

            // Outlook collections are 1-based, so the loop runs from 1 through Count inclusive.
            for (var i = 1; i <= categories.Count; i++)
            {
                Microsoft.Office.Interop.Outlook.Category category = null;
                try
                {
                    category = categories[i];
                    {
                        result.Add(category.Color.ToString(), category.Name);
                    }
                }
                finally
                {
                    // Each category is released in finally so the COM reference is dropped even if
                    // reading Color or Name throws.
                    if (category != null)
                    {
                        Marshal.ReleaseComObject(category);
                        category = null;
                    }
                }
            }

            // Walks every OlCategoryColor name and keeps the ones not in use; the None entry is
            // skipped because it has no color to show.
            var getOutlookColors = Enum.GetNames(typeof(Microsoft.Office.Interop.Outlook.OlCategoryColor));
            foreach (var colorName in getOutlookColors)
            {
                if (colorName.ToLower().IndexOf("colornone") == -1)
                {
                    if (result[colorName] == null)
                    {
                        this.category = null;
                        // The category API gives no RGB for a color enum, so a temporary category
                        // is created with that color and its gradient color is read before
                        // removing it.
                        this.category = categories.Add("TempCategory", Enum.Parse(typeof(Microsoft.Office.Interop.Outlook.OlCategoryColor), colorName), Type.Missing);
                        // CategoryGradientBottomColor is an OLE color value; ColorTranslator turns
                        // it into a System.Drawing color, whose channels are then copied into a
                        // WPF color for the brush.
                        var getColor = ColorTranslator.FromOle(Convert.ToInt32(this.category.CategoryGradientBottomColor));
                        var solidColor = System.Windows.Media.Color.FromArgb(getColor.A, getColor.R, getColor.G, getColor.B);
                        // Strips everything up to and including "Color" and then inserts a space
                        // before each later capital, e.g. olCategoryColorDarkRed gives DarkRed and
                        // then "Dark Red".
                        var colorNamePlain = colorName.Substring(colorName.IndexOf("Color") + 5);
                        var colorNameFormatted = "";
                        int index;
                        for (index = 0; index < colorNamePlain.Length; index++)
                        {
                            if (index != 0 && char.IsUpper(colorNamePlain[index]))
                            {
                                colorNameFormatted = colorNameFormatted + " " + colorNamePlain[index];
                            }
                            else
                            {
                                colorNameFormatted = colorNameFormatted + colorNamePlain[index];
                            }
                        }
                        // value keeps the full enum name so btnNext_Click can pass it to
                        // Enum.Parse later.
                        results.Add(new ComboBoxColor { name = colorNameFormatted, color = new System.Windows.Media.SolidColorBrush(solidColor), value = colorName });
                        // The temporary category is removed before the next color so only one
                        // exists at a time and the name never clashes.
                        categories.Remove("TempCategory");
                        if (this.category != null)
                        {
                            Marshal.ReleaseComObject(this.category);
                            this.category = null;
                        }
                    }
                }
            }


            // Both combo boxes share one list, so they offer the same free colors and the user may
            // pick the same color for both.
            colorComboBoxCandidate.ItemsSource = results;
            colorComboBoxContact.ItemsSource = results;

            // Items are key/value pairs: the key is shown and the string value "0", "1" or "2" is
            // what btnNext_Click compares against.
            this.cbConflictResolution.DisplayMemberPath = "Key";
            this.cbConflictResolution.SelectedValuePath = "Value";
            this.cbConflictResolution.Items.Add(new KeyValuePair<string, string>("Don't sync", "0"));
            this.cbConflictResolution.Items.Add(new KeyValuePair<string, string>("Priortize Outlook", "1"));
            this.cbConflictResolution.Items.Add(new KeyValuePair<string, string>("Priortize Rentarel", "2"));
            cbConflictResolution.SelectedValue = "0";

            // One handler serves both Checked and Unchecked and reads the current state itself.
            chkEnableOutboundAutoSync.Checked += chkEnableOutboundAutoSync_Checked;
            chkEnableOutboundAutoSync.Unchecked += chkEnableOutboundAutoSync_Checked;
        }
        #endregion

        /// <summary>
        /// Turning on outbound auto sync forces "sync existing emails" on and locks it; turning it
        /// off only unlocks it and leaves its state as it was.
        /// </summary>
        private void chkEnableOutboundAutoSync_Checked(object sender, RoutedEventArgs e)
        {
            if (chkEnableOutboundAutoSync.IsChecked.HasValue && chkEnableOutboundAutoSync.IsChecked.Value)
            {
                chkSyncExistingEmails.IsChecked = true;
                chkSyncExistingEmails.IsEnabled = false;
            }
            else
            {
                chkSyncExistingEmails.IsEnabled = true;
            }
        }

        #region Event Handlers
        /// <summary>
        /// Validates the color choices, writes both categories and the settings, then either starts
        /// the first sync in the background or finishes setup at once.
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            progressBar.Value = 0;
            progressBar2.Value = 0;
            // Without both colors nothing is saved and the buttons stay enabled.
            if (colorComboBoxCandidate.SelectedItem == null || colorComboBoxContact.SelectedItem == null)
            {
                MessageBox.Show("Please select the category colors.");
            }
            else
            {
                // Both buttons stay disabled until SetupCompleted or the worker's error path
                // enables them again.
                btnNext.IsEnabled = false;
                btnClose.IsEnabled = false;
                var contactCategoryName = "Rentarel Client Contact";
                var candidateCategoryName = "Rentarel Candidate";
                this.category = null;
                // If this lookup gives null the category is created with the chosen color;
                // otherwise the existing category is only recolored.
                this.category = categories[contactCategoryName];
                if (category == null)
                {
                    this.category = categories.Add(contactCategoryName, Enum.Parse(typeof(Microsoft.Office.Interop.Outlook.OlCategoryColor), ((ComboBoxColor)colorComboBoxContact.SelectedItem).value), Type.Missing);
                }
                else
                {
                    category.Color = (Microsoft.Office.Interop.Outlook.OlCategoryColor)Enum.Parse(typeof(Microsoft.Office.Interop.Outlook.OlCategoryColor), ((ComboBoxColor)colorComboBoxContact.SelectedItem).value);
                }
                // The contact category is released here; the candidate category stays in the field
                // and is released by the Closing handler.
                if (this.category != null)
                {
                    Marshal.ReleaseComObject(this.category);
                    this.category = null;
                }


                this.category = this.categories[candidateCategoryName];
                if (this.category == null)
                {
                    this.category = this.categories.Add(candidateCategoryName, Enum.Parse(typeof(Microsoft.Office.Interop.Outlook.OlCategoryColor), ((ComboBoxColor)colorComboBoxCandidate.SelectedItem).value), Type.Missing);
                }
                else
                {
                    this.category.Color = (Microsoft.Office.Interop.Outlook.OlCategoryColor)Enum.Parse(typeof(Microsoft.Office.Interop.Outlook.OlCategoryColor), ((ComboBoxColor)colorComboBoxCandidate.SelectedItem).value);
                }

                // Settings are written as properties and then persisted by SaveChanges, followed
                // by Close.
                MSOServiceAccess setup = new MSOServiceAccess();
                if (this.chkEnableInboundAutoSync.IsChecked.HasValue && this.chkEnableInboundAutoSync.IsChecked.Value)
                {
                    setup.DisableInboundAutosync = false;
                    
                }
                else
                {
                    setup.DisableInboundAutosync = true;
                }
                // The selected string maps to a ConflictResolutionMode: "0" DontSync, "1"
                // PriortizeOutlook, "2" the third member.
                if ((string)this.cbConflictResolution.SelectedValue == "0")
                {
                    setup.ConflictResolution = MSOServiceAccess.ConflictResolutionMode.DontSync;
                }
                if ((string)this.cbConflictResolution.SelectedValue == "1")
                {
                    setup.ConflictResolution = MSOServiceAccess.ConflictResolutionMode.PriortizeOutlook;
                }
                else if ((string)this.cbConflictResolution.SelectedValue == "2")
                {
                    setup.ConflictResolution = MSOServiceAccess.ConflictResolutionMode.PriortizeZALDAZO;
                }

                if (this.chkSyncPrivateEmails.IsChecked.HasValue && this.chkSyncPrivateEmails.IsChecked.Value)
                {
                    setup.SyncPrivateEmails = true;
                    
                }
                else
                {
                    setup.SyncPrivateEmails = false;
                }

                setup.SaveChanges();
                setup.Close();

                
                this.progressBar.Visibility = Visibility.Visible;
                this.progressBar2.Visibility = Visibility.Visible;

                // A background sync runs if either existing emails or calendar sync is checked;
                // otherwise setup completes without a full sync.
                if ((this.chkSyncExistingEmails.IsChecked.HasValue && this.chkSyncExistingEmails.IsChecked.Value) ||
                    (this.chkEnableCalendarAutoSync.IsChecked.HasValue &&
                     this.chkEnableCalendarAutoSync.IsChecked.Value))
                {
                    // The checkbox states are copied to locals on the UI thread because the worker
                    // may not read WPF controls directly.
                    var syncEmails = this.chkSyncExistingEmails.IsChecked.Value;
                    var syncCalendar = this.chkEnableCalendarAutoSync.IsChecked.Value;
                    // CategorizeEmails runs on a pool thread, so all its UI updates go through the
                    // dispatcher helpers below.
                    Task.Run(() =>
                        this.CategorizeEmails(syncEmails, syncCalendar)
                    );
                }
                else
                {
                    // closeWindow is set first so the Close inside SetupCompleted skips the exit
                    // prompt.
                    this.closeWindow = true;
                    this.SetupCompleted(true, false, false, false);
                }
            }
        }

        /// <summary>
        /// Processes each collected folder in turn, marking global sync flags while it runs, and on
        /// finish passes the overall result to SetupCompleted; an exception outside the per-folder
        /// handler shows an error and re-enables the buttons.
        /// </summary>
        private async void CategorizeEmails(bool sync_emails, bool sync_calendar)
        {
            try
            {
                // These add-in flags stay true for the whole run and are cleared on every exit
                // path: cancel, normal finish and the outer catch.
                Globals.ThisAddIn.SyncInProcess = true;
                Globals.ThisAddIn.CalendarSyncInProcess = true;
                List<string> folderIDs = new List<string>();
                // Each folder ID is compared with this value to choose the calendar branch;
                // calendar sync replaces it with the real calendar EntryID.
                var calendarEntryID = "EMPTY";
                this.rdoSession = new RDOSession();
                this.rdoSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;

                if (sync_emails)
                {
                    this.UpdateProgressLabel("Getting folders...");
                    // When email sync is off the list starts empty, so only the calendar folder
                    // (if chosen) gets processed.
                    folderIDs = OutlookController.RDOGetOutlookFolders(null);
                }

                if (sync_calendar)
                {
                    Redemption.RDOFolder calendarFolder =
                        this.rdoSession.GetDefaultFolder(
                            Redemption.rdoDefaultFolders.olFolderCalendar);
                    calendarEntryID = calendarFolder.EntryID;
                    folderIDs.Add(calendarEntryID);
                }

                var progressFolderIteration = 0;
                var syncFailed = false;
                // folderIDs.Count also serves as the maximum of the second progress bar, which
                // counts finished folders.
                foreach (string folder_id_str in folderIDs)
                {
                    RDOItems cachedItems = null;
                    // Cancellation is checked once per folder here and again inside each folder's
                    // loop.
                    if (this.cancelTask)
                    {
                        Globals.ThisAddIn.SyncInProcess = false;
                        Globals.ThisAddIn.CalendarSyncInProcess = false;
                        break;
                    }

                    Redemption.RDOFolder folder = null;
                    try
                    {
                        if (folder_id_str == calendarEntryID)
                        {

                            this.UpdateProgressBar(0, 0, true);
                            this.UpdateProgressLabel("Working on Calendars...");
                            List<CalendarSyncResponse> calendars = new List<CalendarSyncResponse>();
                            folder = rdoSession.GetFolderFromID(folder_id_str);
                            cachedItems = folder.Items;
                            // Restricts the calendar to appointments where the named user property
                            // in this filter is not yet set, so only items never synced are sent.
                            string searchFilterUpdated =
                                "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZOScheduleID\" IS NULL";
                            RDOItems cachedItemsUpdated =
                                cachedItems.Restrict(searchFilterUpdated);
                            // The count is taken once; both the progress maximum and the starting
                            // index use it.
                            int totalItemsCount = cachedItemsUpdated.Count;
                            MSOServiceAccess service = new MSOServiceAccess();
                            for (int i = totalItemsCount;
                                i >= 1;
                                i--) // Iterating backwards because we are changing hash timestamps, which cause the list to change in real time because it is dynamically linked to Outlook
                            {
                                if (this.cancelTask) break;
                                Debug.WriteLine("Schedule " + i.ToString() + "/" +
                                                cachedItemsUpdated.Count.ToString() +
                                                " (TOTAL: " + totalItemsCount + ")");
                                // Items that are not appointments, such as other item types in the
                                // folder, are skipped but still advance the progress bar.
                                if (cachedItemsUpdated[i] is Redemption.RDOAppointmentItem)
                                {
                                    Redemption.RDOAppointmentItem appt = null;
                                    Redemption.RDOUserProperties properties = null;
                                    Redemption.RDOUserProperty scheduleIDProperty = null;
                                    Redemption.RDOUserProperty modifiedTimeProperty = null;

                                    try
                                    {

                                        appt = cachedItemsUpdated[i] as Redemption.RDOAppointmentItem;
                                        // The response is parsed as "flag;hash"; for example
                                        // "1;abc" splits into two parts, and only a first part of
                                        // "1" leads to an update.
                                        string apptResponse = OutlookController.RDOSyncAppointment(appt,
                                            false, false);
                                        string[] resp_split = apptResponse.Split(';');
                                        if (resp_split.Length == 2 && resp_split[0] == "1")
                                        {
                                            properties = appt.UserProperties;
                                            scheduleIDProperty = properties["ZALDAZOScheduleID"];
                                            modifiedTimeProperty = properties["ZALDAZOModifiedTime"];

                                            if (scheduleIDProperty != null && modifiedTimeProperty != null)
                                            {
                                                // A fresh one-element list is built for every
                                                // appointment, so each service call carries exactly
                                                // one entry.
                                                calendars = new List<CalendarSyncResponse>();
                                                CalendarSyncResponse c = new CalendarSyncResponse();
                                                c.ScheduleID = Convert.ToInt32(scheduleIDProperty.Value);
                                                c.OutlookLastModificationDate =
                                                    appt.LastModificationTime.ToUniversalTime();
                                                c.ZALDAZOLastModificationDate =
                                                    modifiedTimeProperty.Value;
                                                c.IsNew = true;
                                                c.UserID = service.ZaldazoUserID;
                                                c.HashCodeString = resp_split[1];
                                                calendars.Add(c);
                                                var targetJson =
                                                    JsonConvert.SerializeObject(
                                                        calendars);
                                                // The list is serialized with Json.NET and sent to
                                                // the service as a JSON string.
                                                service.Service.UpdateZALDAZOCalendarOnExchange(targetJson);
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        // COM objects are released in reverse order of
                                        // acquisition, properties before the collection and the
                                        // collection before the appointment.
                                        if (scheduleIDProperty != null)
                                        {
                                            Marshal.ReleaseComObject(scheduleIDProperty);
                                            scheduleIDProperty = null;
                                        }

                                        if (modifiedTimeProperty != null)
                                        {
                                            Marshal.ReleaseComObject(modifiedTimeProperty);
                                            modifiedTimeProperty = null;
                                        }

                                        if (properties != null)
                                        {
                                            Marshal.ReleaseComObject(properties);
                                            properties = null;
                                        }


                                        if (appt != null)
                                        {
                                            Marshal.ReleaseComObject(appt);
                                            appt = null;
                                        }
                                    }
                                }
                                // Adds 1 to the bar for each index visited, with the maximum set
                                // to the starting item count.
                                this.UpdateProgressBar(totalItemsCount, 1, false);
                            }

                            // The calendar flag is cleared as soon as the calendar folder ends,
                            // while SyncInProcess stays set for any later folders.
                            service.Close();
                            Globals.ThisAddIn.CalendarSyncInProcess = false;
                        }
                        else
                        {
                            folder = rdoSession.GetFolderFromID(folder_id_str);
                            this.UpdateProgressBar(0, 0, true);
                            this.UpdateProgressLabel(
                                String.Format("Working on {0}...", folder.Name));
                            cachedItems = folder.Items;
                            // Empty folders are skipped, though they still count toward the folder
                            // progress bar.
                            if (folder != null && cachedItems.Count > 0)
                            {
                                Action<Task> taskContinue = null;
                                var totalItems = cachedItems.Count;
                                var pageCount = 5;
                                var pageRemainder = 0;
                                if (totalItems >= 100)
                                {
                                    pageCount = totalItems / 100;
                                    pageRemainder = totalItems % 100;
                                    if (pageRemainder > 0)
                                    {
                                        pageCount = pageCount + 1;
                                    }
                                }

                                var limitMultiThreading = (totalItems / 20);

                                List<Task> multiThreadTasks = new List<Task>();
                                // sd counts batches in the current group of five, st is the first
                                // item index of the next batch.
                                var sd = 0;
                                var st = 1;
                                while (sd < 5)
                                {
                                    if (this.cancelTask) break;
                                    var sin = st;
                                    // Each batch covers 20 items from sin to ein; if ein would
                                    // pass the item count it is set to totalItems + 1 and isReturn
                                    // marks the last batch.
                                    var ein = st + 20;
                                    var isReturn = false;
                                    // Example with 45 items: batches start at 1, 21 and 41, and
                                    // the third batch's end is set to 46 with isReturn set.
                                    if (ein > totalItems)
                                    {
                                        ein = totalItems + 1;
                                        isReturn = true;
                                    }

                                    // Successive batches start at least 300 ms apart.
                                    await Task.Delay(300);
                                    // Batches run on pool threads against the same item
                                    // collection; sin and ein are copied per iteration so each
                                    // lambda sees its own range, and each finished batch adds 20
                                    // to the bar.
                                    multiThreadTasks.Add(Task.Run(() => OutlookController.RDOCategorizeAndSyncEmailSet(cachedItems, sin, ein)).ContinueWith(task =>
                                    {
                                        this.UpdateProgressBar(totalItems, 20, false);
                                    }));

                                    // After the fifth batch the group is awaited as a whole before
                                    // more start; the loop exits only here, so a marked last batch
                                    // still waits for its group to finish.
                                    if (sd == 4)
                                    {
                                        Debug.WriteLine("Start: " + DateTime.Now.ToLongTimeString());
                                        await Task.WhenAll(multiThreadTasks.ToArray());
                                        Debug.WriteLine("End: " + DateTime.Now.ToLongTimeString());
                                        multiThreadTasks = new List<Task>();
                                        sd = 0;
                                        if (isReturn)
                                        {
                                            break;
                                        }
                                    }

                                    // The next batch starts where this one ended.
                                    st = ein;
                                    sd++;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing folder is recorded and the loop moves on, so one bad folder
                        // yields "Completed with errors" rather than stopping the sync.
                        Debug.WriteLine("ERROR");
                        syncFailed = true;
                    }
                    finally
                    {
                        // The item collection and folder are released on both success and failure
                        // before moving to the next folder.
                        if (cachedItems != null)
                        {
                            Marshal.ReleaseComObject(cachedItems);
                            cachedItems = null;
                        }

                        if (folder != null)
                        {
                            Marshal.ReleaseComObject(folder);
                            folder = null;
                        }
                    }

                    // The folder counter advances even for failed or skipped folders, so the
                    // second bar always reaches its maximum unless cancelled.
                    progressFolderIteration++;
                    this.UpdateProgressBar2(folderIDs.Count, progressFolderIteration);
                }
                // After a cancel the window is already closing, so no completion is reported and
                // setup is not marked done.
                if (!this.cancelTask)
                {
                    this.UpdateProgressBar(100, 100, false);
                    this.UpdateProgressLabel(syncFailed ? "Completed with errors" : "Completed");
                    this.closeWindow = true;
                    this.SetupCompleted(true, !syncFailed, sync_emails, sync_calendar);
                }

                Globals.ThisAddIn.SyncInProcess = false;
                Globals.ThisAddIn.CalendarSyncInProcess = false;
            }
            catch (Exception e)
            {
                // Errors here, such as failing to open the MAPI session, stop the whole run; the
                // message box and button changes are marshalled to the UI thread.
                Globals.ThisAddIn.SyncInProcess = false;
                Globals.ThisAddIn.CalendarSyncInProcess = false;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBox.Show("The first sync failed: " + e.Message, "Error", MessageBoxButton.OK);
                    btnNext.IsEnabled = true;
                    btnClose.IsEnabled = true;
                }));
            }
        }

        /// <summary>
        /// Runs on the UI thread (re-invoking itself there when needed), stores the setup outcome
        /// and, on success, closes this window and opens the summary dialog.
        /// </summary>
        private void SetupCompleted(bool completed, bool fullsynccompleted, bool email_sync, bool calendar_sync)
        {
            // Comparing the dispatcher's thread to the current one decides between running inline
            // and a synchronous re-invoke through the dispatcher.
            if (btnClose.Dispatcher.Thread == Thread.CurrentThread)
            {
                MSOServiceAccess setup = new MSOServiceAccess();
                if (completed)
                {
                    setup.SetupCompleted = true;
                    if (chkEnableOutboundAutoSync.IsChecked.HasValue && chkEnableOutboundAutoSync.IsChecked.Value)
                    {
                        setup.DisableOutboundAutoSync = false;
                    }
                    else
                    {
                        setup.DisableOutboundAutoSync = true;
                    }

                    // Calendar auto sync is enabled only when a calendar sync was run in this
                    // setup.
                    if (calendar_sync)
                    {
                        setup.DisableCalendarAutosync = false;
                    }
                    else
                    {
                        setup.DisableCalendarAutosync = true;
                    }

                    if (fullsynccompleted)
                    {
                        setup.FullSyncCompleted = true;
                    }
                    else
                    {
                        setup.FullSyncCompleted = false;
                    }

                    // A full calendar sync counts as done only when the whole run had no failed
                    // folder and included the calendar.
                    if (fullsynccompleted && calendar_sync)
                    {
                        setup.FullCalendarSyncCompleted = true;
                    }
                    else
                    {
                        setup.FullCalendarSyncCompleted = false;
                    }

                    btnNext.IsEnabled = true;
                    btnClose.IsEnabled = true;
                    // Close runs the Closing handler, which finds closeWindow set and so releases
                    // the category objects without prompting.
                    this.Close();
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        Window bWindow = new SetupSummary();
                        IntPtr ptrWnd = new IntPtr(0);
                        // The Outlook active window is queried for its native handle through
                        // IOleWindow so the summary dialog can be owned by it.
                        object win1 = Globals.ThisAddIn.Application.ActiveWindow();
                        if (win1 != null)
                        {
                            var window = win1 as Microsoft.VisualStudio.OLE.Interop.IOleWindow;
                            if (window != null)
                            {
                                window.GetWindow(out ptrWnd);
                            }
                        }

                        // The summary dialog is shown only when a handle was found; it is modal,
                        // so the settings below are saved only after it closes.
                        if (ptrWnd != IntPtr.Zero)
                        {
                            WindowInteropHelper h = new WindowInteropHelper(bWindow);
                            h.Owner = ptrWnd;

                            bWindow.ShowInTaskbar = false;
                            bWindow.ShowDialog();
                        }
                    }));
                }
                else
                {
                    setup.SetupCompleted = false;
                }

                // Saved on both paths, so a false completion is also persisted.
                setup.SaveChanges();
                setup.Close();
            }
            else
            {
                // Dispatcher.Invoke blocks the worker until the UI thread has run this method.
                SetupCompletedDelegate d = new SetupCompletedDelegate(this.SetupCompleted);
                this.btnNext.Dispatcher.Invoke(d,
                    new object[] { completed, fullsynccompleted, email_sync, calendar_sync });
            }
        }

        /// <summary>
        /// Only writes the newly selected color's enum name to debug output.
        /// </summary>
        private void colorComboBox_SelectionChanged(object sender,
            SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                Debug.WriteLine(((ComboBoxColor)e.AddedItems[0]).value);
            }
        }

        /// <summary>
        /// Sets absolute values: Maximum is the folder count and Value the number of folders
        /// finished.
        /// </summary>
        private void UpdateProgressBar2(double total, double current)
        {
            if (progressBar2.Dispatcher.Thread == Thread.CurrentThread)
            {
                progressBar2.Maximum = total;
                progressBar2.Value = current;
            }
            else
            {
                UpdateProgressBar2Delegate d = new UpdateProgressBar2Delegate(UpdateProgressBar2);
                progressBar2.Dispatcher.Invoke(d, new object[] { total, current });
            }
        }

        /// <summary>
        /// Unlike UpdateProgressBar2, this bar accumulates: reset sets Value to 0, otherwise
        /// current is added to Value under the new maximum.
        /// </summary>
        private void UpdateProgressBar(double total, double current, bool reset)
        {
            if (progressBar.Dispatcher.Thread == Thread.CurrentThread)
            {
                if (reset)
                {
                    progressBar.Value = 0;
                }
                else
                {
                    progressBar.Maximum = total;
                    // Example: with 45 items each 20-item batch adds 20, so three batches raise
                    // Value to 60, which the bar clamps to its maximum of 45.
                    progressBar.Value = progressBar.Value + current;
                }
            }
            else
            {
                UpdateProgressBarDelegate d = new UpdateProgressBarDelegate(UpdateProgressBar);
                progressBar.Dispatcher.Invoke(d, new object[] { total, current, reset });
            }
        }

        /// <summary>
        /// Sets the status text, re-invoking itself on the label's dispatcher when called from the
        /// worker.
        /// </summary>
        private void UpdateProgressLabel(string text)
        {
            if (this.lblProgress.Dispatcher.Thread == Thread.CurrentThread)
            {
                this.lblProgress.Content = text;
            }
            else
            {
                UpdateProgressLabelDelegate d = new UpdateProgressLabelDelegate(this.UpdateProgressLabel);
                this.lblProgress.Dispatcher.Invoke(d, new object[] { text });
            }
        }

        /// <summary>
        /// Asks for confirmation unless closing was already approved; confirming sets cancelTask so
        /// a running sync stops at its next check.
        /// </summary>
        private void SetupCustomization_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!closeWindow)
            {
                MessageBoxResult result = MessageBox.Show(
                    "This setup wizard must run before Rentarel Outlook Add-in can work. Are you sure you want to exit?",
                    "", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.Cancel)
                {
                    // Cancelling the close keeps the window open and leaves all COM references in
                    // place.
                    e.Cancel = true;
                }
                else
                {
                    cancelTask = true;
                }
            }

            // COM objects are released only when the window will really close, so a refused close
            // keeps them usable.
            if (cancelTask || closeWindow)
            {
                if (category != null)
                {
                    Marshal.ReleaseComObject(category);
                    category = null;
                }

                if (categories != null)
                {
                    Marshal.ReleaseComObject(categories);
                    categories = null;
                }
            }
        }

        /// <summary>
        /// Both flags are set before Close so the Closing handler neither asks again nor skips
        /// releasing the category objects.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (!closeWindow)
            {
                MessageBoxResult result = MessageBox.Show(
                    "This setup wizard must run before Rentarel Outlook Add-in can work. Are you sure you want to exit?",
                    "", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    cancelTask = true;
                    closeWindow = true;
                    this.Close();
                }
            }
        }
        #endregion

        #region ComboBoxColor struct
        /// <summary>
        /// One color choice: name is the spaced display text, color the swatch brush and value the
        /// OlCategoryColor enum name passed to Enum.Parse.
        /// </summary>
        private struct ComboBoxColor
        {
            public string name { get; set; }
            public System.Windows.Media.SolidColorBrush color { get; set; }
            public string value { get; set; }
        }
        #endregion
    }
}
