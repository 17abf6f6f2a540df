/*
 * A WPF window that takes a piece of text, lets the user pick a client by typing an ID or a name
 * fragment, and sends both to a parsing service to create a contact. The constructor shows the
 * text and wires the handlers. Key presses in the client box start async lookups, and their
 * results are marshalled back to the UI thread. Choosing a list entry sets selectedClientID, which
 * the Parse button needs before ParseContact runs on a pool thread. Every Update* helper checks
 * whether it is on its control's dispatcher thread and, if not, re-invokes itself through
 * Dispatcher.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using Outlook = Microsoft.Office.Interop.Outlook;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// Interaction logic for TextParserContact.xaml
    /// </summary>
    public partial class TextParserContact : System.Windows.Window
    {
        private Outlook.Application app = null;
        private Outlook.Explorer activeExplorer = null;

        private bool cancelled;
        private bool currentlyActive = true;
        private object focused_control = null;
        private string text_to_parse = "";

        // delegate definitions
        private delegate void UpdateCloseButtonDelegate(bool enabled);
        /// <summary>
        /// Each delegate matches the signature of one Update* helper, so that helper can wrap
        /// itself and be re-run on the dispatcher thread with its arguments boxed into an object
        /// array.
        /// </summary>
        private delegate void UpdateSelectedTextBoxDelegate(bool enabled);
        private delegate void UpdateParseButtonDelegate(bool enabled);
        private delegate void UpdateComboBoxDelegate(ref System.Windows.Controls.ComboBox cb, string key, string value);
        private delegate void UpdateBusyIndicatorDelegate(bool isbusy);
        private delegate void UpdateDetailsListboxDelegate(string text, string value);
        private delegate void UpdateProgressBarDelegate(double total, double current, string lblCurrent, string lblCounter);
        private delegate void UpdateClientListDelegate(string[][] clients);
        private delegate void UpdateClientContactListDelegate(string[][] clientcontactlist);

        /// <summary>
        /// Zero means no client is chosen, and btnParse_Click refuses to parse in that state.
        /// Otherwise it holds the integer form of the selected ListBoxData.Value.
        /// </summary>
        private int selectedClientID = 0;

        /// <summary>
        /// Bound as lstDetails.ItemsSource in the constructor, so each Add shows up in the list at
        /// once. Because it is bound to a control, it is only changed through UpdateDetailsListbox,
        /// which moves the call to the UI thread.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ListBoxData> detailsData;

        /// <summary>
        /// Any exception during setup is logged and swallowed rather than rethrown, so the caller
        /// still gets a window that may be only partly wired.
        /// </summary>
        public TextParserContact(string textToParse)
        {
            try {
                InitializeComponent();

                // Lets XAML bindings resolve against the window's own members.
                DataContext = this;

                System.Diagnostics.Debug.WriteLine("Focusable: " + Focusable.ToString());
                System.Diagnostics.Debug.WriteLine("Focused: " + IsFocused.ToString());
                System.Diagnostics.Debug.WriteLine("Activated: " + IsActive.ToString());
                
                app = Globals.ThisAddIn.Application;
                activeExplorer = app.ActiveExplorer();
                // The preview pane's current visibility is saved, the pane is hidden, and then it
                // is set back to the saved value, so the pane ends in its original state.
                bool isPreviewPaneVisible = activeExplorer.IsPaneVisible(Microsoft.Office.Interop.Outlook.OlPane.olPreview);
                activeExplorer.ShowPane(Microsoft.Office.Interop.Outlook.OlPane.olPreview, false);
                activeExplorer.ShowPane(Microsoft.Office.Interop.Outlook.OlPane.olPreview, isPreviewPaneVisible);

                Deactivated += new EventHandler(TextParserContact_Deactivated);
                this.txtClients.GotFocus += new System.Windows.RoutedEventHandler(txtClients_GotFocus);
                this.txtClients.KeyUp += new System.Windows.Input.KeyEventHandler(txtClients_KeyUp);
                this.lstClients.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(lstClients_SelectionChanged);
                this.lstDetails.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(lstDetails_MouseDoubleClick);

                detailsData = new ObservableCollection<ListBoxData>();
                lstDetails.ItemsSource = detailsData;

                cancelled = false;
                text_to_parse = textToParse;

                // display the text to be parsed
                this.txtSelectedText.Document.Blocks.Clear();
                // The text goes in as one Run inside one Paragraph. btnParse_Click reads the whole
                // document back, so any edits the user makes here are what gets parsed.
                this.txtSelectedText.Document.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(text_to_parse)));

                // make sure the close button is enabled
                UpdateCloseButton(true);

                Closed += new EventHandler(TextParserContact_Closed);
            }
            catch (System.Exception ex) {
                // The failure is written to the add-in log with its type, message and stack trace.
                LogFileEntry log = new LogFileEntry();
                log.Date = System.DateTime.Now;
                if (ex != null) {
                    log.ExceptionName = ex.GetType().Name;
                    log.ExceptionMessage = ex.Message;
                    log.StackTrace = ex.StackTrace;
                }
                else {
                    log.ExceptionName = "Exception object is null";
                }
                log.CustomMessage = "Caused during TextParserContact.xaml.cs";

                LogFile.WriteToLogFile(log);
            }
        }

        private void TextParserContact_Deactivated(object sender, EventArgs e)
        {
            System.Diagnostics.Debug.WriteLine("Deactivated");

            currentlyActive = false;
        }

        private void txtClients_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            focused_control = txtClients;
        }

        /// <summary>
        /// Status lines such as "Done!" and "Error in processing." are added with value "0" and are
        /// skipped here. Only rows that carry a contact ID open a browser page.
        /// </summary>
        private void lstDetails_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (lstDetails.SelectedItem != null) {
                
                ListBoxData item = (ListBoxData)lstDetails.SelectedItem;

                if (!string.IsNullOrEmpty(item.Value) && item.Value != "0") {
                    MSOServiceAccess mso = new MSOServiceAccess();

                    if (!string.IsNullOrEmpty(mso.ApplicationURL)) {
                        string aURL = mso.ApplicationURL.ToLower();
                        // The lowercased service URL chooses the page. If it contains "nui",
                        // everything before "login" is kept and "client/contact-profile/<id>" is
                        // appended, so ".../nui/login" with ID 42 becomes
                        // ".../nui/client/contact-profile/42". Otherwise everything before
                        // "public" is kept and the contact summary page is opened with a ContactID
                        // query.
                        bool containsnui = (aURL.IndexOf("nui", StringComparison.OrdinalIgnoreCase) >= 0);

                        if (containsnui) {
                            aURL = aURL.Substring(0, aURL.IndexOf("login")) + "client/contact-profile/";

                            string parameter = string.Format("{0}", item.Value);

                            System.Diagnostics.Process.Start(aURL + parameter);
                        }
                        else {
                            aURL = aURL.Substring(0, aURL.IndexOf("public")) + "modules/clients/_clientcontactsummary.aspx?";

                            string parameter = "ContactID=" + item.Value;
                            System.Diagnostics.Process.Start(aURL + parameter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the selection is cleared or the added item is not ListBoxData, the ID resets to 0,
        /// which blocks parsing until another client is chosen.
        /// </summary>
        private void lstClients_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is ListBoxData) {
                ListBoxData item = (ListBoxData)e.AddedItems[0];

                // Convert.ToInt32 parses the client ID that UpdateClientList stored in Value from
                // the second element of each lookup row.
                selectedClientID = System.Convert.ToInt32(item.Value);
            }
            else {
                selectedClientID = 0;
            }
        }

        /// <summary>
        /// Every key release throws away the current list and may start a new lookup. All-digit
        /// input is searched from its first digit, while other text needs at least three characters
        /// after trimming.
        /// </summary>
        private void txtClients_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            string value = this.txtClients.Text.Trim();

            this.lstClients.ItemsSource = null;
            // ItemsSource must be cleared before Items.Clear, because WPF does not allow Items to
            // be changed while an ItemsSource is set.
            this.lstClients.Items.Clear();

            if (!string.IsNullOrEmpty(value)) {
                // check if input is an integer
                if (IsNumber(value)) {
                    // The placeholder is added straight to Items and stays until UpdateClientList
                    // clears the list and sets a new ItemsSource.
                    System.Windows.Controls.ListBoxItem loading = new System.Windows.Controls.ListBoxItem();
                    loading.Content = "Loading...";
                    this.lstClients.Items.Add(loading);

                    Task<string[][]> getclients = OutlookController.GetZaldazoClientsAsync(value);
                    // The continuation may run off the UI thread, so UpdateClientList must marshal
                    // its own work.
                    getclients.ContinueWith((next) => this.UpdateClientList(next.Result));
                }
                else if (value.Length >= 3) {
                    System.Windows.Controls.ListBoxItem loading = new System.Windows.Controls.ListBoxItem();
                    loading.Content = "Loading...";
                    this.lstClients.Items.Add(loading);

                    Task<string[][]> getclients = OutlookController.GetZaldazoClientsAsync(value);
                    getclients.ContinueWith((next) => this.UpdateClientList(next.Result));
                }
            }
        }

        /// <summary>
        /// A null result leaves the "Loading..." placeholder in place. Each inner array is read as
        /// [0] display text and [1] client ID. When called off the UI thread, it re-invokes itself
        /// synchronously through the list's dispatcher.
        /// </summary>
        private void UpdateClientList(string[][] clients)
        {
            if ((clients != null)) {
                if (this.lstClients.Dispatcher.Thread == System.Threading.Thread.CurrentThread) {
                    this.lstClients.ItemsSource = null;
                    this.lstClients.Items.Clear();

                    List<ListBoxData> tmp_items = new List<ListBoxData>();
                    foreach (string[] client in clients) {
                        ListBoxData item = new ListBoxData();
                        item.DisplayText = client[0];
                        item.Value = client[1];
                        tmp_items.Add(item);
                    }

                    this.lstClients.ItemsSource = tmp_items;
                }
                else {
                    UpdateClientListDelegate upf = new UpdateClientListDelegate(UpdateClientList);
                    this.lstClients.Dispatcher.Invoke(upf, new object[] { clients });
                }
            }
        }


        /// <summary>
        /// Sets the flag that the constructor cleared, marking that the window has been closed.
        /// </summary>
        private void TextParserContact_Closed(object sender, EventArgs e)
        {
            cancelled = true;
        }

        /// <summary>
        /// An async void method, started from btnParse_Click through Task.Run, so it begins on a
        /// pool thread and touches the UI only through the Update* helpers. The try/catch logs
        /// every failure, because exceptions from async void would otherwise go unobserved by the
        /// caller.
        /// </summary>
        private async void ParseContact(string text)
        {
            try {
                List<string> contactIds = new List<string>();

                int progressCounter = 0;
                string lblCurrent = "";
                string lblCount = "";

                // The Parse button is disabled first, so a second click cannot start another parse
                // while this one runs.
                UpdateParseButton(false);

                progressCounter = 0;
                lblCurrent = "";
                lblCount = "";

                lblCurrent = "Parsing Contact Information...";
                // The progress bar uses a maximum of 1: it shows 0 before the service call and 1
                // after it.
                UpdateProgressBar(1, progressCounter, lblCurrent, lblCount);

                // After the await the code resumes without a UI context, so the helper calls below
                // still go through the dispatcher.
                string result = await OutlookController.ParseTextContactAsync(text, this.selectedClientID);
                if (!string.IsNullOrEmpty(result)) {
                    // The result is split on ';'. A first field of "1" means the contact was added
                    // and "2" means it already existed; in both cases the second field becomes the
                    // row's value. Anything else is reported as an error with value "0".
                    string[] parts = result.Split(';');
                    if (parts[0] == "1") {
                        UpdateDetailsListbox(string.Format("Contact Added. ({0}, {1})", parts[1], parts[2]), parts[1]);
                        // Only newly added contacts are queued for opening; existing ones are
                        // listed but not opened.
                        contactIds.Add(parts[1]);
                    }
                    else if (parts[0] == "2") {
                        UpdateDetailsListbox(string.Format("Contact Already Exist. ({0}, {1})", parts[1], parts[2]), parts[1]);
                    }
                    else {
                        UpdateDetailsListbox(string.Format("Error in processing."), "0");
                    }
                }

                // An empty result skips the block above, but the bar is still filled and "Done!"
                // is still listed.
                progressCounter += 1;
                lblCurrent = "";
                UpdateProgressBar(1, progressCounter, lblCurrent, lblCount);


                UpdateDetailsListbox("Done!", "0");
                UpdateCloseButton(true);

                // Each new contact opens its page using the same "nui" or legacy URL rule as
                // lstDetails_MouseDoubleClick. The service access object is closed after the loop.
                MSOServiceAccess mso = new MSOServiceAccess();
                foreach (string id in contactIds) {
                    string aURL = mso.ApplicationURL.ToLower();
                    bool containsnui = (aURL.IndexOf("nui", StringComparison.OrdinalIgnoreCase) >= 0);

                    if (containsnui) {
                        aURL = aURL.Substring(0, aURL.IndexOf("login")) + "client/contact-profile/";
                        string parameter = string.Format("{0}", id);

                        System.Diagnostics.Process.Start(aURL + parameter);
                    }
                    else {
                        aURL = aURL.Substring(0, aURL.IndexOf("public")) + "modules/clients/_clientcontactsummary.aspx?";
                        string parameter = string.Format("ContactID={0}", id);

                        System.Diagnostics.Process.Start(aURL + parameter);
                    }
                }
                mso.Close();
            }
            catch (System.Exception ex) {
                LogFileEntry log = new LogFileEntry();
                log.Date = System.DateTime.Now;
                if (ex != null) {
                    log.ExceptionName = ex.GetType().Name;
                    log.ExceptionMessage = ex.Message;
                    log.StackTrace = ex.StackTrace;
                }
                else {
                    log.ExceptionName = "Exception object is null";
                }
                log.CustomMessage = "Caused during TextParserContact.cs.ParseContact()";

                LogFile.WriteToLogFile(log);
            }
        }

        /// <summary>
        /// Sets the bar's maximum and value and the label text from the caller's arguments. When
        /// called off the UI thread, it runs again on the progress bar's dispatcher.
        /// </summary>
        private void UpdateProgressBar(double total, double current, string lblCurrent, string lblCounter)
        {
            if (this.progressBar.Dispatcher.Thread == System.Threading.Thread.CurrentThread) {
                this.progressBar.Maximum = total;
                this.progressBar.Value = current;
                this.lblCurrentDocument.Content = lblCurrent;
            }
            else {
                UpdateProgressBarDelegate upf = new UpdateProgressBarDelegate(UpdateProgressBar);
                this.progressBar.Dispatcher.Invoke(upf,
                                                   new object[] { total, current, lblCurrent, lblCounter });
            }
        }
        
        /// <summary>
        /// Builds a ListBoxData row, appends it to detailsData and scrolls it into view. Value "0"
        /// marks a row that the double-click handler ignores.
        /// </summary>
        private void UpdateDetailsListbox(string text, string value)
        {
            if (this.lstDetails.Dispatcher.Thread == System.Threading.Thread.CurrentThread) {
                ListBoxData item = new ListBoxData();
                item.DisplayText = text;
                item.Value = value;

                detailsData.Add(item);
                this.lstDetails.ScrollIntoView(item);
            }
            else {
                UpdateDetailsListboxDelegate upf = new UpdateDetailsListboxDelegate(UpdateDetailsListbox);
                this.lstDetails.Dispatcher.Invoke(upf, new object[] { text, value });
            }
        }

        /// <summary>
        /// Marshalled like the other helpers, because ParseContact calls it from a pool thread.
        /// </summary>
        private void UpdateCloseButton(bool enabled)
        {
            if (this.btnClose.Dispatcher.Thread == System.Threading.Thread.CurrentThread) {
                this.btnClose.IsEnabled = enabled;
            }
            else {
                UpdateCloseButtonDelegate upf = new UpdateCloseButtonDelegate(UpdateCloseButton);
                this.btnClose.Dispatcher.Invoke(upf, new object[] { enabled });
            }
        }

        /// <summary>
        /// Enables or disables the rich text box that holds the text to parse.
        /// btnEditSelectedText_Click uses it to toggle editing.
        /// </summary>
        private void UpdateSelectedTextBox(bool enabled)
        {
            if (this.txtSelectedText.Dispatcher.Thread == System.Threading.Thread.CurrentThread) {
                this.txtSelectedText.IsEnabled = enabled;
            }
            else {
                UpdateSelectedTextBoxDelegate upf = new UpdateSelectedTextBoxDelegate(UpdateSelectedTextBox);
                this.txtSelectedText.Dispatcher.Invoke(upf, new object[] { enabled });
            }
        }

        private void UpdateParseButton(bool enabled)
        {
            if (this.btnParse.Dispatcher.Thread == System.Threading.Thread.CurrentThread) {
                this.btnParse.IsEnabled = enabled;
            }
            else {
                UpdateParseButtonDelegate upf = new UpdateParseButtonDelegate(UpdateParseButton);
                this.btnParse.Dispatcher.Invoke(upf, new object[] { enabled });
            }
        }

        /// <summary>
        /// Adds a key/value pair as a new combo box item, on the combo box's own dispatcher thread.
        /// </summary>
        private void UpdateComboBox(ref System.Windows.Controls.ComboBox cb, string key, string value)
        {
            // Check if the dispatcher thread is the same thread as this code. If it is
            // then update the combobox. 
            if (cb.Dispatcher.Thread == System.Threading.Thread.CurrentThread) {
                cb.Items.Add(new System.Collections.Generic.KeyValuePair<string, string>(key, value));
            }
            else {
                // create an instance of the delegate 
                UpdateComboBoxDelegate upf = new UpdateComboBoxDelegate(UpdateComboBox);
                cb.Dispatcher.Invoke(upf,
                        new object[] { cb, key, value });
            }
        }

        /// <summary>
        /// Sets IsBusy on busyIndicator, switching to that control's dispatcher first when needed.
        /// </summary>
        private void UpdateBusyIndicator(bool isbusy)
        {
            if (busyIndicator.Dispatcher.Thread == System.Threading.Thread.CurrentThread) {
                busyIndicator.IsBusy = isbusy;
            }
            else {
                UpdateBusyIndicatorDelegate upf = new UpdateBusyIndicatorDelegate(UpdateBusyIndicator);
                busyIndicator.Dispatcher.Invoke(upf,
                        new object[] { isbusy });
            }
        }

        private void btnParse_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Parsing needs a client ID, so the user is stopped here until a client is selected.
            if (selectedClientID == 0) {
                System.Windows.MessageBox.Show("Please select a client.", "Error", System.Windows.MessageBoxButton.OK);
            }
            else {
                // Reads the current document text rather than text_to_parse, so edits made in the
                // box are included.
                string text = new System.Windows.Documents.TextRange(this.txtSelectedText.Document.ContentStart, this.txtSelectedText.Document.ContentEnd).Text;
                Action act = () => ParseContact(text);  // create action
                // Task.Run wraps the Action, and ParseContact carries on by itself after its first
                // await. Nothing here waits for it.
                Task.Run(act);
            }
        }

        /// <summary>
        /// Enumerable.All returns true for an empty string, but the caller checks for non-empty
        /// first. char.IsDigit also accepts Unicode decimal digits beyond 0–9.
        /// </summary>
        private bool IsNumber(string value)
        {
            return value.All(char.IsDigit);
        }

        /// <summary>
        /// Closing the window raises Closed, which sets cancelled.
        /// </summary>
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each click flips whether the text box can be edited.
        /// </summary>
        private void btnEditSelectedText_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.txtSelectedText.IsEnabled) {
                UpdateSelectedTextBox(false);
            }
            else {
                UpdateSelectedTextBox(true);
            }
        }

        /// <summary>
        /// Opens the add-client page. A "nui" service URL is cut at "login" and "client/add" is
        /// appended; otherwise it is cut at "public" and the legacy entry wizard path is appended.
        /// The service access object is closed before the browser is launched.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            MSOServiceAccess mso = new MSOServiceAccess();
            string aURL = mso.ApplicationURL.ToLower();
            bool containsnui = (aURL.IndexOf("nui", StringComparison.OrdinalIgnoreCase) >= 0);

            if (containsnui) {
                aURL = aURL.Substring(0, aURL.IndexOf("login")) + "client/add";
                mso.Close();

                System.Diagnostics.Process.Start(aURL);
            }
            else {
                aURL = aURL.Substring(0, aURL.IndexOf("public")) + "Modules/Clients/EntryWizard/ClientEntrySummary.aspx";
                mso.Close();

                System.Diagnostics.Process.Start(aURL);
            }
        }
    }
}
