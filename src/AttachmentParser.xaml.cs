/*
 * Shows a window that parses the attachments of one Outlook message on a background task and
 * reports each result as it goes. The constructor binds the list box to an observable collection
 * and starts ParseAttachments on the thread pool. That method opens the message through a
 * Redemption session, passes each attachment to OutlookController.RDOParseAttachmentAsync, and
 * turns the semicolon-separated reply into list entries. Because the work runs off the UI thread,
 * all progress, list and button changes go through three helpers that marshal onto the dispatcher.
 * Closing the window sets a flag that the loop checks, and double-clicking an entry that carries a
 * candidate id opens that candidate's page.
 */
using Redemption;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using System.Runtime.InteropServices;
using System.Windows.Threading;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    public partial class AttachmentParser : Window
    {
        /// <summary>
        /// These signatures match the three UI helpers, so each helper can re-invoke itself on the
        /// dispatcher thread when the worker calls it.
        /// </summary>
        private delegate void UpdateProgressBarDelegate(double total, double current, string lblCurrent, string lblCounter);
        private delegate void UpdateDetailsListboxDelegate(string text, string value);
        private delegate void UpdateCloseButtonDelegate(bool enabled);

        /// <summary>
        /// Set by the Closed handler and read by the parsing loop before each attachment. Once it
        /// is true, no further attachments are started, but the one already being parsed still
        /// finishes.
        /// </summary>
        private bool cancelled;
        /// <summary>
        /// Backs lstDetails. Each entry pairs display text with a Value that is either a candidate
        /// id or the string "0" for entries with no candidate.
        /// </summary>
        private ObservableCollection<ListBoxData> detailsData;

        /// <summary>
        /// All UI state is set up before the worker starts, so its first UpdateDetailsListbox call
        /// finds detailsData already bound.
        /// </summary>
        public AttachmentParser(string mail_entry_id)
        {
            try
            {
                string mail_id;

                this.InitializeComponent();
                this.DataContext = this;

                lstDetails.MouseDoubleClick += lstDetails_MouseDoubleClick;

                detailsData = new ObservableCollection<ListBoxData>();
                lstDetails.ItemsSource = detailsData;

                cancelled = false;

                mail_id = mail_entry_id;

                // The Close button stays disabled until ParseAttachments reaches the end of its
                // processing. If an exception is logged before that point, the button stays
                // disabled.
                UpdateCloseButton(false);
                this.Closed += new EventHandler(AttachmentParser_Closed);

                if (!string.IsNullOrEmpty(mail_id))
                {
                    // The lambda calls an async void method, so Task.Run gets nothing to await and
                    // the constructor returns at once. ParseAttachments logs its own exceptions.
                    Task.Run(() => ParseAttachments(mail_id));
                }
                else
                {
                    // With no id nothing is parsed, and the "0" value keeps this entry inert on
                    // double-click.
                    UpdateDetailsListbox("ERROR. Invalid mail id.", "0");
                }
            }
            catch (Exception ex)
            {
                // Exceptions during setup are logged and not rethrown.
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

                logEntry.CustomMessage = "Caused during AttachmentParser.cs";
                LogFile.WriteToLogFile(logEntry);
            }
        }

        private void lstDetails_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lstDetails.SelectedItem != null)
            {
                // Access ListBox element as object
                ListBoxData temp = (ListBoxData)lstDetails.SelectedItem;

                // Only entries with a real candidate id react. The "Done!", error and invalid-id
                // entries all carry "0".
                if (!string.IsNullOrEmpty(temp.Value) && !temp.Value.Equals("0"))
                {
                    MSOServiceAccess settings = new MSOServiceAccess();

                    if (!string.IsNullOrEmpty(settings.ApplicationURL))
                    {
                        string url = settings.ApplicationURL.ToLower();
                        // Chooses between two URL layouts on the lowercased ApplicationURL. If it
                        // contains "nui", the text before the first "login" is kept and
                        // "candidate/profile/" plus the id is appended. Otherwise the text before
                        // the first "public" is kept and the candidate summary page is queried
                        // with CandidateID set to the id. If the marker word is absent, IndexOf
                        // returns -1 and Substring throws.
                        bool result = url.IndexOf("nui", StringComparison.OrdinalIgnoreCase) >= 0;

                        if (result)
                        {
                            url = url.Substring(0, url.IndexOf("login")) + "candidate/profile/";
                            string query = string.Format("{0}", temp.Value);
                            System.Diagnostics.Process.Start(url + query);
                        }
                        else
                        {
                            url = url.Substring(0, url.IndexOf("public")) + "modules/candidates/__candidatesummary.aspx?";
                            string query = "CandidateID=" + temp.Value;
                            System.Diagnostics.Process.Start(url + query);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only flags cancellation. The background loop notices it at the top of its next
        /// iteration.
        /// </summary>
        private void AttachmentParser_Closed(object sender, EventArgs e)
        {
            this.cancelled = true;
        }

        /// <summary>
        /// Runs on the thread pool and walks the message's attachments in order, updating progress
        /// before and after each one. It collects the ids of newly added candidates, opens their
        /// pages once the loop ends, and finally deletes and releases the message.
        /// </summary>
        private async void ParseAttachments(string mailid)
        {
            try
            {
                RDOSession mapi = new Redemption.RDOSession();
                // Attaches the Redemption session to the MAPI session the add-in already holds, so
                // no separate logon is needed.
                mapi.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;

                RDOMail mail = null;
                RDOAttachments attachments = null;
                RDOAttachment attachment = null;
                List<string> opened = new List<string>();

                try
                {
                    // The store id and flags are left as Type.Missing, so the message is looked up
                    // by its entry id alone.
                    mail = mapi.GetMessageFromID(mailid, Type.Missing, Type.Missing);
                    if (mail != null)
                    {
                        attachments = mail.Attachments;

                        if (attachments.Count > 0)
                        {
                            int i_attachments = 0;

                            // The attachment collection is indexed from 1 through Count.
                            for (int i = 1; i <= attachments.Count; i++)
                            {
                                if (this.cancelled)
                                {
                                    System.Diagnostics.Debug.WriteLine("Cancelled");
                                    break;
                                }

                                attachment = null;
                                attachment = attachments[i];

                                string curr = "";
                                string counter = "";

                                curr = string.Format("Parsing {0}...", attachment.FileName);
                                // Before parsing, the counter shows how many attachments are
                                // finished. With 3 attachments, the first pass shows "0/3" and
                                // then "1/3" once it completes.
                                counter = string.Format(@"{0}/{1}", i_attachments.ToString(), attachments.Count);
                                UpdateProgressBar(attachments.Count, i_attachments, curr, counter);

                                // The reply is read as semicolon-separated fields. Field 0 is a
                                // status code ("1" added, "2" updated, anything else an error),
                                // field 1 is the candidate id, and field 2 is shown beside it. An
                                // empty reply adds no list entry but still advances the counter.
                                string output = await OutlookController.RDOParseAttachmentAsync(attachment, 0, 0, 0, 0);

                                if (!string.IsNullOrEmpty(output))
                                {
                                    string[] response = output.Split(';');
                                    if (response[0] == "1")
                                    {
                                        UpdateDetailsListbox(string.Format("Candidate added. ({0}, {1}) -- {2}", response[1], response[2], attachment.FileName), response[1]);
                                        // Only newly added candidates are queued to be opened
                                        // after the loop. Updated candidates are listed only.
                                        opened.Add(response[1]);
                                    }
                                    else if (response[0] == "2")
                                    {
                                        UpdateDetailsListbox(string.Format("Candidate updated. ({0}, {1}) -- {2}", response[1], response[2], attachment.FileName), response[1]);
                                    }
                                    else
                                    {
                                        UpdateDetailsListbox(string.Format("Error in processing. -- {0}", attachment.FileName), "0");
                                    }
                                }
                                

                                i_attachments = i_attachments + 1;

                                counter = string.Format(@"{0}/{1}", i_attachments.ToString(), attachments.Count);
                                // After the last attachment, the current-document label is cleared
                                // and only the final count, such as "3/3", remains.
                                if (i_attachments == attachments.Count)
                                {
                                    curr = "";
                                }

                                UpdateProgressBar(attachments.Count, i_attachments, curr, counter);

                                if (attachment != null)
                                {
                                    // Each attachment is released as soon as it is done, which
                                    // frees its COM reference without waiting for garbage
                                    // collection. Setting it to null keeps the finally block from
                                    // releasing it a second time.
                                    Marshal.ReleaseComObject(attachment);
                                    attachment = null;
                                }
                            }

                            // Also written after a cancelled loop, because the break only leaves
                            // the loop.
                            UpdateDetailsListbox("Done!", "0");
                        }
                    }

                    // Also reached when the message is not found or has no attachments, so the
                    // button is enabled in those cases too.
                    UpdateCloseButton(true);

                    MSOServiceAccess settings = new MSOServiceAccess();
                    // Opens one page per added candidate, using the same URL rules as the
                    // double-click handler. An exception while building a URL stops the remaining
                    // pages and is logged by the catch below.
                    foreach (string entry in opened)
                    {
                        string url = settings.ApplicationURL.ToLower();
                        bool result = url.IndexOf("nui", StringComparison.OrdinalIgnoreCase) >= 0;

                        if (result)
                        {
                            url = url.Substring(0, url.IndexOf("login")) + "candidate/profile/";
                            string query = string.Format("{0}", entry);
                            System.Diagnostics.Process.Start(url + query);
                        }
                        else
                        {
                            url = url.Substring(0, url.IndexOf("public")) + "modules/candidates/__candidatesummary.aspx?";
                            string query = string.Format("CandidateID={0}", entry);
                            System.Diagnostics.Process.Start(url + query);
                        }
                    }
                    settings.Close();               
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

                    logEntry.CustomMessage = "Caused during AttachmentParser.cs.ParseAttachments()";
                    LogFile.WriteToLogFile(logEntry);
                }
                finally
                {
                    // Whenever the message was retrieved, it is deleted here, whether parsing
                    // finished, was cancelled or threw.
                    if (mail != null)
                    {
                        mail.Delete(Type.Missing);
                    }

                    // Covers an attachment left unreleased when an exception interrupts the loop.
                    // The COM objects are then released from the attachment outward to the
                    // session.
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

                    if (mapi != null)
                    {
                        Marshal.ReleaseComObject(mapi);
                        mapi = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the inner try, such as creating the session. Nothing
                // appears in the window; only the log gets an entry.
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

                logEntry.CustomMessage = "Caused during AttachmentParser.cs";
                LogFile.WriteToLogFile(logEntry);
            }
        }

        private void UpdateProgressBar(double total, double current, string lblCurrent, string lblCounter)
        {
            // Compares the control's dispatcher thread with the caller's thread. When called from
            // the worker, the method re-invokes itself through Dispatcher.Invoke, which is
            // synchronous, so the worker waits until the UI has applied the change and updates
            // arrive in call order.
            if (progressBar.Dispatcher.Thread != Thread.CurrentThread)
            {
                UpdateProgressBarDelegate update = new UpdateProgressBarDelegate(UpdateProgressBar);
                progressBar.Dispatcher.Invoke(update, new object[] { total, current, lblCurrent, lblCounter });
                return;
            }

            // total becomes the bar's Maximum and current its Value, so the bar fills one step per
            // finished attachment.
            progressBar.Maximum = total;
            progressBar.Value = current;
            lblCurrentDocument.Content = lblCurrent;
            lblDocumentCount.Content = lblCounter;
        }

        private void UpdateDetailsListbox(string text, string value)
        {
            // Uses the same dispatcher check as UpdateProgressBar, so list entries are only ever
            // added on the UI thread.
            if (lstDetails.Dispatcher.Thread != Thread.CurrentThread)
            {
                UpdateDetailsListboxDelegate update = new UpdateDetailsListboxDelegate(UpdateDetailsListbox);
                lstDetails.Dispatcher.Invoke(update, new object[] { text, value });
                return;
            }

            ListBoxData added = new ListBoxData();
            added.DisplayText = text;
            added.Value = value;

            // Adding to the bound collection makes the entry appear, and scrolling keeps the
            // newest line visible.
            detailsData.Add(added);
            lstDetails.ScrollIntoView(added);
        }

        private void UpdateCloseButton(bool enabled)
        {
            // Uses the same dispatcher check, because the worker enables the button once parsing
            // ends.
            if (btnClose.Dispatcher.Thread != Thread.CurrentThread)
            {
                UpdateCloseButtonDelegate update = new UpdateCloseButtonDelegate(UpdateCloseButton);
                btnClose.Dispatcher.Invoke(update, new object[] { enabled });
                return;
            }

            btnClose.IsEnabled = enabled;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Closing raises Closed, which sets the cancel flag. The button is only enabled once
            // parsing is over.
            this.Close();
        }
    }
}
