/*
 * Drives a window that syncs a list of Outlook messages, given by their IDs, against a candidate
 * and/or a client contact chosen by the user. Typing three or more characters in either search box
 * starts an asynchronous lookup, and its results are pushed back onto the UI thread to fill the
 * matching list. Picking an entry stores its numeric ID in a field. The sync button then runs
 * SyncEmails on a worker thread, which opens each message through a Redemption session, sends it
 * with the stored IDs, and reports progress through dispatcher-marshalled UI helpers. Closing the
 * window sets a flag that the loop checks before each message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Office.Interop.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// Interaction logic for EmailSyncFull.xaml
    /// </summary>
    public partial class EmailSyncFull : Window
    {
        /// <summary>
        /// Passed through unchanged to every RDOSyncEmailAsync call.
        /// </summary>
        private bool syncAttachments;
        private Outlook.Application app = null;
        Explorer activeExplorer = null;
        /// <summary>
        /// Created anew per sync run and released in SyncEmails' finally block, so it is only
        /// non-null while a run is in progress.
        /// </summary>
        private Redemption.RDOSession rdoSession = null;
        /// <summary>
        /// Entry IDs resolved one by one with GetMessageFromID; the count also drives the progress
        /// bar maximum and the "n/total" label.
        /// </summary>
        private List<string> mailItemIds = null;
        /// <summary>
        /// Written by the Closed handler on the UI thread and read by the sync loop on a worker
        /// thread; it is checked only between messages, so a message already being synced still
        /// finishes.
        /// </summary>
        private bool cancelled = false;

        /// <summary>
        /// Zero means nothing is selected; Sync_Click refuses to start while both this and
        /// selectedCandidateID are zero.
        /// </summary>
        private int selectedContactID = 0;
        private int selectedCandidateID = 0;

        public EmailSyncFull(List<string> mailItemIds, bool syncAttachments)
        {
            try
            {
                InitializeComponent();
                this.DataContext = this;
                app = Globals.ThisAddIn.Application;
                activeExplorer = app.ActiveExplorer();
                //Hack the explorer
                bool paneVisible = activeExplorer.IsPaneVisible(OlPane.olPreview);
                activeExplorer.ShowPane(OlPane.olPreview, false);
                activeExplorer.ShowPane(OlPane.olPreview, paneVisible);

                // Search boxes feed their lists on key-up, and list selection stores the chosen
                // ID.
                txtCandidate.KeyUp += txtCandidate_KeyUp;
                txtClientContact.KeyUp += txtClientContact_KeyUp;
                lstCandidate.SelectionChanged += lstCandidate_SelectionChanged;
                lstClientContact.SelectionChanged += lstClientContact_SelectionChanged;

                cancelled = false;
                this.mailItemIds = mailItemIds;
                this.syncAttachments = syncAttachments;
                // The Closed handler is the only place that sets cancelled to true.
                this.Closed += EmailSyncFull_Closed;
            }
            catch(System.Exception ex)
            {
                // Any failure during setup is written to the add-in log instead of being thrown,
                // so the window can still be shown partly initialised.
                var errorLog = new Rentarel.ZALDAZO.OutlookAddin.LogFileEntry()
                {
                    Date = DateTime.Now
                };

                if (ex != null)
                {
                    // Reading the type name is wrapped separately so that a failure there still
                    // lets the message and stack trace be logged.
                    try
                    {
                        errorLog.ExceptionName = ex.GetType().Name;
                    }
                    catch { }

                    errorLog.ExceptionMessage = ex.Message;
                    errorLog.StackTrace = ex.StackTrace;
                }
                else
                {
                    errorLog.ExceptionName = "Exception object is null";
                }

                errorLog.CustomMessage = "Caused during EmailSyncFull.xaml.cs";

                LogFile.WriteToLogFile(errorLog);
            }
        }

        /// <summary>
        /// Runs on every key release, so each keystroke with three or more trimmed characters
        /// starts a new lookup; "ab" only clears the list, while "abc" shows "Loading..." and
        /// searches.
        /// </summary>
        private void txtClientContact_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var searchText = txtClientContact.Text.Trim();

            // ItemsSource has to be detached first, because WPF throws when Items is changed while
            // ItemsSource is set.
            lstClientContact.ItemsSource = null;
            lstClientContact.Items.Clear();

            if (string.IsNullOrEmpty(searchText)) { return; }
            if (searchText.Length < 3) { return; }

            var listBoxItem = new ListBoxItem();
            listBoxItem.Content = "Loading...";
            lstClientContact.Items.Add(listBoxItem);

            // The continuation runs on a thread-pool thread, so UpdateContactList marshals itself
            // back to the dispatcher.
            OutlookController.GetZaldazoClientContactsAsync(searchText).ContinueWith((next) => UpdateContactList(next.Result));
        }

        /// <summary>
        /// Same flow as the contact search, but it queries candidates and fills lstCandidate.
        /// </summary>
        private void txtCandidate_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var searchText = txtCandidate.Text.Trim();

            lstCandidate.ItemsSource = null;
            lstCandidate.Items.Clear();

            if (string.IsNullOrEmpty(searchText)) { return; }
            if (searchText.Length < 3) { return; }

            var listBoxItem = new ListBoxItem();
            listBoxItem.Content = "Loading...";
            lstCandidate.Items.Add(listBoxItem);

            OutlookController.GetZaldazoCandidatesAsync(searchText).ContinueWith((next) => UpdateCandidateList(next.Result));
        }

        /// <summary>
        /// Only ListBoxData entries carry an ID; deselecting, or clicking the "Loading..."
        /// placeholder, resets the ID to zero.
        /// </summary>
        private void lstClientContact_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is ListBoxData)
            {
                var item = (ListBoxData) e.AddedItems[0];
                // Value holds the second column of a lookup row and is converted to int here, so a
                // non-numeric value would throw.
                selectedContactID = System.Convert.ToInt32(item.Value);
            }
            else
            {
                selectedContactID = 0;
            }
        }

        private void lstCandidate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is ListBoxData)
            {
                var item = (ListBoxData) e.AddedItems[0];
                selectedCandidateID = System.Convert.ToInt32(item.Value);
            }
            else
            {
                selectedCandidateID = 0;
            }
        }

        delegate void UpdateCandidateListDelegate(string[][] candidates);
        /// <summary>
        /// Each row is read as [display text, ID]. A null result leaves the "Loading..."
        /// placeholder in place. When called from a worker thread, the method calls itself again
        /// through the dispatcher and then takes the first branch.
        /// </summary>
        private void UpdateCandidateList(string[][] candidates)
        {
            if (candidates != null)
            {
                // Comparing the dispatcher's thread with the current thread decides whether the
                // list can be touched directly.
                if (lstCandidate.Dispatcher.Thread == Thread.CurrentThread)
                {
                    lstCandidate.ItemsSource = null;
                    lstCandidate.Items.Clear();

                    var results = new List<ListBoxData>();
                    foreach (var candidate in candidates)
                    {
                        var item = new ListBoxData();
                        item.DisplayText = candidate[0];
                        item.Value = candidate[1];
                        results.Add(item);
                    }

                    lstCandidate.ItemsSource = results;
                }
                else
                {
                    var d = new UpdateCandidateListDelegate(UpdateCandidateList);
                    // Invoke is synchronous, so the calling worker thread waits until the UI
                    // thread has rebuilt the list.
                    lstCandidate.Dispatcher.Invoke(d, new object[] { candidates });
                }
            }
        }

        delegate void UpdateContactListDelegate(string[][] contacts);
        /// <summary>
        /// Mirror of UpdateCandidateList for the client contact list.
        /// </summary>
        private void UpdateContactList(string[][] contacts)
        {
            if (contacts != null)
            {
                if (lstClientContact.Dispatcher.Thread == Thread.CurrentThread)
                {
                    lstClientContact.ItemsSource = null;
                    lstClientContact.Items.Clear();

                    var results = new List<ListBoxData>();
                    foreach (var contact in contacts)
                    {
                        var item = new ListBoxData();
                        item.DisplayText = contact[0];
                        item.Value = contact[1];
                        results.Add(item);
                    }

                    lstClientContact.ItemsSource = results;
                }
                else
                {
                    var d = new UpdateContactListDelegate(UpdateContactList);
                    lstClientContact.Dispatcher.Invoke(d, new object[] { contacts });
                }
            }
        }

        /// <summary>
        /// Raised after the window closes; SyncEmails stops before its next message, not in the
        /// middle of one.
        /// </summary>
        void EmailSyncFull_Closed(object sender, EventArgs e)
        {
            cancelled = true;
        }

        /// <summary>
        /// Runs through Task.Run, so every UI change goes through the dispatcher helpers. The Close
        /// button is re-enabled at the end whether the run succeeded, failed or was cancelled.
        /// </summary>
        private async void SyncEmails()
        {
            Redemption.RDOMail email = null;
            try
            {
                if (mailItemIds.Count > 0)
                {
                    // The session is attached to the add-in's existing MAPI object instead of
                    // logging on again, so messages are read from Outlook's own session.
                    rdoSession = new Redemption.RDOSession();
                    rdoSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;
                    var index = 0;

                    foreach (var emailId in mailItemIds)
                    {
                        if (cancelled)
                        {
                            Debug.WriteLine("Cancelled");
                            break;
                        }

                        string lblCurrentText = "";
                        string lblCounter = "";
                        var subject = "";

                        // A message that cannot be resolved to a non-null item is skipped, but it
                        // still advances the counter below.
                        email = rdoSession.GetMessageFromID(emailId);

                        if (email != null)
                        {
                            subject = email.Subject;
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = "(No Subject)";
                            }
                            else if (subject.Length > 60)
                            {
                                // Long subjects are cut for display; a 75-character subject
                                // becomes its first 60 characters plus "...", 63 in all.
                                subject = subject.Substring(0, 60) + "...";
                            }
                            lblCurrentText = string.Format("Syncing {0}...", subject);
                            // Shows the count already finished, so the first message of five
                            // displays "0/5" while it syncs.
                            lblCounter = string.Format("{0}/{1}", index.ToString(), mailItemIds.Count);

                            UpdateProgressBar(mailItemIds.Count, index, lblCurrentText, lblCounter);
                            // The lists hold at most one ID each, since only one candidate and one
                            // contact can be chosen.
                            var selectedCandidates = new List<int>();
                            var selectedContacts = new List<int>();

                            if (selectedCandidateID > 0)
                            {
                                selectedCandidates.Add(selectedCandidateID);
                            }
                            if (selectedContactID > 0)
                            {
                                selectedContacts.Add(selectedContactID);
                            }

                            // The current selection is read fresh for each message, so changing it
                            // during a run affects later messages.
                            var result = await OutlookController.RDOSyncEmailAsync(email, syncAttachments, selectedCandidates, selectedContacts);

                            if (!string.IsNullOrEmpty(result))
                            {
                                // Only the first ';' field is read, as a status code: "1"
                                // completed, "2" already synced, "3" attachments only, anything
                                // else failed. A null or empty result adds no line.
                                var resultData = result.Split(new Char[] { ';' });
                                if (resultData[0] == "1")
                                {
                                    UpdateDetailsListbox(string.Format("Sync completed. ({0})", subject));
                                }
                                else if (resultData[0] == "2")
                                {
                                    UpdateDetailsListbox(string.Format("Previously synced. ({0})", subject));
                                }
                                else if (resultData[0] == "3")
                                {
                                    UpdateDetailsListbox(string.Format("Attachments synced. ({0})", subject));
                                }
                                else
                                {
                                    UpdateDetailsListbox(string.Format("Sync failed. ({0})", subject));
                                }
                            }
                            //this is needed to properly release references
                            Marshal.ReleaseComObject(email);
                            // Setting it to null keeps the finally block from releasing the same
                            // COM object a second time.
                            email = null;
                        }

                        // After the fifth of five messages, index is 5, the label reads "5/5" and
                        // the current-item text is cleared.
                        ++index;
                        lblCounter = string.Format("{0}/{1}", index.ToString(), mailItemIds.Count);
                        //done working on this doc
                        //change the label's text
                        if (index == mailItemIds.Count)
                        {
                            lblCurrentText = "";
                        }

                        UpdateProgressBar(mailItemIds.Count, index, lblCurrentText, lblCounter);
                    }
                    // Added after a cancel too, because the break only leaves the loop.
                    UpdateDetailsListbox("Done!");
                }
            }
            catch (System.Exception ex)
            {
                // An exception ends the whole run; messages after the failing one are not
                // attempted.
                var errorLog = new LogFileEntry()
                {
                    Date = DateTime.Now,
                    ExceptionName = ex.GetType().Name,
                    ExceptionMessage = ex.Message,
                    StackTrace = ex.StackTrace,
                    CustomMessage = "Caused during EmailSyncFull.xaml.cs.SyncEmails()"
                };
                LogFile.WriteToLogFile(errorLog);
                UpdateDetailsListbox(string.Format("Sync failed. ({0})", ex.Message));
            }
            finally
            {
                // Releases the message that was in flight if an exception skipped its normal
                // release, then releases the session.
                if (email != null) { Marshal.ReleaseComObject(email); email = null; }
                if (rdoSession != null) { Marshal.ReleaseComObject(rdoSession); rdoSession = null; }
            }

            // Allows the window to be closed again once the worker has stopped.
            UpdateCloseButton(true);
        }

        #region UI
        delegate void UpdateProgressBarDelegate(double total, double current, string lblCurrent, string lblCounter);
        /// <summary>
        /// Updates the bar, the current-item label and the counter in one call, so they never show
        /// values from different steps.
        /// </summary>
        private void UpdateProgressBar(double total, double current, string lblCurrent, string lblCounter)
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
                var d = new UpdateProgressBarDelegate(UpdateProgressBar);
                progressBar.Dispatcher.Invoke(d, new object[] { total, current, lblCurrent, lblCounter });
            }
        }

        delegate void UpdateDetailsListboxDelegate(string text);
        /// <summary>
        /// Adds a line to the details log and scrolls to it, so the newest status stays visible.
        /// </summary>
        private void UpdateDetailsListbox(string text)
        {
            if (lstDetails.Dispatcher.Thread == Thread.CurrentThread)
            {
                var item = new ListBoxItem();
                item.Content = text;
                lstDetails.Items.Add(item);
                lstDetails.ScrollIntoView(item);
            }
            else
            {
                var d = new UpdateDetailsListboxDelegate(UpdateDetailsListbox);
                lstDetails.Dispatcher.Invoke(d, new object[] { text });
            }
        }

        delegate void UpdateCloseButtonDelegate(bool enabled);
        /// <summary>
        /// Same thread-check and dispatcher pattern as the other UI helpers.
        /// </summary>
        private void UpdateCloseButton(bool enabled)
        {
            if (btnClose.Dispatcher.Thread == Thread.CurrentThread)
            {
                btnClose.IsEnabled = enabled;
            }
            else
            {
                var d = new UpdateCloseButtonDelegate(UpdateCloseButton);
                btnClose.Dispatcher.Invoke(d, new object[] { enabled });
            }
        }

        delegate void UpdateSyncButtonDelegate(bool enabled);
        private void UpdateSyncButton(bool enabled)
        {
            if (btnSync.Dispatcher.Thread == Thread.CurrentThread)
            {
                btnSync.IsEnabled = enabled;
            }
            else
            {
                var d = new UpdateSyncButtonDelegate(UpdateCloseButton);
                btnSync.Dispatcher.Invoke(d, new object[] { enabled });
            }
        }

        /// <summary>
        /// Closing raises Closed, which also cancels a running sync.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Disables both buttons before starting, so a second run cannot be started on top of the
        /// first.
        /// </summary>
        private void Sync_Click(object sender, RoutedEventArgs e)
        {
            if(selectedContactID == 0 && selectedCandidateID == 0)
            {
                MessageBox.Show("Please select a candidate or a client contact to sync.", "", MessageBoxButton.OKCancel, MessageBoxImage.None);
                return;
            }

            UpdateSyncButton(false);
            UpdateCloseButton(false);
            // Keeps the UI thread free. SyncEmails is async void, so its exceptions are handled
            // only by its own catch block.
            Task.Run(() => SyncEmails());
        }


        #endregion
    }
}
