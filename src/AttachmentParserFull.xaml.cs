/*
 * Shows a window where the user can pick a job order, a match list, a hot list and a marketing
 * source, then parses every attachment of one Outlook message through OutlookController and lists
 * the outcome for each file. Typing in a search box starts an async lookup whose result arrives on
 * a worker thread and is pushed into a list box by one of the Update* helpers. Selection handlers
 * store the chosen ids in fields. The Parse button copies the marketing source id and runs
 * ParseAttachments on a pool thread, which reads those ids, opens the message through a Redemption
 * session, parses each attachment, reports progress, opens the page of each added candidate and
 * releases its COM objects. Closing the window sets a flag that stops the loop before the next
 * attachment.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Redemption;
using System.Runtime.InteropServices;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// Interaction logic for AttachmentParserFull.xaml
    /// </summary>
    public partial class AttachmentParserFull : Window
    {
        #region variables
        /// <summary>
        /// Outlook application and its active explorer, set in the constructor and used there to
        /// toggle the preview pane.
        /// </summary>
        Microsoft.Office.Interop.Outlook.Application app;
        Microsoft.Office.Interop.Outlook.Explorer activeExplorer;

        /// <summary>
        /// Set by the Closed handler and read by ParseAttachments before each attachment, so
        /// closing the window stops a run once the current attachment is done.
        /// </summary>
        bool cancelled;
        /// <summary>
        /// Selected ids passed to RDOParseAttachmentAsync, where 0 means nothing is selected. The
        /// match list id is -1 when "Create new match list..." is chosen, and ParseAttachments
        /// replaces it with the id of the list it creates.
        /// </summary>
        int selectedJobID;
        int selectedHotListID;
        int selectedJobMatchListID;

        /// <summary>
        /// Starts true and is cleared by the Deactivated handler.
        /// </summary>
        bool currentlyActive;

        /// <summary>
        /// Holds whichever search box last received focus.
        /// </summary>
        object focused_control;

        /// <summary>
        /// Entry id of the message whose attachments are parsed, handed to
        /// RDOSession.GetMessageFromID.
        /// </summary>
        string mail_id;
        /// <summary>
        /// Copied from the marketing source combo box when Parse is clicked, or 0 when nothing
        /// usable is selected.
        /// </summary>
        int selectedMarketingSourceId;

        /// <summary>
        /// Backs lstDetails, so each status line added by UpdateDetailsListbox shows up without
        /// resetting ItemsSource.
        /// </summary>
        ObservableCollection<ListBoxData> detailsData;
        #endregion

        public IEnumerable<string> TestItems { get; set; }

        public string TestText { get; set; }

        public AttachmentParserFull(string mail_entry_id)
        {
            // Fields are reset before the try, so they hold defined values even if
            // InitializeComponent or the Outlook calls throw.
            app = null;
            activeExplorer = null;

            selectedJobID = 0;
            selectedHotListID = 0;
            selectedJobMatchListID = 0;

            currentlyActive = true;

            focused_control = null;

            mail_id = "";
            selectedMarketingSourceId = 0;
            try
            {
                InitializeComponent();
                // The busy indicator stays on until LoadWindow has filled the marketing source
                // list.
                UpdateBusyIndicator(true);

                DataContext = this;

                Debug.WriteLine("Focusable: " + this.Focusable);
                Debug.WriteLine("Focused: " + this.IsFocused);
                Debug.WriteLine("Activated: " + this.IsActive);

                app = Globals.ThisAddIn.Application;
                activeExplorer = app.ActiveExplorer();
                // The preview pane is hidden and then set back to the visibility it had before,
                // which leaves the explorer layout as it was.
                bool isPreviewPaneVisible = activeExplorer.IsPaneVisible(Microsoft.Office.Interop.Outlook.OlPane.olPreview);
                activeExplorer.ShowPane(Microsoft.Office.Interop.Outlook.OlPane.olPreview, false);
                activeExplorer.ShowPane(Microsoft.Office.Interop.Outlook.OlPane.olPreview, isPreviewPaneVisible);

            // Handlers are attached after the Outlook calls, so if one of those calls throws, the
            // catch below logs it and none of the search or selection handlers are wired.
            Deactivated += AttachmentParserFull_Deactivated;

            // Don't get confused with Hostlist (HotLists) and HitList (Job Order Match lists)
            txtJobOrder.GotFocus += TxtJobOrder_GotFocus;
            txtHotList.GotFocus += TxtHotList_GotFocus;

            txtJobOrder.KeyUp += TxtJobOrder_KeyUp;
            lstJobs.SelectionChanged += LstJobs_SelectionChanged;
            lstJobsMatchList.SelectionChanged += LstJobsMatchList_SelectionChanged;

            txtHotList.KeyUp += TxtHotList_KeyUp;
            lstHotlists.SelectionChanged += LstHotlists_SelectionChanged;

            lstDetails.MouseDoubleClick += LstDetails_MouseDoubleClick;

            // The collection must exist before ItemsSource is set, because UpdateDetailsListbox
            // adds straight into it.
            detailsData = new ObservableCollection<ListBoxData>();
            lstDetails.ItemsSource = detailsData;

            cancelled = false;
            mail_id = mail_entry_id;

            // Close stays disabled until ParseAttachments reaches the end of its main path.
            UpdateCloseButton(false);

            this.Closed += AttachmentParserFull_Closed;

            // Combo items are KeyValuePair<string,string>. Key is displayed, and Value becomes
            // SelectedValue, which btnParse_Click parses as an int.
            cbMarketingSource.DisplayMemberPath = "Key";
            cbMarketingSource.SelectedValuePath = "Value";

            // Marketing sources load on a pool thread, so the constructor returns without waiting.
            // UpdateComboBox and UpdateBusyIndicator marshal the results back to the UI thread.
            Task.Run(() => LoadWindow());
            }
            catch (Exception ex)
            {
                // A setup failure is logged rather than rethrown, so the window object is still
                // created.
                new LogFileEntry
                {
                    Date = DateTime.Now,
                    ExceptionName = (ex == null) ? "Exception object is null" : ex.GetType().Name,
                    ExceptionMessage = ex?.Message,
                    StackTrace = ex?.StackTrace,
                    CustomMessage = "Caused during AttachmentParserFull.xaml.cs"
                }.WriteToLogFile();
            }
        }

        #region control
        void LoadWindow()
        {
            try
            {
                // Each row is {value, text}. For example, {"5", "Web"} shows "Web" and gives
                // SelectedValue "5".
                string[][] marketingSources = OutlookController.GetZaldazoMarketingSourceTypes();
                foreach (string[] item in marketingSources)
                {
                    UpdateComboBox(ref cbMarketingSource, item[1], item[0]);
                }

                // Cleared only after every entry has been added.
                UpdateBusyIndicator(false);
            }
            catch (Exception ex)
            {
                new LogFileEntry
                {
                    Date = DateTime.Now,
                    ExceptionName = (ex == null) ? "Exception object is null" : ex.GetType().Name,
                    ExceptionMessage = ex?.Message,
                    StackTrace = ex?.StackTrace,
                    CustomMessage = "Caused during AttachmentParserFull.cs.LoadWindow()"
                }.WriteToLogFile();
            }
        }
        void AttachmentParserFull_Deactivated(object sender, EventArgs e)
        {
            Debug.WriteLine("Deactivated");
            currentlyActive = false;
        }

        void TxtJobOrder_GotFocus(object sender, RoutedEventArgs e)
        {
            focused_control = txtJobOrder;
        }

        void TxtHotList_GotFocus(object sender, RoutedEventArgs e)
        {
            focused_control = txtHotList;
        }

        /// <summary>
        /// Opens the candidate page for a details line that carries a candidate id. Lines whose
        /// value is "0", such as errors and "Done!", are ignored.
        /// </summary>
        void LstDetails_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lstDetails.SelectedItem != null)
            {
                ListBoxData sr = (ListBoxData)lstDetails.SelectedItem;
                if (!string.IsNullOrEmpty(sr.Value) && sr.Value != "0")
                {
                    MSOServiceAccess mso = new MSOServiceAccess();
                    if (!string.IsNullOrEmpty(mso.ApplicationURL))
                    {
                        var url = mso.ApplicationURL.ToLower();
                        // The URL is lowercased. If it contains "nui", the text before "login" is
                        // kept and "candidate/profile/<id>" is appended. Otherwise the text before
                        // "public" is kept and
                        // "modules/candidates/__candidatesummary.aspx?CandidateID=<id>" is
                        // appended. For value "42" the first form gives prefix +
                        // "candidate/profile/42". The URL must contain the searched word, because
                        // Substring cannot take the -1 that IndexOf returns when it is absent.
                        var isNui = url.IndexOf("nui", StringComparison.OrdinalIgnoreCase) >= 0;
                        if (isNui)
                        {
                            url = url.Substring(0, url.IndexOf("login")) + "candidate/profile/";
                            string query = string.Format("{0}", sr.Value);
                            Process.Start(url + query);
                        }
                        else
                        {
                            url = url.Substring(0, url.IndexOf("public")) + "modules/candidates/__candidatesummary.aspx?";
                            string query = "CandidateID=" + sr.Value;
                            Process.Start(url + query);
                        }
                    }
                }
            }
        }

        void LstHotlists_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The type check skips the "Loading..." placeholder, which is a ListBoxItem and not a
            // ListBoxData. A deselection resets the id to 0.
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is ListBoxData)
            {
                ListBoxData selectedRow = (ListBoxData)e.AddedItems[0];
                selectedHotListID = Convert.ToInt32(selectedRow.Value);
            }
            else
            {
                selectedHotListID = 0;
            }
        }

        void TxtHotList_KeyUp(object sender, KeyEventArgs e)
        {
            // Every key release clears the list. For trimmed text of at least 3 characters it then
            // shows a "Loading..." placeholder and starts a lookup, while shorter text leaves the
            // list empty.
            var text = txtHotList.Text.Trim();
            // ItemsSource must be null before Items can be cleared or added to, because WPF throws
            // on changes to Items while ItemsSource is in use.
            lstHotlists.ItemsSource = null;
            lstHotlists.Items.Clear();

            if (!string.IsNullOrEmpty(text))
            {
                if (text.Length < 3)
                    return;

                ListBoxItem tempItem = new ListBoxItem();
                tempItem.Content = "Loading...";
                lstHotlists.Items.Add(tempItem);

                Task<string[][]> hotlistasync = OutlookController.GetZaldazoHotListsAsync(text);
                // The continuation runs off the UI thread, and UpdateHotListList marshals it back.
                // A null result leaves the placeholder in place.
                hotlistasync.ContinueWith(next => UpdateHotListList(next.Result));
            }
        }

        /// <summary>
        /// The cast works because this list is filled only through ItemsSource by
        /// UpdateJobOrderMatchList, so every item is ListBoxData. Value "-1" yields -1 (create new)
        /// and "0" yields 0 (none).
        /// </summary>
        void LstJobsMatchList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                ListBoxData selectedRow = (ListBoxData)e.AddedItems[0];
                selectedJobMatchListID = Convert.ToInt32(selectedRow.Value);
            }
            else
            {
                selectedJobMatchListID = 0;
            }
        }

        /// <summary>
        /// Selecting a job stores its id and starts loading that job's match lists. Deselecting
        /// sets the job id to 0 and leaves the match list box and its id unchanged.
        /// </summary>
        void LstJobs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is ListBoxData)
            {
                ListBoxData selectedRow = (ListBoxData)e.AddedItems[0];
                selectedJobID = Convert.ToInt32(selectedRow.Value);

                Task<string[][]> matchlistasync = OutlookController.GetZaldazoJobOrderMatchListsAsync(selectedJobID.ToString());
                matchlistasync.ContinueWith(next => UpdateJobOrderMatchList(next.Result));
            }
            else
            {
                selectedJobID = 0;
            }
        }

        void TxtJobOrder_KeyUp(object sender, KeyEventArgs e)
        {
            // Numeric text is searched at any length, such as "7". Other text needs at least 3
            // characters, so "ab" clears the list and returns. Both branches call the same lookup.
            var text = txtJobOrder.Text.Trim();
            lstJobs.ItemsSource = null;
            lstJobs.Items.Clear();

            if (!string.IsNullOrEmpty(text))
            {
                if (IsNumber(text))
                {
                    ListBoxItem tempItem = new ListBoxItem();
                    tempItem.Content = "Loading...";
                    lstJobs.Items.Add(tempItem);

                    Task<string[][]> jobasync = OutlookController.GetZaldazoJobOrdersAsync(text);
                    jobasync.ContinueWith(next => UpdateJobOrderList(next.Result));
                }
                else
                {
                    if (text.Length < 3)
                        return;

                    ListBoxItem tempItem = new ListBoxItem();
                    tempItem.Content = "Loading...";
                    lstJobs.Items.Add(tempItem);

                    Task<string[][]> joborderasync = OutlookController.GetZaldazoJobOrdersAsync(text);
                    joborderasync.ContinueWith(next => UpdateJobOrderList(next.Result));
                }
            }
        }


        /// <summary>
        /// Rebuilds the hot list from rows of {display, value}. When called off the UI thread,
        /// Dispatcher.Invoke calls this method again synchronously on the dispatcher thread, which
        /// then takes the first branch. The worker waits until the list is set.
        /// </summary>
        void UpdateHotListList(string[][] hotlists)
        {
            if (hotlists != null)
            {
                if (lstHotlists.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
                {
                    lstHotlists.ItemsSource = null;
                    lstHotlists.Items.Clear();

                    List<ListBoxData> items = new List<ListBoxData>();
                    foreach(string[] hotlist in hotlists)
                    {
                        ListBoxData item = new ListBoxData();
                        item.DisplayText = hotlist[0];
                        item.Value = hotlist[1];

                        items.Add(item);
                    }

                    lstHotlists.ItemsSource = items;
                }
                else
                {
                    UpdateHotListListDelegate d = new UpdateHotListListDelegate(UpdateHotListList);
                    lstHotlists.Dispatcher.Invoke(d, new object[] { hotlists });
                }
            }
        }

        /// <summary>
        /// Same pattern as UpdateHotListList. Row field 0 is the display text and field 1 is the
        /// job id that LstJobs_SelectionChanged parses.
        /// </summary>
        void UpdateJobOrderList(string[][] jobs)
        {
            if (jobs != null)
            {
                if (lstJobs.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
                {
                    lstJobs.ItemsSource = null;
                    lstJobs.Items.Clear();

                    List<ListBoxData> items = new List<ListBoxData>();
                    foreach (string[] job in jobs)
                    {
                        ListBoxData item = new ListBoxData();
                        item.DisplayText = job[0];
                        item.Value = job[1];

                        items.Add(item);
                    }

                    lstJobs.ItemsSource = items;
                }
                else
                {
                    UpdateJobOrderListDelegate d = new UpdateJobOrderListDelegate(UpdateJobOrderList);
                    lstJobs.Dispatcher.Invoke(d, new object[] { jobs });
                }
            }
        }

        /// <summary>
        /// Match list rows are ordered the other way round: field 0 is the id and field 1 is the
        /// text. "Create new match list..." with value -1 is always appended, and an empty result
        /// first adds "&lt;No Match Lists Found&gt;" with value 0. So an empty array produces
        /// exactly those two entries.
        /// </summary>
        void UpdateJobOrderMatchList(string[][] matchlists)
        {
            if (matchlists != null)
            {
                if (lstJobsMatchList.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
                {
                    lstJobsMatchList.ItemsSource = null;
                    lstJobsMatchList.Items.Clear();

                    List<ListBoxData> items = new List<ListBoxData>();
                    foreach (string[] matchlist in matchlists)
                    {
                        ListBoxData item = new ListBoxData();
                        item.DisplayText = matchlist[1];
                        item.Value = matchlist[0];

                        items.Add(item);
                    }

                    if (items.Count == 0)
                    {
                        // Value "0" keeps the match list id at 0, which btnParse_Click rejects
                        // while a job is selected.
                        ListBoxData item = new ListBoxData();
                        item.DisplayText = "<No Match Lists Found>";
                        item.Value = "0";
                        items.Add(item);
                    }

                    ListBoxData additem = new ListBoxData();
                    additem.DisplayText = "Create new match list...";
                    additem.Value = "-1";
                    items.Add(additem);

                    lstJobsMatchList.ItemsSource = items;
                }
                else
                {
                    UpdateJobOrderMatchListDelegate d = new UpdateJobOrderMatchListDelegate(UpdateJobOrderMatchList);
                    lstJobsMatchList.Dispatcher.Invoke(d, new object[] { matchlists });
                }
            }
        }

        private void AttachmentParserFull_Closed(object sender, EventArgs e)
        {
            // Closed fires once the window is gone. ParseAttachments polls the flag from its
            // worker thread.
            cancelled = true;
        }
        #endregion

        #region worker
        /// <summary>
        /// Started through Task.Run by btnParse_Click. Every step is inside one try, so failures
        /// are logged and never surface to the caller.
        /// </summary>
        async void ParseAttachments(string mailid)
        {
            // Outlook/Redemption objects
            RDOSession session = new RDOSession();
            // The session is attached to the add-in's existing MAPI object, which lets
            // GetMessageFromID open the message by entry id.
            session.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;

            RDOMail mail = null;
            RDOAttachments attachments = null;
            RDOAttachment attachment = null;

            // Ids reported as newly added, collected so their pages can be opened after the loop.
            List<string> cand_ids = new List<string>();
            try
            {
                // Disable parse button
                UpdateParseButton(false);

                mail = session.GetMessageFromID(mailid);

                if (mail != null)
                {
                    attachments = mail.Attachments;

                    // Only process attachments
                    if (attachments.Count > 0)
                    {
                        int attachstocount = 0;

                        bool can_proceed = true;

                        // -1 means "Create new match list..." was chosen, so a list is created for
                        // the job and its id replaces -1. A returned 0 counts as failure: one
                        // error line is shown and no attachment is parsed.
                        if (selectedJobID > 0 && selectedJobMatchListID == -1)
                        {
                            selectedJobMatchListID = await OutlookController.CreateNewJobOrderMatchListAsync(selectedJobID);
                            if (selectedJobMatchListID == 0)
                            {
                                can_proceed = false;

                                UpdateDetailsListbox("Error in creating new match list", "0");
                            }
                        }

                        // Process each attachment
                        if (can_proceed)
                        {
                            // Redemption collections are 1-based, so i runs from 1 through Count.
                            for (int i = 1; i <= attachments.Count; i++)
                            {
                                // Window closed
                                if (cancelled)
                                {
                                    Debug.WriteLine("Cancelled");
                                    break;
                                }

                                attachment = null;
                                // Cleared first, so that if the indexer throws, finally does not
                                // release the previous attachment a second time.
                                attachment = attachments[i];

                                string lblcurrentdoctext = "";
                                string lbldoccounttext = "";

                                lblcurrentdoctext = string.Format("Parsing {0}...", attachment.FileName);
                                lbldoccounttext = string.Format("{0}/{1}", attachstocount.ToString(), attachments.Count);
                                // Before parsing, the bar shows how many attachments are finished.
                                // For the second of three it shows 1 of 3 and "1/3".
                                UpdateProgressBar(attachments.Count, attachstocount, lblcurrentdoctext, lbldoccounttext);

                                // Parse the attachment
                                string response_data = await OutlookController.RDOParseAttachmentAsync(attachment, selectedJobID, selectedHotListID, selectedJobMatchListID, selectedMarketingSourceId);
                                // An empty response adds no details line, but the attachment still
                                // counts toward progress.
                                if (!string.IsNullOrEmpty(response_data))
                                {
                                    //filter response_data
                                    string[] items = response_data.Split(';');
                                    if (items[0] == "1")
                                    {
                                        UpdateDetailsListbox(string.Format("Candidate added. ({0}, {1}) -- {2}", items[1], items[2], attachment.FileName), items[1]);

                                        cand_ids.Add(items[1]);
                                    }
                                    else if (items[0] == "2")
                                    {
                                        // update/merge candidate data
                                        UpdateDetailsListbox(string.Format("Candidate updated. ({0}, {1}) -- {2}", items[1], items[2], attachment.FileName), items[1]);
                                    }
                                    else
                                    {
                                        UpdateDetailsListbox(string.Format("Error in processing. -- {0}", attachment.FileName), "0");
                                    }
                                }

                                // Status bar updates
                                attachstocount++;
                                // After the third of three, this shows "3/3" and clears the
                                // current-document label.
                                lbldoccounttext = string.Format("{0}/{1}", attachstocount.ToString(), attachments.Count);

                                if (attachstocount == attachments.Count)
                                {
                                    lblcurrentdoctext = "";
                                }

                                UpdateProgressBar(attachments.Count, attachstocount, lblcurrentdoctext, lbldoccounttext);

                                if (attachment != null)
                                {
                                    // Each attachment is released as soon as it is done and set to
                                    // null, so finally only releases one that was interrupted
                                    // mid-iteration.
                                    Marshal.ReleaseComObject(attachment);
                                    attachment = null;
                                }
                            }

                            // Value "0" makes the double-click handler ignore this line.
                            UpdateDetailsListbox("Done!", "0");
                        }
                    }
                }

                // Also reached when the message is missing or has no attachments.
                UpdateCloseButton(true);

                MSOServiceAccess mso = new MSOServiceAccess();

                // Opens one page per added candidate, using the same URL rules as
                // LstDetails_MouseDoubleClick. An id added twice opens twice.
                foreach (var cand in cand_ids)
                {
                    var url = mso.ApplicationURL.ToLower();
                    var isNui = url.IndexOf("nui", StringComparison.OrdinalIgnoreCase) >= 0;
                    if (isNui)
                    {  
                        url = url.Substring(0, url.IndexOf("login")) + "candidate/profile/";
                        string query = string.Format("{0}", cand);
                        Process.Start(url + query);
                    }
                    else
                    {
                        url = url.Substring(0, url.IndexOf("public")) + "modules/candidates/__candidatesummary.aspx?";
                        string query = string.Format("CandidateID={0}", cand);
                        Process.Start(url + query);
                    }
                }

                mso.Close();
            }
            catch (Exception ex)
            {
                new LogFileEntry
                {
                    Date = DateTime.Now,
                    ExceptionName = (ex == null) ? "Exception object is null" : ex.GetType().Name,
                    ExceptionMessage = ex?.Message,
                    StackTrace = ex?.StackTrace,
                    CustomMessage = "Caused during AttachmentParserFull.cs.ParseAttachments()"
                }.WriteToLogFile();
            }
            finally
            {
                if (mail != null)
                {
                    mail.Delete();
                }

                // COM objects are released in reverse order of acquisition (attachment,
                // collection, message, session), and each is set to null afterward.
                if (attachment != null)
                {
                    Marshal.ReleaseComObject(attachment);
                    attachment = null;
                }

                if (attachments != null)
                {
                    Marshal.ReleaseComObject(attachments);
                    attachments = null;
                }

                if (mail != null)
                {
                    Marshal.ReleaseComObject(mail);
                    mail = null;
                }

                if (session != null)
                {
                    Marshal.ReleaseComObject(session);
                    session = null;
                }
            }
        }
        #endregion

        #region delegate
        /// <summary>
        /// These delegates let each helper pass itself to Dispatcher.Invoke with its arguments
        /// boxed in an object array.
        /// </summary>
        private delegate void UpdateHotListListDelegate(string[][] hotlists);
        private delegate void UpdateJobOrderListDelegate(string[][] jobs);
        private delegate void UpdateJobOrderMatchListDelegate(string[][] matchlists);

        private delegate void UpdateProgressBarDelegate(double total, double current, string lblCurrent, string lblCounter);
        /// <summary>
        /// Like every helper below, this runs directly on the control's UI thread and otherwise
        /// re-invokes itself there synchronously. Total becomes the bar's Maximum and current its
        /// Value.
        /// </summary>
        private void UpdateProgressBar(double total, double current, string lblCurrent, string lblCounter)
        {
            if (progressBar.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                progressBar.Maximum = total;
                progressBar.Value = current;
                lblCurrentDocument.Content = lblCurrent;
                lblDocumentCount.Content = lblCounter;
            }
            else
            {
                UpdateProgressBarDelegate d = new UpdateProgressBarDelegate(UpdateProgressBar);
                progressBar.Dispatcher.Invoke(d, new object[] { total, current, lblCurrent, lblCounter });
            }
        }

        private delegate void UpdateDetailsListboxDelegate(string text, string value);
        /// <summary>
        /// Appends a status line and scrolls it into view. Value is a candidate id, or "0" for
        /// lines that cannot be opened.
        /// </summary>
        private void UpdateDetailsListbox(string text, string value)
        {
            if (lstDetails.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                ListBoxData item = new ListBoxData();
                item.DisplayText = text;
                item.Value = value;
                detailsData.Add(item);

                lstDetails.ScrollIntoView(item);
            }
            else
            {
                UpdateDetailsListboxDelegate d = new UpdateDetailsListboxDelegate(UpdateDetailsListbox);
                lstDetails.Dispatcher.Invoke(d, new object[] { text, value });
            }
        }

        
        private delegate void UpdateCloseButtonDelegate(bool enabled);
        /// <summary>
        /// Enables or disables Close from any thread.
        /// </summary>
        private void UpdateCloseButton(bool enabled)
        {
            if (btnClose.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                btnClose.IsEnabled = enabled;
            }
            else
            {
                UpdateCloseButtonDelegate d = new UpdateCloseButtonDelegate(UpdateCloseButton);
                btnClose.Dispatcher.Invoke(d, new object[] { enabled });
            }
        }

        private delegate void UpdateParseButtonDelegate(bool enabled);
        /// <summary>
        /// Enables or disables Parse from any thread.
        /// </summary>
        private void UpdateParseButton(bool enabled)
        {
            if (btnParse.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                btnParse.IsEnabled = enabled;
            }
            else
            {
                UpdateParseButtonDelegate d = new UpdateParseButtonDelegate(UpdateParseButton);
                btnParse.Dispatcher.Invoke(d, new object[] { enabled });
            }
        }

        private delegate void UpdateComboBoxDelegate(ref ComboBox cb, string key, string value);
        /// <summary>
        /// Adds one key/value pair. The key is the text shown, given DisplayMemberPath "Key".
        /// </summary>
        private void UpdateComboBox(ref ComboBox cb, string key, string value)
        {
            if (cb.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                cb.Items.Add(new System.Collections.Generic.KeyValuePair<string, string>(key, value));
            }
            else
            {
                UpdateComboBoxDelegate d = new UpdateComboBoxDelegate(UpdateComboBox);
                cb.Dispatcher.Invoke(d, new object[] { cb, key, value });
            }
        }

        private delegate void UpdateBusyIndicatorDelegate(bool isbusy);
        /// <summary>
        /// Toggles the busy overlay from any thread, such as from LoadWindow on the pool.
        /// </summary>
        private void UpdateBusyIndicator(bool isbusy)
        {
            if (busyIndicator.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                busyIndicator.IsBusy = isbusy;
            }
            else
            {
                UpdateBusyIndicatorDelegate d = new UpdateBusyIndicatorDelegate(UpdateBusyIndicator);
                busyIndicator.Dispatcher.Invoke(d, new object[] { isbusy });
            }
        }
        #endregion

        #region control
        private void btnParse_Click(object sender, RoutedEventArgs e)
        {
            // Parsing is refused when a job is selected but its match list id is 0, which covers
            // both no selection and "<No Match Lists Found>". An id of -1 or a real list id
            // passes.
            if (selectedJobID > 0 && selectedJobMatchListID == 0)
            {
                MessageBox.Show("Please choose a match list for the selected job order.", "Error", MessageBoxButton.OK);
            }
            else
            {
                // The combo box is read here on the UI thread, and ParseAttachments uses only the
                // stored field. An empty or null selection gives 0.
                if (cbMarketingSource.SelectedValue != null && !string.IsNullOrEmpty(cbMarketingSource.SelectedValue.ToString()))
                {
                    selectedMarketingSourceId = Convert.ToInt32(cbMarketingSource.SelectedValue.ToString());
                }
                else
                {
                    selectedMarketingSourceId = 0;
                }

                // Runs on a pool thread, and all UI changes made from it go through the
                // marshalling helpers.
                Task.Run(() => ParseAttachments(mail_id));
            }
        }
        #endregion

        #region boolean
        private bool IsNumber(string value)
        {
            // All returns true for an empty string, but callers pass only non-empty text.
            // Char.IsDigit also accepts non-ASCII Unicode digits.
            return value.All(Char.IsDigit);
        }
        #endregion

        #region custom root events
        void Button_Click(object sender, RoutedEventArgs e)
        {
            // Closing raises Closed, which sets cancelled and stops a parse run in progress.
            Close();
        }
        #endregion
    }
}
