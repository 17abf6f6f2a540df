/*
 * Shows a progress window while a list of mail items, given by entry ID, is synced on a background
 * task. The constructor stores the IDs and the attachment flag, disables the close button, hooks
 * the Closed event and starts SyncEmails with Task.Run. SyncEmails opens a Redemption session on
 * the add-in's MAPI object. For each message it categorizes it if needed, awaits the sync and
 * lists the outcome. Closing the window sets a flag that the loop checks before each item, and the
 * close button is enabled again once the loop and COM cleanup end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// Interaction logic for EmailSync.xaml
    /// </summary>
    public partial class EmailSync : Window
    {
        /// <summary>
        /// Created in SyncEmails and released in its finally block, so it only lives for one sync
        /// run.
        /// </summary>
        private Redemption.RDOSession rdoSession = null;
        private bool syncAttachments;
        private List<string> mailItemIds;
        /// <summary>
        /// Set by the Closed handler and read by the background loop before each item, so a close
        /// stops the run only after the message in progress finishes.
        /// </summary>
        private bool cancelled;

        public EmailSync(List<string> mailItemIds, bool syncAttachments)
        {
            try
            {
                InitializeComponent();
                this.cancelled = false;
                this.mailItemIds = mailItemIds;
                this.syncAttachments = syncAttachments;
                // The button stays disabled until SyncEmails enables it after its cleanup.
                UpdateCloseButton(false);
                this.Closed += EmailSync_Closed;
                // The task is not awaited, so the constructor returns while syncing continues; the
                // worker reaches the UI only through the three Update helpers.
                Task.Run(() => SyncEmails());
            }
            catch (Exception e)
            {
                // A failure during construction is logged here and not rethrown to the caller.
                LogFileEntry lfe = new LogFileEntry();
                lfe.Date = DateTime.Now;
                if (e != null)
                {
                    try
                    {
                        lfe.ExceptionName = e.GetType().Name;
                    }
                    finally
                    {
                    }

                    lfe.ExceptionMessage = e.Message;
                    lfe.StackTrace = e.StackTrace;
                }
                else
                {
                    lfe.ExceptionName = "Exception object is null";
                }
                lfe.CustomMessage = "Caused during EmailSync.xaml.cs";

                LogFile.WriteToLogFile(lfe);
            }
        }

        private void EmailSync_Closed(object sender, EventArgs e)
        {
            // Only raises the flag; the sync loop reacts to it at the top of its next iteration.
            this.cancelled = true;
        }

        private async void SyncEmails()
        {
            Redemption.RDOMail rdoMail = null;
            try
            {
                // With an empty list no session is opened, no "Done!" is written and the method
                // goes straight to enabling the close button.
                if (mailItemIds.Count > 0)
                {
                    this.rdoSession = new Redemption.RDOSession();
                    // Attaches Redemption to the add-in's existing MAPI session instead of logging
                    // on separately.
                    this.rdoSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;

                    int countCompleted = 0;
                    foreach (string mailItemId in mailItemIds)
                    {
                        if (cancelled)
                        {
                            Debug.WriteLine("Cancelled");
                            break;
                        }

                        string lblCurrent = "";
                        string lblCounter = "";

                        // A null message is skipped with no list entry, but it still counts toward
                        // the progress total.
                        rdoMail = rdoSession.GetMessageFromID(mailItemId);
                        if (rdoMail != null)
                        {
                            string subject = rdoMail.Subject;
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = "(No Subject)";
                            }
                            else
                            {
                                // A 75-character subject becomes its first 60 characters plus
                                // "...", 63 characters in all.
                                if (subject.Length > 60)
                                    subject = subject.Substring(0, 60) + "...";
                            }

                            lblCurrent = string.Format("Syncing {0}...", subject);
                            // Counts items finished before this one, so the first of five shows
                            // "0/5" while it syncs.
                            lblCounter = string.Format("{0}/{1}", countCompleted.ToString(), mailItemIds.Count);
                            UpdateProgressBar(mailItemIds.Count, countCompleted, lblCurrent, lblCounter);

                            if (!OutlookController.RDOIsMailCategorized(rdoMail))
                            {
                                OutlookController.RDOCategorizeEmail(rdoMail);
                            }

                            // Checked again after categorizing, because categorizing may not take;
                            // in that case the mail is reported as uncategorized and not synced.
                            if (OutlookController.RDOIsMailCategorized(rdoMail))
                            {
                                string result = await OutlookController.RDOSyncEmailAsync(rdoMail, this.syncAttachments);
                                if (!string.IsNullOrEmpty(result))
                                {
                                    // Only the first ';'-separated field is read. Code 3 is split
                                    // by whether the message has attachments, and any other code
                                    // counts as failed. A null or empty result adds no list entry.
                                    string[] resultArr = result.Split(';');
                                    if (resultArr[0] == "1")
                                    {
                                        UpdateDetailsListbox(string.Format("Sync completed. ({0})", subject));
                                    }
                                    else if (resultArr[0] == "2")
                                    {
                                        UpdateDetailsListbox(string.Format("Previously synced. ({0})", subject));
                                    }
                                    else if (resultArr[0] == "3" && rdoMail.Attachments.Count > 0)
                                    {
                                        UpdateDetailsListbox(string.Format("Attachments synced. ({0})", subject));
                                    }
                                    else if (resultArr[0] == "3")
                                    {
                                        UpdateDetailsListbox(string.Format("Previously synced. No attachments found. ({0})", subject));
                                    }
                                    else
                                    {
                                        UpdateDetailsListbox(string.Format("Sync failed. ({0})", subject));
                                    }
                                }
                            }
                            else
                            {
                                UpdateDetailsListbox(string.Format("Uncategorized e-mail. ({0})", subject));
                            }

                            #region Outlook and Redemption releasing memory
                            // Each message is released inside the loop so COM references do not
                            // build up over a long list. Nulling it keeps the finally block from
                            // releasing it twice.
                            Marshal.ReleaseComObject(rdoMail);
                            rdoMail = null;
                            #endregion
                        }

                        countCompleted++;
                        lblCounter = string.Format("{0}/{1}", countCompleted.ToString(), this.mailItemIds.Count);
                        // After the last item the "Syncing ..." label is cleared, leaving only the
                        // final count, for example "5/5".
                        if (countCompleted == this.mailItemIds.Count)
                        {
                            lblCurrent = "";
                        }
                        UpdateProgressBar(mailItemIds.Count, countCompleted, lblCurrent, lblCounter);
                    }

                    // Also written when the loop stops early after a close.
                    UpdateDetailsListbox("Done!");
                }
            }
            catch (Exception e)
            {
                LogFileEntry lfe = new LogFileEntry();
                lfe.Date = DateTime.Now;
                lfe.ExceptionName = e.GetType().Name;
                lfe.ExceptionMessage = e.Message;
                lfe.StackTrace = e.StackTrace;
                lfe.CustomMessage = "Caused during EmailSync.xaml.cs.SyncEmails()";
                LogFile.WriteToLogFile(lfe);
                // An exception ends the whole run; the remaining IDs are not processed.
                UpdateDetailsListbox(string.Format("Sync failed. ({0})", e.Message));
            }
            finally
            {
                // Covers a message left open when an exception interrupted its iteration.
                if (rdoMail != null) { Marshal.ReleaseComObject(rdoMail); rdoMail = null; }
                if (rdoSession != null) { Marshal.ReleaseComObject(this.rdoSession); this.rdoSession = null; }
            }

            UpdateCloseButton(true);
        }

        private delegate void UpdateProgressBarDelegate(double total, double current, string lblCurrent, string lblCounter);
        private void UpdateProgressBar(double total, double current, string lblCurrent, string lblCounter)
        {
            // When called from the worker, the method re-invokes itself on the dispatcher thread
            // with Invoke, which blocks the worker until the controls are updated.
            if (progressBar.Dispatcher.Thread != Thread.CurrentThread)
            {
                UpdateProgressBarDelegate d = new UpdateProgressBarDelegate(UpdateProgressBar);
                progressBar.Dispatcher.Invoke(d, new object[] { total, current, lblCurrent, lblCounter });
            }
            else
            {
                progressBar.Maximum = total;
                progressBar.Value = current;
                lblCurrentDocument.Content = lblCurrent;
                lblDocumentCount.Content = lblCounter;
            }
        }

        private delegate void UpdateDetailsListboxDelegate(string text);
        private void UpdateDetailsListbox(string text)
        {
            // Uses the same dispatcher hop as UpdateProgressBar, so list entries appear in the
            // order the worker writes them.
            if (lstDetails.Dispatcher.Thread != Thread.CurrentThread)
            {
                UpdateDetailsListboxDelegate d = new UpdateDetailsListboxDelegate(UpdateDetailsListbox);
                lstDetails.Dispatcher.Invoke(d, new object[] { text });
            }
            else
            {
                System.Windows.Controls.ListBoxItem dynamicListboxItems = new System.Windows.Controls.ListBoxItem();
                dynamicListboxItems.Content = text;
                lstDetails.Items.Add(dynamicListboxItems);
                // Scrolls to the newest entry so the latest outcome stays visible.
                lstDetails.ScrollIntoView(dynamicListboxItems);
            }
        }

        private delegate void UpdateCloseButtonDelegate(bool enabled);
        private void UpdateCloseButton(bool enabled)
        {
            // Called both from the UI thread in the constructor and from the worker at the end of
            // SyncEmails, so it needs the dispatcher check.
            if (btnClose.Dispatcher.Thread != Thread.CurrentThread)
            {
                UpdateCloseButtonDelegate d = new UpdateCloseButtonDelegate(UpdateCloseButton);
                btnClose.Dispatcher.Invoke(d, new object[] { enabled });
            }
            else
            {
                btnClose.IsEnabled = enabled;
            }
        }
        
        #region UI methods

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Closing raises Closed, which sets the cancel flag for a sync that is still running.
            this.Close();
        }

        #endregion UI methods
    }
}
