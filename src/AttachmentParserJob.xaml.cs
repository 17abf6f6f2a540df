/*
 * Runs a WPF dialog that sends every attachment of one Outlook message to a job-parsing service,
 * filing each as a job for a chosen client, contact set and employment type. The constructor wires
 * the events and starts LoadWindow on a worker thread to fill the employment-type box. Typing in
 * the client box searches clients, picking a client loads its contacts, and the parse button
 * checks all three choices before starting ParseAttachments on a worker thread. Background work
 * reaches the controls only through the Update* helpers, which marshal to the UI thread. The
 * shared selection fields are written by UI handlers and read by the parse run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using Newtonsoft.Json.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;
using Redemption;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// Interaction logic for AttachmentParserJob.xaml
    /// </summary>
    public partial class AttachmentParserJob : Window
    {
        /// <summary>
        /// Outlook objects taken from the add-in when the window is built; the explorer is used
        /// only to refresh the preview pane.
        /// </summary>
        Outlook.Application app = null;
        Outlook.Explorer activeExplorer = null;
        /// <summary>
        /// Set by the Closed handler and checked before each attachment, so closing the window
        /// stops a running parse after the attachment in progress.
        /// </summary>
        Boolean cancelled;
        Boolean currentlyActive = true;
        Object focused_control = null;
        /// <summary>
        /// Entry ID of the message whose attachments are parsed, passed unchanged to
        /// ParseAttachments.
        /// </summary>
        String mail_id = "";
        /// <summary>
        /// Zero means no client is selected; btnParse_Click refuses to start while it stays zero.
        /// </summary>
        Int32 selectedClientID = 0;
        /// <summary>
        /// Contact values kept in step with the contact list's selection changes and joined into
        /// one comma-separated string for the service.
        /// </summary>
        List<string> selectedContactIDs = new List<string>();
        /// <summary>
        /// Copied from the combo box's SelectedValue when parse is clicked; zero blocks the run.
        /// </summary>
        Int32 selectedEmploymentTypeID = 0;
        /// <summary>
        /// Backing collection for the results list; items added here show up at once because it is
        /// the list's ItemsSource.
        /// </summary>
        private ObservableCollection<ListBoxData> detailsData;

        public AttachmentParserJob(String mail_entry_id)
        {
            try
            {
                InitializeComponent();

                // Shows the busy overlay until LoadWindow has filled the employment types and
                // clears it.
                UpdateBusyIndicator(true);
                
                DataContext = this;

                Debug.WriteLine("Focusable: " + Focusable.ToString());
                Debug.WriteLine("Focused: " + IsFocused.ToString());
                Debug.WriteLine("Activated: " + IsActive.ToString());

                app = Globals.ThisAddIn.Application;
                activeExplorer = app.ActiveExplorer();

                // Re-show the preview pane if it was visible
                Boolean preview_visible = activeExplorer.IsPaneVisible(Outlook.OlPane.olPreview);
                // Hides the preview pane and then restores it to its earlier visibility, so the
                // pane ends in its original state.
                activeExplorer.ShowPane(Outlook.OlPane.olPreview, false);
                activeExplorer.ShowPane(Outlook.OlPane.olPreview, preview_visible);

                Deactivated += AttachmentParserJob_Deactivated;

                txtClients.GotFocus += txtClients_GotFocus;
                txtClients.KeyUp += txtClients_KeyUp;
                lstClients.SelectionChanged += lstClients_SelectionChanged;
                lstContacts.SelectionChanged += lstContacts_SelectionChanged;
                lstDetails.MouseDoubleClick += lstDetails_MouseDoubleClick;

                detailsData = new ObservableCollection<ListBoxData>();
                lstDetails.ItemsSource = detailsData;

                cancelled = false;
                mail_id = mail_entry_id;

                // The close button stays disabled until a parse run finishes its try block and
                // calls UpdateCloseButton(true).
                UpdateCloseButton(false);

                Closed += AttachmentParserJob_Closed;

                // Items are KeyValuePair<String, String>, so the box shows Key and SelectedValue
                // returns Value, the ID read in btnParse_Click.
                cbEmploymentType.DisplayMemberPath = "Key";
                cbEmploymentType.SelectedValuePath = "Value";
                // Runs off the UI thread, so LoadWindow touches controls only through the Update*
                // helpers.
                Task.Run(() => LoadWindow());
            }
            catch (Exception ex)
            {
                // Any failure during setup is written to the log file instead of being rethrown,
                // so the window can still open partly set up.
                LogFileEntry logEntry = new LogFileEntry();
                logEntry.Date = DateTime.Now;

                if (ex != null)
                {
                    try { logEntry.ExceptionName = ex.GetType().Name; }
                    finally { }
                    logEntry.ExceptionMessage = ex.Message;
                    logEntry.StackTrace = ex.StackTrace;
                }
                else
                {
                    logEntry.ExceptionName = "Exception object is null";
                }

                logEntry.CustomMessage = "Caused during AttachmentParserFull.xaml.cs";

                LogFile.WriteToLogFile(logEntry);
            }
        }

        private void LoadWindow()
        {
            try
            {
                // Each row holds the ID at index 0 and the display text at index 1; the helper
                // takes the key first, so the text becomes Key and the ID becomes Value.
                String[][] employmentTypes = OutlookController.GetZaldazoEmploymentTypes();
                foreach (String[] e in employmentTypes)
                {
                    UpdateComboBox(ref cbEmploymentType, e[1], e[0]);
                }

                // Reached only if every row was added; an exception goes to the catch block, which
                // logs it and leaves the busy indicator on.
                UpdateBusyIndicator(false);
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

                logEntry.CustomMessage = "Caused during AttachmentParserJob.cs.LoadWindow()";

                LogFile.WriteToLogFile(logEntry);
            }
        }

        private void AttachmentParserJob_Deactivated(object sender, EventArgs e)
        {
            Debug.WriteLine("Deactivated");
            // Only the flag is updated here; nothing in this class sets it back to true.
            currentlyActive = false;
        }

        private void txtClients_GotFocus(object sender, RoutedEventArgs e)
        {
            focused_control = txtClients;
        }

        /// <summary>
        /// Opens the job summary in the default browser for a result row whose Value is a job ID;
        /// rows added with "0" (errors and "Done!") are ignored.
        /// </summary>
        void lstDetails_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lstDetails.SelectedItem != null)
            {
                ListBoxData selected = (ListBoxData)lstDetails.SelectedItem;

                if (!String.IsNullOrEmpty(selected.Value) && selected.Value != "0")
                {
                    MSOServiceAccess access = new MSOServiceAccess();
                    if (!String.IsNullOrEmpty(access.ApplicationURL))
                    {
                        // The URL is lowercased, and the presence of "nui" decides which address
                        // form is built: the text before "login" plus job-order/summary/ and the
                        // ID, or the text before "public" plus the summary page with a JobOrderID
                        // query parameter.
                        String url = access.ApplicationURL.ToLower();
                        if (url.IndexOf("nui", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            url = url.Substring(0, url.IndexOf("login")) + "job-order/summary/";
                            String url_param = string.Format("{0}", selected.Value);
                            Process.Start(url + url_param);
                        }
                        else
                        {
                            url = url.Substring(0, url.IndexOf("public")) + "modules/orders/_JobOrderSummary.aspx?fromPage=existingorder&JOFromDoc=true&";
                            String url_param = "JobOrderID=" + selected.Value;
                            Process.Start(url + url_param);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Multi-select bookkeeping: values from newly selected rows are appended and those of
        /// deselected rows removed, so the list mirrors the current selection.
        /// </summary>
        void lstContacts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                foreach (Object i in e.AddedItems)
                {
                    ListBoxData selectedItem = (ListBoxData)i;

                    selectedContactIDs.Add(selectedItem.Value);
                }
            }

            if (e.RemovedItems.Count > 0)
            {
                foreach (Object i in e.RemovedItems)
                {
                    ListBoxData selectedItem = (ListBoxData)i;

                    selectedContactIDs.Remove(selectedItem.Value);
                }
            }
        }

        /// <summary>
        /// Only the first added item counts; a selection that adds nothing, such as a cleared list,
        /// resets the client to zero.
        /// </summary>
        void lstClients_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is ListBoxData)
            {
                ListBoxData selected = (ListBoxData)e.AddedItems[0];
                selectedClientID = Convert.ToInt32(selected.Value);

                // Contacts belong to the previous client, so the selection is emptied before the
                // new contact list is requested.
                selectedContactIDs.Clear();

                Task<String[][]> response = OutlookController.GetZaldazoClientContactListAsync(selectedClientID.ToString());
                // The continuation runs on a pool thread; UpdateClientContactList marshals itself
                // to the UI thread.
                response.ContinueWith((next) => UpdateClientContactList(next.Result));
            }
            else
            {
                selectedClientID = 0;
            }
        }

        /// <summary>
        /// Every key release clears the client list and, when the input qualifies, starts a new
        /// search with a "Loading..." placeholder. All-digit input such as "42" searches at any
        /// length, while other text needs at least three characters, so "ab" does nothing and "abc"
        /// searches. Each keystroke sends its own request, and whichever response is applied last
        /// fills the list.
        /// </summary>
        void txtClients_KeyUp(object sender, KeyEventArgs e)
        {
            String input = txtClients.Text.Trim();
            lstClients.ItemsSource = null;
            lstClients.Items.Clear();

            if (!String.IsNullOrEmpty(input))
            {
                if (IsNumber(input))
                {
                    ListBoxItem tempItem = new ListBoxItem();
                    tempItem.Content = "Loading...";
                    lstClients.Items.Add(tempItem);

                    Task<String[][]> response = OutlookController.GetZaldazoClientsAsync(input);
                    response.ContinueWith((next) => UpdateClientList(next.Result));
                }
                else
                {
                    if (input.Length >= 3)
                    {
                        ListBoxItem tempItem = new ListBoxItem();
                        tempItem.Content = "Loading...";
                        lstClients.Items.Add(tempItem);

                        Task<String[][]> response = OutlookController.GetZaldazoClientsAsync(input);
                        response.ContinueWith((next) => UpdateClientList(next.Result));
                    }
                }
            }
        }

        delegate void UpdateClientListDelegate(String[][] clients);
        /// <summary>
        /// Replaces the placeholder with the search results, mapping column 0 to the display text
        /// and column 1 to the client ID. A null result fails the type test, so nothing changes and
        /// the "Loading..." item stays.
        /// </summary>
        private void UpdateClientList(String[][] clients)
        {
            if (clients is String[][])
            {
                // Called from a task continuation; if not on the UI thread, it re-invokes itself
                // synchronously through the dispatcher with the same array.
                if (lstClients.Dispatcher.Thread == Thread.CurrentThread)
                {
                    lstClients.ItemsSource = null;
                    lstClients.Items.Clear();

                    List<ListBoxData> clientsdata = new List<ListBoxData>();

                    foreach (String[] c in clients)
                    {
                        ListBoxData lstboxdata = new ListBoxData();
                        lstboxdata.DisplayText = c[0];
                        lstboxdata.Value = c[1];
                        clientsdata.Add(lstboxdata);
                    }

                    lstClients.ItemsSource = clientsdata;
                }
                else
                {
                    UpdateClientListDelegate next = UpdateClientList;
                    lstClients.Dispatcher.Invoke(next, new object[] { clients });
                }
            }
        }

        delegate void UpdateClientContactListDelegate(String[][] clientcontactlist);
        /// <summary>
        /// Same pattern as UpdateClientList, but the contact rows are reversed: column 1 is the
        /// display text and column 0 is the value stored in selectedContactIDs.
        /// </summary>
        private void UpdateClientContactList(String[][] clientcontactlist)
        {
            if (clientcontactlist is String[][])
            {
                if (lstContacts.Dispatcher.Thread == Thread.CurrentThread)
                {
                    lstContacts.ItemsSource = null;
                    lstContacts.Items.Clear();

                    List<ListBoxData> contactsdata = new List<ListBoxData>();

                    foreach (String[] c in clientcontactlist)
                    {
                        ListBoxData lstboxdata = new ListBoxData();
                        lstboxdata.DisplayText = c[1];
                        lstboxdata.Value = c[0];
                        contactsdata.Add(lstboxdata);
                    }

                    lstContacts.ItemsSource = contactsdata;
                }
                else
                {
                    UpdateClientContactListDelegate next = UpdateClientContactList;
                    lstContacts.Dispatcher.Invoke(next, new object[] { clientcontactlist });
                }
            }
        }

        void AttachmentParserJob_Closed(object sender, EventArgs e)
        {
            cancelled = true;
        }

        /// <summary>
        /// Works through the message's attachments one by one, sends each to the parsing service
        /// with the current selections and reports progress and results to the UI. Runs through
        /// Task.Run, so every control change goes through the marshalling helpers. In every case
        /// the finally block deletes the message through Redemption and then releases the COM
        /// objects.
        /// </summary>
        private async void ParseAttachments(String mailid)
        {
            Redemption.RDOSession session = new Redemption.RDOSession();
            // The Redemption session reuses the add-in's existing MAPI session instead of logging
            // on again.
            session.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;
            RDOMail mail = null;
            RDOAttachments attachments = null;
            RDOAttachment attach = null;

            List<string> jobIDlist = new List<string>();

            try
            {
                UpdateParseButton(false);

                mail = session.GetMessageFromID(mailid);
                if (mail != null)
                {
                    attachments = mail.Attachments;

                    if (attachments.Count > 0)
                    {
                        Int32 j = 0;
                        Boolean add_job_to_server = true;
                        String contactcode = "";
                        // Joins contact values with commas, e.g. "12" and "34" become "12,34," and
                        // then "12,34" after TrimEnd; an empty selection gives "".
                        foreach (string c in selectedContactIDs)
                        {
                            contactcode = contactcode + c + ",";
                        }
                        contactcode = contactcode.TrimEnd(',');

                        if (add_job_to_server)
                        {
                            // Redemption collections are indexed from 1, so the loop runs from 1
                            // to Count inclusive.
                            for (Int32 i = 1; i <= attachments.Count; i++)
                            {
                                if (cancelled)
                                {
                                    Debug.WriteLine("Cancelled");
                                    break;
                                }

                                attach = null;
                                attach = attachments[i];

                                String lblCurrentvalue = "";
                                String lblCounter = "";

                                lblCurrentvalue = String.Format("Parsing {0}...", attach.FileName);
                                // j counts finished attachments, so before the first call with
                                // three attachments the counter reads "0/3".
                                lblCounter = String.Format("{0}/{1}", j.ToString(), attachments.Count);
                                UpdateProgressBar(attachments.Count, j, lblCurrentvalue, lblCounter);

                                // The await keeps the loop in order, and attachments are parsed
                                // one at a time. After the first await the method no longer runs
                                // inside Task.Run's original call.
                                string retmsg = await OutlookController.RDOParseAttachmentJobAsync(attach, contactcode, selectedClientID, selectedEmploymentTypeID);

                                if (!String.IsNullOrEmpty(retmsg))
                                {
                                    // A reply is ';'-separated. A first field of "1" means
                                    // success, with the job ID in field 1 and a second value in
                                    // field 2, so "1;555;X" adds a row whose Value is 555 and
                                    // makes it openable by double-click. Any other first field
                                    // adds an error row with Value "0", and an empty reply adds no
                                    // row.
                                    string[] msg = retmsg.Split(';');
                                    if (msg[0] == "1")
                                    {
                                        UpdateDetailsListbox(String.Format("Job Added. ({0}, {1}) -- {2}", msg[1], msg[2], attach.FileName), msg[1]);
                                        jobIDlist.Add(msg[1]);
                                    }
                                    else
                                    {
                                        UpdateDetailsListbox(String.Format("Error in processing. -- {0}", attach.FileName), "0");
                                    }
                                }

                                j++;

                                lblCounter = String.Format("{0}/{1}", j.ToString(), attachments.Count);
                                // After the last attachment, e.g. j reaching 3 of 3, the file-name
                                // label is cleared and the counter shows "3/3".
                                if (j == attachments.Count)
                                {
                                    lblCurrentvalue = "";
                                }
                                UpdateProgressBar(attachments.Count, j, lblCurrentvalue, lblCounter);

                                // Each attachment is released as soon as it is done and set to
                                // null so the finally block does not release it a second time.
                                if (attach != null) { Marshal.ReleaseComObject(attach); attach = null; }
                            }

                            // Added even when the loop stopped early because the window was
                            // closed.
                            UpdateDetailsListbox("Done!", "0");
                        }
                    }
                }

                // Skipped when an exception is thrown, so the close button then stays disabled;
                // the window can still be closed by other means.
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

                logEntry.CustomMessage = "Caused during AttachmentParserFull.cs.ParseAttachments()";

                LogFile.WriteToLogFile(logEntry);
            }
            finally
            {
                // Deletes the message itself; this runs before the releases because it needs the
                // live RDOMail object.
                if (mail != null) { mail.Delete(); }

                if (attach != null) { Marshal.ReleaseComObject(attach); attach = null; }
                if (attachments != null) { Marshal.ReleaseComObject(attachments); attachments = null; }
                if (mail != null) { Marshal.ReleaseComObject(mail); mail = null; }
                if (session != null) { Marshal.ReleaseComObject(session); session = null; }
            }
        }

        delegate void UpdateProgressBarDelegate(Double total, Double current, String lblCurrent, String lblCounter);
        /// <summary>
        /// Sets the bar's range and position along with both labels; total and current arrive as
        /// Double because they feed ProgressBar.Maximum and Value.
        /// </summary>
        private void UpdateProgressBar(Double total, Double current, String lblCurrent, String lblCounter)
        {
            if (progressBar.Dispatcher.Thread == Thread.CurrentThread)
            {
                progressBar.Maximum = total;
                progressBar.Value = current;
                lblCurrentDocument.Content = lblCurrent;
                lblDocumentCount.Content = lblCounter;
            }
            else
            {
                UpdateProgressBarDelegate next = UpdateProgressBar;
                // Dispatcher.Invoke is synchronous, so the parse loop waits until the UI has shown
                // each progress step.
                progressBar.Dispatcher.Invoke(next, new object[] { total, current, lblCurrent, lblCounter });
            }
        }

        delegate void UpdateDetailsListboxDelegate(String text, String value);
        /// <summary>
        /// Appends a result row and scrolls to it; value is a job ID for successes and "0" for rows
        /// that should not open anything.
        /// </summary>
        private void UpdateDetailsListbox(String text, String value)
        {
            if (lstDetails.Dispatcher.Thread == Thread.CurrentThread)
            {
                ListBoxData item = new ListBoxData();
                item.DisplayText = text;
                item.Value = value;

                detailsData.Add(item);
                lstDetails.ScrollIntoView(item);
            }
            else
            {
                UpdateDetailsListboxDelegate next = UpdateDetailsListbox;
                lstDetails.Dispatcher.Invoke(next, new object[] { text, value });
            }
        }

        delegate void UpdateCloseButtonDelegate(Boolean enabled);
        /// <summary>
        /// Enables or disables the close button from any thread, using the same dispatcher check as
        /// the other helpers.
        /// </summary>
        private void UpdateCloseButton(Boolean enabled)
        {
            if (btnClose.Dispatcher.Thread == Thread.CurrentThread)
            {
                btnClose.IsEnabled = enabled;
            }
            else
            {
                UpdateCloseButtonDelegate next = UpdateCloseButton;
                btnClose.Dispatcher.Invoke(next, new object[] { enabled });
            }
        }

        delegate void UpdateParseButtonDelegate(Boolean enabled);
        /// <summary>
        /// Disabled at the start of a parse run; nothing in this class enables it again.
        /// </summary>
        private void UpdateParseButton(Boolean enabled)
        {
            if (btnParse.Dispatcher.Thread == Thread.CurrentThread)
            {
                btnParse.IsEnabled = enabled;
            }
            else
            {
                UpdateParseButtonDelegate next = UpdateParseButton;
                btnParse.Dispatcher.Invoke(next, new object[] { enabled });
            }
        }

        delegate void UpdateComboBoxDelegate(ref ComboBox cb, String key, String value);
        /// <summary>
        /// Adds one key/value pair to the given combo box, switching to its dispatcher when
        /// LoadWindow calls it from a pool thread.
        /// </summary>
        private void UpdateComboBox(ref ComboBox cb, String key, String value)
        {
            if (cb.Dispatcher.Thread == Thread.CurrentThread)
            {
                cb.Items.Add(new KeyValuePair<String, String>(key, value));
            }
            else
            {
                UpdateComboBoxDelegate next = UpdateComboBox;
                cb.Dispatcher.Invoke(next, new object[] { cb, key, value });
            }
        }

        delegate void UpdateBusyIndicatorDelegate(Boolean isbusy);
        /// <summary>
        /// Toggles the busy overlay; the constructor calls it on the UI thread and LoadWindow calls
        /// it from a pool thread.
        /// </summary>
        private void UpdateBusyIndicator(Boolean isbusy)
        {
            if (busyIndicator.Dispatcher.Thread == Thread.CurrentThread)
            {
                busyIndicator.IsBusy = isbusy;
            }
            else
            {
                UpdateBusyIndicatorDelegate next = UpdateBusyIndicator;
                busyIndicator.Dispatcher.Invoke(next, new object[] { isbusy });
            }
        }

        /// <summary>
        /// Reads the employment type and checks, in order, that a client, at least one contact and
        /// an employment type are chosen, showing a message for the first one missing. When all are
        /// set it starts the parse on a pool thread. A missing or empty SelectedValue counts as
        /// zero.
        /// </summary>
        private void btnParse_Click(object sender, RoutedEventArgs e)
        {
            if (cbEmploymentType.SelectedValue != null && !String.IsNullOrEmpty(cbEmploymentType.SelectedValue.ToString()))
            {
                selectedEmploymentTypeID = Convert.ToInt32(cbEmploymentType.SelectedValue.ToString());
            }
            else
            {
                selectedEmploymentTypeID = 0;
            }

            if (selectedClientID == 0)
            {
                MessageBox.Show("Please select a client.", "Error", MessageBoxButton.OK);
            }
            else if (selectedContactIDs.Count == 0)
            {
                MessageBox.Show("Please choose atleast 1 contact for the selected client.", "Error", MessageBoxButton.OK);
            }
            else if (selectedEmploymentTypeID == 0)
            {
                MessageBox.Show("Please select a Job Order Employment Type.", "Error", MessageBoxButton.OK);
            }
            else
            {
                Task.Run(() => ParseAttachments(mail_id));
            }
        }

        /// <summary>
        /// Auto-properties on the window; with DataContext set to this, bindings in the XAML can
        /// reach them.
        /// </summary>
        public IEnumerable<String> TestItems
        {
            get;
            set;
        }

        public String TestText
        {
            get;
            set;
        }

        /// <summary>
        /// True when every character is a decimal digit; an empty string would also pass, but the
        /// only caller rejects empty input first.
        /// </summary>
        private Boolean IsNumber(String value)
        {
            return value.All(Char.IsDigit);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Closing raises Closed, which sets the cancelled flag read by a running parse loop.
            this.Close();
        }
    }
}
