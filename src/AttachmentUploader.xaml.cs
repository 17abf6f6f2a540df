/*
 * Implements a WPF window that uploads the attachments of one Outlook mail, identified by its
 * entry ID, to candidate, contact and job order profiles through OutlookController. The
 * constructor wires the handlers and starts LoadWindow on the thread pool. LoadWindow fills the
 * three document-type combo boxes and calls GetNames, which reads the profile IDs stored as user
 * properties on the mail. Typing in a search box fills a result list, and selecting a result sets
 * the matching selected*ID field. btnParse_Click checks those fields and starts ParseAttachments
 * on a pool thread. ParseAttachments uploads each attachment to every target whose ID is above
 * zero and reports back through the Update* helpers, which marshal onto the UI thread with
 * Dispatcher.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Threading;
using System.Collections.ObjectModel;
using Microsoft.Office.Tools.Outlook;
using System.Windows.Threading;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// Interaction logic for AttachmentUploader.xaml
    /// </summary>
    public partial class AttachmentUploader : Window
    {

        /// <summary>
        /// The Outlook application and its active explorer are captured in the constructor and used
        /// there to read and toggle the preview pane.
        /// </summary>
        Microsoft.Office.Interop.Outlook.Application app = null;
        Microsoft.Office.Interop.Outlook.Explorer activeExplorer = null;

        /// <summary>
        /// The Closed handler sets this to true. ParseAttachments checks it before each attachment,
        /// so closing the window stops the loop between attachments and never in the middle of an
        /// upload that is already awaited.
        /// </summary>
        bool cancelled;
        /// <summary>
        /// Each of these three IDs marks an upload target, and 0 means none. They are set by the
        /// list SelectionChanged handlers and by GetNames. ParseAttachments uploads to every target
        /// whose ID is greater than zero.
        /// </summary>
        int selectedCandidateID;
        int selectedContactID;
        int selectedJobID;

        /// <summary>
        /// This is copied from txtFileName in btnParse_Click only when the box is not empty, so a
        /// later click with an empty box keeps the earlier name. It is passed unchanged to every
        /// upload call.
        /// </summary>
        string selectedFileName = "";
        /// <summary>
        /// These cache the names of the linked profiles. GetNames calls OutlookController for a
        /// name only while the field is still empty, so later GetNames calls, for example on
        /// unchecking chkDiffProfile, reuse the first name.
        /// </summary>
        string candName = "";
        string contactName = "";

        /// <summary>
        /// These hold the SelectedValue of each combo box, which is the id half of the pair, as
        /// copied in btnParse_Click. ParseAttachments converts them with Convert.ToInt32 only for
        /// targets whose ID is above zero.
        /// </summary>
        string candidateDocType = "";
        string contactDocType = "";
        string jobDocType = "";

        /// <summary>
        /// This holds the entry ID of the mail being processed. GetNames and ParseAttachments each
        /// open the mail from it in their own Redemption session.
        /// </summary>
        string mail_id = "";

        /// <summary>
        /// This is the ItemsSource of lstDetails, so each Add shows up in the list at once. Only
        /// UpdateDetailsListbox adds to it, and it does so on the UI thread.
        /// </summary>
        ObservableCollection<ListBoxData> detailsData;
        #region Test Code
        public IEnumerable<string> TestItems { get; set; }
        public string TestText { get; set; }
        #endregion

        /// <summary>
        /// Each delegate has the same signature as one Update* helper. This lets the helper hand
        /// itself to Dispatcher.Invoke and run again on the UI thread when it is called from a pool
        /// thread.
        /// </summary>
        private delegate void UpdateListBoxDelegate(ref ListBox lb, string text);
        private delegate void UpdateCandidateListDelegate(string[][] candidates);
        private delegate void UpdateJoborderListDelegate(string[][] jobs);
        private delegate void UpdateContactListDelegate(string[][] contacts);
        private delegate void UpdateCloseButtonDelegate(bool enabled);
        private delegate void UpdateParseButtonDelegate(bool enabled);
        private delegate void UpdateBusyIndicatorDelegate(bool isbusy);
        private delegate void UpdateDetailsListboxDelegate(string text, string value);
        private delegate void UpdateProgressBarDelegate(double total, double current, string lblCurrent, string lblCounter);
        private delegate void UpdateComboBoxDelegate(ref ComboBox cb, string key, string value);

        /// <summary>
        /// When isParentMailCategorized is false, the checkbox is disabled and the search boxes
        /// stay usable. When it is true, the candidate and contact inputs are disabled and GetNames
        /// fills them synchronously on the UI thread. Any exception is written to the log file, and
        /// the window is still shown.
        /// </summary>
        public AttachmentUploader(string mail_entry_id, bool isParentMailCategorized)
        {

            try
            {
                InitializeComponent();

                // The indicator is set to busy first. LoadWindow clears it once the doc types and
                // linked names are loaded.
                UpdateBusyIndicator(true);
                // Setting the DataContext to the window lets the XAML bindings resolve against
                // this window's own properties.
                this.DataContext = this;

                System.Diagnostics.Debug.WriteLine(string.Format("Focusable: {0}", this.Focusable));
                System.Diagnostics.Debug.WriteLine(string.Format("Focused: {0}", this.IsFocused));
                System.Diagnostics.Debug.WriteLine(string.Format("Activated: {0}", this.IsActive));

                app = Globals.ThisAddIn.Application;
                activeExplorer = app.ActiveExplorer();

                // The preview pane is hidden and then set back to the visibility read just before,
                // so its final state is the same as before the call.
                bool isOpened = activeExplorer.IsPaneVisible(Microsoft.Office.Interop.Outlook.OlPane.olPreview);
                activeExplorer.ShowPane(Microsoft.Office.Interop.Outlook.OlPane.olPreview, false);
                activeExplorer.ShowPane(Microsoft.Office.Interop.Outlook.OlPane.olPreview, isOpened);

                txtCandidate.KeyUp += new KeyEventHandler(txtCandidate_KeyUp);
                lstCandidates.SelectionChanged += new SelectionChangedEventHandler(lstCandidates_SelectionChanged);

                txtContact.KeyUp += new KeyEventHandler(txtContact_KeyUp);
                lstContacts.SelectionChanged += new SelectionChangedEventHandler(lstContacts_SelectionChanged);

                txtJob.KeyUp += new KeyEventHandler(txtJob_KeyUp);
                lstJobs.SelectionChanged += new SelectionChangedEventHandler(lstJobs_SelectionChanged);

                // One handler serves both Checked and Unchecked; it reads IsChecked to decide
                // which branch to run.
                chkDiffProfile.Checked += new RoutedEventHandler(chkDiffProfile_Checked);
                chkDiffProfile.Unchecked += new RoutedEventHandler(chkDiffProfile_Checked);

                lstDetails.MouseDoubleClick += lstDetails_MouseDoubleClick;

                // The collection is bound once here. After that, UpdateDetailsListbox only appends
                // to it and never replaces the ItemsSource.
                detailsData = new ObservableCollection<ListBoxData>();
                lstDetails.ItemsSource = detailsData;

                cancelled = false;
                mail_id = mail_entry_id;

                // In this branch the linked profiles from the mail's user properties become the
                // targets, and the user can only pick a job. Checking chkDiffProfile re-enables
                // the search.
                if (!isParentMailCategorized)
                    chkDiffProfile.IsEnabled = false;
                else
                {
                    txtCandidate.IsEnabled = false;
                    txtContact.IsEnabled = false;
                    lstCandidates.IsEnabled = false;
                    lstContacts.IsEnabled = false;

                    GetNames(mail_id);
                }

                // Close stays disabled until ParseAttachments finishes its loop and enables it
                // again. Closing the window by other means still raises Closed, which sets
                // cancelled.
                UpdateCloseButton(false);
                this.Closed += new EventHandler(AttachmentUploader_Closed);

                // The combo items are KeyValuePair<string,string> with the display name as Key and
                // the id as Value. LoadWindow passes item[1] as the key and item[0] as the value.
                // For example, a row {"5", "Resume"} displays "Resume", and SelectedValue becomes
                // "5".
                cbCandidateDocType.DisplayMemberPath = "Key";
                cbCandidateDocType.SelectedValuePath = "Value";
                cbContactDocType.DisplayMemberPath = "Key";
                cbContactDocType.SelectedValuePath = "Value";
                cbJobDocType.DisplayMemberPath = "Key";
                cbJobDocType.SelectedValuePath = "Value";

                // LoadWindow runs on a pool thread so the lookups do not block the UI. Every
                // control change it makes goes through the dispatcher-aware helpers.
                Task.Run(() => LoadWindow(mail_id));
            }
            catch (Exception ex)
            {
                // The window itself has already been created, so a failure here only leaves some
                // setup undone. The details are written to the log file instead of being thrown.
                LogFileEntry logEntry = new LogFileEntry();
                logEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        // Reading the exception's type name is wrapped in its own try, so even if
                        // that fails the message and stack trace are still recorded.
                        logEntry.ExceptionName = ex.GetType().Name;
                    }
                    catch (Exception)
                    { }
                    logEntry.ExceptionMessage = ex.Message;
                    logEntry.StackTrace = ex.StackTrace;
                }
                else
                {
                    logEntry.ExceptionName = "Exception object is null";
                }
                logEntry.CustomMessage = "Caused during AttachmentUploader.xaml.cs";
                LogFile.WriteToLogFile(logEntry);
            }
        }

        /// <summary>
        /// This is async void because it is an event handler. In the unchecked branch, GetNames
        /// runs on a pool thread, and the UI thread is free during the await.
        /// </summary>
        private async void chkDiffProfile_Checked(object sender, RoutedEventArgs e)
        {
            if (chkDiffProfile.IsChecked.HasValue && chkDiffProfile.IsChecked.Value)
            {
                txtCandidate.IsEnabled = true;
                txtContact.IsEnabled = true;
                lstCandidates.IsEnabled = true;
                lstContacts.IsEnabled = true;
                // Each list is replaced by one entry whose text and value are both null. Selecting
                // that entry gives Convert.ToInt32(null), which is 0. The IDs are also set to 0
                // directly, so the linked profiles stop being targets until the user picks from a
                // new search.
                UpdateCandidateList(new string[1][] { new string[2] });
                UpdateContactList(new string[1][] { new string[2] });
                this.selectedCandidateID = 0;
                this.selectedContactID = 0;
            }
            else
            {
                txtCandidate.IsEnabled = false;
                txtContact.IsEnabled = false;
                lstCandidates.IsEnabled = false;
                lstContacts.IsEnabled = false;
                // Unchecking restores the linked profiles. GetNames reads the mail properties
                // again and resets both the lists and the selected IDs.
                Action action = () => GetNames(mail_id);
                await Task.Run(action);
            }
        }

        /// <summary>
        /// GetNames opens the mail through a Redemption session that shares the add-in's MAPI
        /// object. It reads the ZALDAZO.CandidateID and ZALDAZO.ContactID user properties. For each
        /// property it either shows a single "Adding to ..." entry and sets the selected ID from
        /// the property value, or shows a "No linked ..." entry and sets the ID to 0. If the mail
        /// is not found, nothing changes and only the session is released.
        /// </summary>
        private void GetNames(string mailid)
        {

            Redemption.RDOSession session = new Redemption.RDOSession();
            session.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;
            Redemption.RDOMail msg = session.GetMessageFromID(mailid, System.Reflection.Missing.Value, System.Reflection.Missing.Value);

            if (msg != null)
            {
                Redemption.RDOUserProperties mail_prop = msg.UserProperties;
                Redemption.RDOUserProperty prop = mail_prop["ZALDAZO.CandidateID"];

                if (prop != null)
                {
                    if (string.IsNullOrEmpty(this.candName))
                        candName = OutlookController.GetCandidateNameFromID(Convert.ToInt32(prop.Value));

                    // The entry's value is "0", not the ID, and the real ID is stored in the
                    // field. For example, a property value of 42 with a cached name gives the text
                    // "Adding to Candidate <name> (ID: 42)", and selectedCandidateID becomes 42.
                    UpdateCandidateList(
                        new string[1][] {
                            new string[2] { string.Format("{0}", "Adding to Candidate "+ candName +" (ID: " + prop.Value + ")"), "0" }
                        });
                    // after the list update: clearing a selected entry there sets the ID to 0
                    this.selectedCandidateID = Convert.ToInt32(prop.Value);

                    // Each Redemption COM object is released explicitly as soon as it is no longer
                    // needed, instead of waiting for garbage collection to drop the reference.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                    prop = null;
                }
                else
                {
                    this.selectedCandidateID = 0;

                    UpdateCandidateList(
                        new string[1][] {
                            new string[2] { string.Format("{0}", "No linked candidate profile."), "0" }
                        });
                }

                // The same variable is reused for the contact property, which is why the candidate
                // property was released and nulled first.
                prop = mail_prop["ZALDAZO.ContactID"];
                if (prop != null)
                {
                    if (string.IsNullOrEmpty(this.contactName))
                        contactName = OutlookController.GetContactNameFromID(Convert.ToInt32(prop.Value));

                    UpdateContactList(
                        new string[1][] {
                            new string[2] { string.Format("{0}", "Adding to Contact "+ contactName +" (ID: " + prop.Value + ")"), "0" }
                        });
                    // This is set after UpdateContactList for the same reason as the candidate ID
                    // above.
                    this.selectedContactID = Convert.ToInt32(prop.Value);

                    System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                    prop = null;
                }
                else
                {
                    this.selectedContactID = 0;
                    UpdateContactList(
                        new string[1][] {
                            new string[2] { string.Format("{0}", "No linked contact profile."), "0" }
                        });
                }

                // The release order runs from the innermost object outward: first the property
                // collection, then the message, then the session.
                if (mail_prop != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(mail_prop);
                    mail_prop = null;
                }

                System.Runtime.InteropServices.Marshal.ReleaseComObject(msg);
                msg = null;
            }

            if (session != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(session);
                session = null;
            }
        }

        /// <summary>
        /// This runs on a pool thread. Each doc type row costs one synchronous Dispatcher.Invoke
        /// round trip through UpdateComboBox. GetNames runs here whatever the
        /// isParentMailCategorized flag is, so in the categorized case it runs a second time after
        /// the constructor's call. The busy indicator is cleared only after the await completes.
        /// </summary>
        private async void LoadWindow(string mailid)
        {

            try
            {
                string[][] doctypes;
                // Each row from OutlookController is read as [0] = id and [1] = display name; see
                // the combo box setup in the constructor.
                foreach (string[] item in OutlookController.GetZaldazoCandidateDocTypes())
                    UpdateComboBox(ref cbCandidateDocType, item[1], item[0]);

                doctypes = OutlookController.GetZaldazoContactDocTypes();
                foreach (string[] item in doctypes)
                    UpdateComboBox(ref cbContactDocType, item[1], item[0]);

                doctypes = OutlookController.GetZaldazoJobDocTypes();
                foreach (string[] item in doctypes)
                    UpdateComboBox(ref cbJobDocType, item[1], item[0]);

                Action action = () => GetNames(mailid);
                await Task.Run(action);
                UpdateBusyIndicator(false);
            }
            catch (Exception ex)
            {
                // A failure while loading is logged here, and the exception is not passed on to
                // the caller.
                LogFileEntry logEntry = new LogFileEntry();
                logEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    logEntry.ExceptionName = ex.GetType().Name;
                    logEntry.ExceptionMessage = ex.Message;
                    logEntry.StackTrace = ex.StackTrace;
                }
                else
                {
                    logEntry.ExceptionName = "Exception object is null";
                }
                logEntry.CustomMessage = "Caused during AttachmentUploader.cs.LoadWindow()";
                LogFile.WriteToLogFile(logEntry);
            }
        }

        /// <summary>
        /// Only entries whose value is a real ID open a page. These are the success entries written
        /// by ParseAttachments, which carry the target's ID. Error entries and "Done!" carry "0".
        /// The profile URL is built from MSOServiceAccess.ApplicationURL after converting it to
        /// lower case.
        /// </summary>
        private void lstDetails_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lstDetails.SelectedItem != null)
            {
                ListBoxData item = (ListBoxData)lstDetails.SelectedItem;
                if (!string.IsNullOrEmpty(item.Value) && item.Value != "0")
                {
                    MSOServiceAccess access = new MSOServiceAccess();
                    if (!string.IsNullOrEmpty(access.ApplicationURL))
                    {
                        string appurl = access.ApplicationURL.ToLower();
                        // An application URL that contains "nui" in any casing uses the profile
                        // route style. Any other URL uses the .aspx summary pages.
                        bool nui = appurl.IndexOf("nui", StringComparison.OrdinalIgnoreCase) >= 0;
                        // the entry's text tells whose ID its value is (see ParseAttachments)
                        bool contact = item.DisplayText.EndsWith("Contact ID: " + item.Value + ".");
                        bool job = item.DisplayText.EndsWith("JobOrder ID: " + item.Value + ".");

                        if (nui)
                        {
                            // Everything before the first "login" is kept, and a route chosen by
                            // target kind is appended. Contact is tested first, then job, and
                            // otherwise candidate. For example, a contact entry with value 17 ends
                            // in "client/contact-profile/17". The URL must contain "login" for
                            // Substring to accept the index.
                            appurl = appurl.Substring(0, appurl.IndexOf("login")) + (contact ? "client/contact-profile/" : job ? "job-order/summary/" : "candidate/profile/");
                            string profileID = string.Format("{0}", item.Value);
                            System.Diagnostics.Process.Start(appurl + profileID);
                        }
                        else
                        {
                            // Everything before the first "public" is kept, and the summary page
                            // is appended. Its query key is chosen in the same order, so a job
                            // entry with value 8 ends in "...&JobOrderID=8".
                            appurl = appurl.Substring(0, appurl.IndexOf("public")) + (contact ? "modules/clients/__clientcontactsummary.aspx?" : job ? "modules/orders/_JobOrderSummary.aspx?fromPage=existingorder&JOFromDoc=true&" : "modules/candidates/__candidatesummary.aspx?");
                            string profileID = (contact ? "ContactID=" : job ? "JobOrderID=" : "CandidateID=") + item.Value;
                            System.Diagnostics.Process.Start(appurl + profileID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the list is cleared or the selection is removed, AddedItems is empty and the ID
        /// falls back to 0. Convert.ToInt32 turns a null value into 0 as well, so placeholder
        /// entries never act as a target.
        /// </summary>
        private void lstContacts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is ListBoxData)
            {
                ListBoxData item = (ListBoxData)e.AddedItems[0];
                this.selectedContactID = Convert.ToInt32(item.Value);
            }
            else
            {
                this.selectedContactID = 0;
            }
        }

        /// <summary>
        /// This uses the same rule for jobs. Nothing else in this class sets selectedJobID, so a
        /// job target exists only after the user picks a search result.
        /// </summary>
        private void lstJobs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is ListBoxData)
            {
                ListBoxData item = (ListBoxData)e.AddedItems[0];
                selectedJobID = Convert.ToInt32(item.Value);
            }
            else
            {
                this.selectedJobID = 0;
            }
        }

        /// <summary>
        /// This runs on every key release. ItemsSource is set to null before anything is added to
        /// Items, because WPF throws if Items is changed while an ItemsSource is bound. A search
        /// starts when the trimmed text is all digits at any length, such as "7", or is at least 3
        /// characters long. For example, "ab" does nothing and "abc" searches.
        /// </summary>
        private void txtContact_KeyUp(object sender, KeyEventArgs e)
        {
            string text = txtContact.Text.Trim();
            lstContacts.ItemsSource = null;
            lstContacts.Items.Clear();

            if (!string.IsNullOrEmpty(text))
            {
                if (IsNumber(text))
                {
                    ListBoxItem itemLoading = new ListBoxItem();
                    itemLoading.Content = "Loading...";
                    lstContacts.Items.Add(itemLoading);
                    // The continuation runs on a pool thread, and UpdateContactList marshals
                    // itself to the UI thread. The loaded results replace the "Loading..." item.
                    OutlookController.GetZaldazoClientContactsAsync(text).ContinueWith(next => UpdateContactList(next.Result));
                }
                else if (text.Length >= 3)
                {
                    ListBoxItem itemLoading = new ListBoxItem();
                    itemLoading.Content = "Loading...";
                    lstContacts.Items.Add(itemLoading);
                    OutlookController.GetZaldazoClientContactsAsync(text).ContinueWith(next => UpdateContactList(next.Result));
                }
            }
        }

        /// <summary>
        /// This is the candidate version of the same rule: a value of "0" or null gives 0, and the
        /// ID is 0 whenever nothing is added to the selection.
        /// </summary>
        private void lstCandidates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is ListBoxData)
            {
                ListBoxData item = (ListBoxData)e.AddedItems[0];
                selectedCandidateID = Convert.ToInt32(item.Value);
            }
            else
            {
                selectedCandidateID = 0;
            }

        }

        /// <summary>
        /// The thresholds and the order of clearing and loading are the same as in
        /// txtContact_KeyUp, but the search goes to GetZaldazoCandidatesAsync.
        /// </summary>
        private void txtCandidate_KeyUp(object sender, KeyEventArgs e)
        {
            string text = txtCandidate.Text.Trim();
            lstCandidates.ItemsSource = null;
            lstCandidates.Items.Clear();

            if (!string.IsNullOrEmpty(text))
            {
                if (IsNumber(text))
                {
                    ListBoxItem itemLoading = new ListBoxItem();
                    itemLoading.Content = "Loading...";
                    lstCandidates.Items.Add(itemLoading);
                    OutlookController.GetZaldazoCandidatesAsync(text).ContinueWith(next => UpdateCandidateList(next.Result));
                }
                else if (text.Length >= 3)
                {
                    ListBoxItem itemLoading = new ListBoxItem();
                    itemLoading.Content = "Loading...";
                    lstCandidates.Items.Add(itemLoading);
                    OutlookController.GetZaldazoCandidatesAsync(text).ContinueWith(next => UpdateCandidateList(next.Result));
                }
            }
        }

        /// <summary>
        /// The thresholds and the order of clearing and loading are the same as in
        /// txtContact_KeyUp, but the search goes to GetZaldazoJobOrdersAsync.
        /// </summary>
        private void txtJob_KeyUp(object sender, KeyEventArgs e)
        {
            string text = txtJob.Text.Trim();
            lstJobs.ItemsSource = null;
            lstJobs.Items.Clear();

            if (!string.IsNullOrEmpty(text))
            {
                if (IsNumber(text))
                {
                    ListBoxItem itemLoading = new ListBoxItem();
                    itemLoading.Content = "Loading...";
                    lstJobs.Items.Add(itemLoading);
                    OutlookController.GetZaldazoJobOrdersAsync(text).ContinueWith(next => UpdateJoborderList(next.Result));
                }
                else if (text.Length >= 3)
                {
                    ListBoxItem itemLoading = new ListBoxItem();
                    itemLoading.Content = "Loading...";
                    lstJobs.Items.Add(itemLoading);
                    OutlookController.GetZaldazoJobOrdersAsync(text).ContinueWith(next => UpdateJoborderList(next.Result));
                }
            }
        }

        /// <summary>
        /// A null result is ignored, so the list keeps whatever it shows, including a "Loading..."
        /// item. Each row must have at least two elements: [0] is the display text and [1] is the
        /// value. Called from another thread, it re-invokes itself synchronously on the UI thread,
        /// and the caller waits until the list has been rebuilt.
        /// </summary>
        private void UpdateContactList(string[][] contacts)
        {
            if (contacts != null)
            {
                if (lstContacts.Dispatcher.Thread == Thread.CurrentThread)
                {
                    // The bound list is reset before the new one is built, so the "Loading..."
                    // item added directly to Items is removed.
                    lstContacts.ItemsSource = null;
                    lstContacts.Items.Clear();

                    List<ListBoxData> items = new List<ListBoxData>();

                    foreach (string[] section in contacts)
                    {
                        ListBoxData data = new ListBoxData();
                        data.DisplayText = section[0];
                        data.Value = section[1];
                        items.Add(data);
                    }
                    lstContacts.ItemsSource = items;
                }
                else
                {
                    UpdateContactListDelegate act = new UpdateContactListDelegate(UpdateContactList);
                    lstContacts.Dispatcher.Invoke(act, new object[] { contacts });
                }
            }
        }

        /// <summary>
        /// This follows the same rules as UpdateContactList but fills the candidate list. GetNames
        /// and the checkbox handler both use it to show their single status entry.
        /// </summary>
        private void UpdateCandidateList(string[][] candidates)
        {
            if (candidates != null)
            {
                if (lstCandidates.Dispatcher.Thread == Thread.CurrentThread)
                {
                    lstCandidates.ItemsSource = null;
                    lstCandidates.Items.Clear();

                    List<ListBoxData> items = new List<ListBoxData>();

                    foreach (string[] section in candidates)
                    {
                        ListBoxData data = new ListBoxData();
                        data.DisplayText = section[0];
                        data.Value = section[1];
                        items.Add(data);
                    }
                    lstCandidates.ItemsSource = items;
                }
                else
                {
                    UpdateCandidateListDelegate act = new UpdateCandidateListDelegate(UpdateCandidateList);
                    lstCandidates.Dispatcher.Invoke(act, new object[] { candidates });
                }
            }
        }

        /// <summary>
        /// This follows the same rules as UpdateContactList but fills the job order list.
        /// </summary>
        private void UpdateJoborderList(string[][] jobs)
        {
            if (jobs != null)
            {
                if (lstJobs.Dispatcher.Thread == Thread.CurrentThread)
                {
                    lstJobs.ItemsSource = null;
                    lstJobs.Items.Clear();

                    List<ListBoxData> items = new List<ListBoxData>();

                    foreach (string[] section in jobs)
                    {
                        ListBoxData data = new ListBoxData();
                        data.DisplayText = section[0];
                        data.Value = section[1];
                        items.Add(data);
                    }
                    lstJobs.ItemsSource = items;
                }
                else
                {
                    UpdateJoborderListDelegate act = new UpdateJoborderListDelegate(UpdateJoborderList);
                    lstJobs.Dispatcher.Invoke(act, new object[] { jobs });
                }
            }
        }

        /// <summary>
        /// Closing only sets the flag. Any upload that ParseAttachments is awaiting at that moment
        /// still runs to completion.
        /// </summary>
        private void AttachmentUploader_Closed(object sender, EventArgs e)
        {
            this.cancelled = true;
        }

        /// <summary>
        /// This runs on a pool thread after btnParse_Click has copied the selections into fields.
        /// Each attachment is uploaded to every target whose ID is above zero, one upload after
        /// another. Each result string is split on ';'. A first field of "1" adds a success entry
        /// whose value is the target ID. Any other first field adds an error entry built from the
        /// second field, with value "0". After each await the code may continue on a pool thread,
        /// so all UI changes go through the dispatcher helpers.
        /// </summary>
        private async void ParseAttachments(string mailid)
        {
            try
            {
                Redemption.RDOSession session = new Redemption.RDOSession();
                session.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;
                Redemption.RDOMail msg = null;
                Redemption.RDOAttachments attachments = null;
                Redemption.RDOAttachment att = null;

                // The Parse button is disabled before the mail is opened, and nothing in this
                // class enables it again.
                UpdateParseButton(false);

                try
                {
                    msg = session.GetMessageFromID(mailid, System.Reflection.Missing.Value, System.Reflection.Missing.Value);

                    if (msg != null)
                    {
                        attachments = msg.Attachments;
                        if (attachments.Count > 0)
                        {
                            int counter = 0;
                            // Redemption attachment collections are indexed from 1, so the loop
                            // runs from 1 through Count.
                            for (int i = 1; i <= attachments.Count; i++)
                            {
                                if (cancelled)
                                {
                                    System.Diagnostics.Debug.WriteLine("Cancelled");
                                    break;
                                }

                                att = attachments[i];

                                string lblCurrentDocument = string.Empty;
                                string lblDocumentCount = string.Empty;

                                lblCurrentDocument = string.Format("Uploading {0}...", att.FileName);
                                // Before each upload the counter shows how many attachments are
                                // already done. With 3 attachments, the first one shows "0/3", and
                                // the label becomes "1/3" once it is processed.
                                lblDocumentCount = string.Format("{0}/{1}", counter.ToString(), attachments.Count);
                                UpdateProgressBar(attachments.Count, counter, lblCurrentDocument, lblDocumentCount);

                                if (selectedCandidateID > 0)
                                {
                                    // The await means the candidate, contact and job uploads for
                                    // one attachment run in sequence, never at the same time.
                                    string result = await OutlookController.RDOUploadAttachmentToCandidateAsync(att, System.Convert.ToInt32(candidateDocType), selectedCandidateID.ToString(), selectedFileName);
                                    if (!string.IsNullOrEmpty(result))
                                    {
                                        string[] value = result.Split(';');

                                        if (value[0] == "1")
                                            UpdateDetailsListbox(string.Format("{0} successfully uploaded to Candidate ID: {1}.", att.FileName, selectedCandidateID.ToString()), selectedCandidateID.ToString());
                                        else
                                            UpdateDetailsListbox(string.Format("Error in processing ({0}). -- {1}", value[1], att.FileName), "0");
                                    }
                                }

                                if (selectedContactID > 0)
                                {
                                    string result = await OutlookController.RDOUploadAttachmentToContactAsync(att, System.Convert.ToInt32(contactDocType), selectedContactID.ToString(), selectedFileName);
                                    if (!string.IsNullOrEmpty(result))
                                    {
                                        string[] value = result.Split(';');

                                        if (value[0] == "1")
                                            UpdateDetailsListbox(string.Format("{0} successfully uploaded to Contact ID: {1}.", att.FileName, selectedContactID.ToString()), selectedContactID.ToString());
                                        else
                                            UpdateDetailsListbox(string.Format("Error in processing ({0}). -- {1}", value[1], att.FileName), "0");
                                    }
                                }

                                if (selectedJobID > 0)
                                {
                                    string result = await OutlookController.RDOUploadAttachmentToJobOrderAsync(att, System.Convert.ToInt32(jobDocType), selectedJobID.ToString(), selectedFileName);
                                    if (!string.IsNullOrEmpty(result))
                                    {
                                        string[] value = result.Split(';');

                                        if (value[0] == "1")
                                            UpdateDetailsListbox(string.Format("{0} successfully uploaded to JobOrder ID: {1}.", att.FileName, selectedJobID.ToString()), selectedJobID.ToString());
                                        else
                                            UpdateDetailsListbox(string.Format("Error in processing ({0}). -- {1}", value[1], att.FileName), "0");
                                    }
                                }

                                counter++;
                                lblDocumentCount = string.Format("{0}/{1}", counter.ToString(), attachments.Count);

                                // After the last attachment the counter equals Count, and the
                                // "Uploading ..." label is cleared. If the loop is cancelled, the
                                // label keeps its last text.
                                if (counter == attachments.Count)
                                    lblCurrentDocument = "";

                                UpdateProgressBar(attachments.Count, counter, lblCurrentDocument, lblDocumentCount);

                                // The attachment is released at the end of every pass, so the
                                // finally block sees a non-null att only when an exception left
                                // the loop in the middle of a pass.
                                if (att != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(att);
                                    att = null;
                                }
                            }
                        }
                        // "Done!" is added whenever the mail was found, even if the loop stopped
                        // early because cancelled was set.
                        UpdateDetailsListbox("Done!", "0");
                    }

                    UpdateCloseButton(true);
                }
                catch (Exception ex)
                {
                    LogFileEntry logEntry = new LogFileEntry();
                    logEntry.Date = DateTime.Now;
                    if (ex != null)
                    {
                        logEntry.ExceptionName = ex.GetType().Name;
                        logEntry.ExceptionMessage = ex.Message;
                        logEntry.StackTrace = ex.StackTrace;
                    }
                    else
                    {
                        logEntry.ExceptionName = "Exception object is null";
                    }
                    logEntry.CustomMessage = "Caused during AttachmentUploader.cs.ParseAttachments()";
                    LogFile.WriteToLogFile(logEntry);
                }
                finally
                {
                    if (msg != null)
                        msg.Delete();

                    // The release order runs from the inner object outward: attachment,
                    // collection, message, then session.
                    if (att != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(att);
                        att = null;
                    }
                    if (attachments != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(attachments);
                        attachments = null;
                    }
                    if (msg != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(msg);
                        msg = null;
                    }
                    if (session != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(session);
                        session = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers the session creation and the MAPIOBJECT assignment, which
                // both run before the inner try.
                LogFileEntry logEntry = new LogFileEntry();
                logEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    logEntry.ExceptionName = ex.GetType().Name;
                    logEntry.ExceptionMessage = ex.Message;
                    logEntry.StackTrace = ex.StackTrace;
                }
                else
                {
                    logEntry.ExceptionName = "Exception object is null";
                }
                logEntry.CustomMessage = "Caused during AttachmentUploader.cs.ParseAttachments()";
                LogFile.WriteToLogFile(logEntry);
            }
        }

        /// <summary>
        /// Maximum is set to the number of attachments and Value to the number already processed. A
        /// call from a pool thread is forwarded through Dispatcher.Invoke with the same four
        /// arguments.
        /// </summary>
        private void UpdateProgressBar(double total, double current, string lblCurrent, string lblCounter)
        {
            if (this.progressBar.Dispatcher.Thread == Thread.CurrentThread)
            {
                this.progressBar.Maximum = total;
                this.progressBar.Value = current;

                this.lblCurrentDocument.Content = lblCurrent;
                this.lblDocumentCount.Content = lblCounter;
            }
            else
            {
                UpdateProgressBarDelegate act = new UpdateProgressBarDelegate(UpdateProgressBar);
                this.progressBar.Dispatcher.Invoke(act, total, current, lblCurrent, lblCounter);
            }
        }

        /// <summary>
        /// Each entry is appended to detailsData and then scrolled into view, so the newest upload
        /// result is always visible.
        /// </summary>
        private void UpdateDetailsListbox(string text, string value)
        {
            if (this.lstDetails.Dispatcher.Thread == Thread.CurrentThread)
            {
                ListBoxData item = new ListBoxData();
                item.DisplayText = text;
                item.Value = value;
                detailsData.Add(item);
                this.lstDetails.ScrollIntoView(item);
            }
            else
            {
                UpdateDetailsListboxDelegate act = new UpdateDetailsListboxDelegate(UpdateDetailsListbox);
                this.lstDetails.Dispatcher.Invoke(act, text, value);
            }
        }

        private void UpdateListBox(ref ListBox lb, string text)
        {
            if (lb.Dispatcher.Thread == Thread.CurrentThread)
            {
                ListBoxItem item = new ListBoxItem();
                item.Content = "Loading...";
            }
            else
            {
                UpdateListBoxDelegate act = new UpdateListBoxDelegate(UpdateListBox);
                lb.Dispatcher.Invoke(act, lb, text);
            }
        }

        /// <summary>
        /// This follows the same pattern as the other Update* helpers: set the control directly on
        /// its dispatcher thread, or otherwise call itself again through Invoke and wait.
        /// </summary>
        private void UpdateCloseButton(bool enabled)
        {
            if (btnClose.Dispatcher.Thread == Thread.CurrentThread)
            {
                this.btnClose.IsEnabled = enabled;
            }
            else
            {
                UpdateCloseButtonDelegate act = new UpdateCloseButtonDelegate(UpdateCloseButton);
                btnClose.Dispatcher.Invoke(act, enabled);
            }
        }

        private void UpdateParseButton(bool enabled)
        {
            if (btnParse.Dispatcher.Thread == Thread.CurrentThread)
            {
                this.btnParse.IsEnabled = enabled;
            }
            else
            {
                UpdateParseButtonDelegate act = new UpdateParseButtonDelegate(UpdateParseButton);
                btnParse.Dispatcher.Invoke(act, enabled);
            }
        }

        /// <summary>
        /// LoadWindow calls this from a pool thread, while the constructor calls it on the UI
        /// thread. Both paths end with IsBusy being set on the UI thread.
        /// </summary>
        private void UpdateBusyIndicator(bool isbusy)
        {
            if (this.busyIndicator.Dispatcher.Thread == Thread.CurrentThread)
            {
                this.busyIndicator.IsBusy = isbusy;
            }
            else
            {
                UpdateBusyIndicatorDelegate act = new UpdateBusyIndicatorDelegate(UpdateBusyIndicator);
                this.busyIndicator.Dispatcher.Invoke(act, isbusy);
            }
        }

        /// <summary>
        /// Each call adds one KeyValuePair. From a pool thread every row costs a separate blocking
        /// Invoke.
        /// </summary>
        private void UpdateComboBox(ref ComboBox cb, string key, string value)
        {
            if (cb.Dispatcher.Thread == Thread.CurrentThread)
            {
                cb.Items.Add(new KeyValuePair<string, string>(key, value));
            }
            else
            {
                UpdateComboBoxDelegate act = new UpdateComboBoxDelegate(UpdateComboBox);
                cb.Dispatcher.Invoke(act, cb, key, value);
            }
        }

        /// <summary>
        /// At least one of the three IDs must be nonzero. Each target with an ID above zero also
        /// needs a non-empty document type. For example, candidate 42 with no candidate type
        /// selected shows "Document type must be selected". Once a candidate type is chosen, the
        /// check passes even though the contact and job combo boxes are still empty, because those
        /// IDs are 0.
        /// </summary>
        private void btnParse_Click(object sender, RoutedEventArgs e)
        {
            Action action = null;

            if (selectedContactID == 0 && selectedCandidateID == 0 && selectedJobID == 0)
            {
                MessageBox.Show("No Candidate/Contact/Job profile selected");
                return;
            }
            else if (((cbCandidateDocType.SelectedValue != null && !string.IsNullOrEmpty(cbCandidateDocType.SelectedValue.ToString()) || selectedCandidateID <= 0)) &&
                ((cbContactDocType.SelectedValue != null && !string.IsNullOrEmpty(cbContactDocType.SelectedValue.ToString())) || selectedContactID <= 0) &&
                ((cbJobDocType.SelectedValue != null && !string.IsNullOrEmpty(cbJobDocType.SelectedValue.ToString())) || selectedJobID <= 0))
            {

                // Only non-empty selections overwrite the fields, so a value copied on an earlier
                // click stays in place.
                if (cbCandidateDocType.SelectedValue != null && !string.IsNullOrEmpty(cbCandidateDocType.SelectedValue.ToString()))
                {
                    candidateDocType = cbCandidateDocType.SelectedValue.ToString();
                }

                if (cbContactDocType.SelectedValue != null && !string.IsNullOrEmpty(cbContactDocType.SelectedValue.ToString()))
                {
                    contactDocType = cbContactDocType.SelectedValue.ToString();
                }

                if (cbJobDocType.SelectedValue != null && !string.IsNullOrEmpty(cbJobDocType.SelectedValue.ToString()))
                {
                    jobDocType = cbJobDocType.SelectedValue.ToString();
                }

                if (!string.IsNullOrEmpty(txtFileName.Text))
                {
                    selectedFileName = txtFileName.Text;
                }

                // ParseAttachments runs on the thread pool and reads the fields assigned above, so
                // they must be set before this line.
                action = () => ParseAttachments(mail_id);
                Task.Run(action);
            }
            else
            {
                MessageBox.Show("Document type must be selected");
            }
        }

        /// <summary>
        /// The check uses char.IsDigit, which accepts any Unicode decimal digit and not only ASCII
        /// 0-9. An empty string returns true, so callers test for empty text first.
        /// </summary>
        private bool IsNumber(string value)
        {
            return value.All(char.IsDigit);
        }

        /// <summary>
        /// Close raises Closed, which sets cancelled for any upload loop still running.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
