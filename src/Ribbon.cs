/*
 * Serves the add-in's Outlook ribbon: Office loads the ribbon XML embedded in the assembly through
 * GetCustomUI, then calls the public label, description and action callbacks by name. Most action
 * handlers require MSOServiceAccess.SetupCompleted and then VerifyCredentials(true) before reading
 * the selection, attachment selection, explorer or inspector from control.Context. Mail items go
 * to EmailSync or EmailSyncFull windows by EntryID. Selected attachments are copied into a new
 * message in Deleted Items, and its EntryID goes to a parser or uploader window. Stored candidate
 * or contact IDs become browser pages. Windows are owned by Outlook's active window, and most
 * failures are logged through LogFile.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;

using Microsoft.Office.Interop.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.VisualStudio.OLE.Interop;
using System.Security.Permissions;
using System.Security.Principal;
using Redemption;
using Exception = System.Exception;
using Action = System.Action;


namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// Visible to COM because Office reaches the ribbon through IRibbonExtensibility and calls each
    /// callback by the name written in the ribbon XML. Renaming a public callback, or changing its
    /// parameters, therefore breaks the matching ribbon control without any compile error. All
    /// state a handler needs is built inside that handler, apart from the ribbon field and the
    /// shared Globals.ThisAddIn objects.
    /// </summary>
    [ComVisible(true)]
    public class Ribbon : IRibbonExtensibility
    {
        /// <summary>
        /// Ribbon UI handle that Office passes to Ribbon_Load; it stays null until that onLoad
        /// callback has run.
        /// </summary>
        private IRibbonUI ribbon;

        /// <summary>
        /// Does no work: Office creates the object first, asks GetCustomUI for the XML, and only
        /// later hands over the ribbon UI through Ribbon_Load.
        /// </summary>
        public Ribbon()
        {
        }

        #region IRibbonExtensibility Members

        /// <summary>
        /// Every ribbonID receives the same embedded XML, so explorer and inspector ribbons share
        /// one definition and its callbacks. GetResourceText matches the name case-insensitively
        /// and returns null when nothing matches, in which case Office gets no custom UI from this
        /// add-in.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            return GetResourceText("Rentarel.ZALDAZO.OutlookAddin.Ribbon.xml");
        }

        #endregion

        #region Ribbon Callbacks
        //Create callback methods here. For more information about adding callback methods, visit http://go.microsoft.com/fwlink/?LinkID=271226

        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            // Office calls this after it has loaded the XML returned by GetCustomUI, so the stored
            // handle exists only from that point on.
            ribbon = ribbonUI;
        }

        /// <summary>
        /// Label callbacks return fixed text and ignore which control asks, so one getter can serve
        /// several controls that the XML points at it.
        /// </summary>
        public string GetMailSyncLabel(IRibbonControl control)
        {
            return "Sync to Rentarel";
        }

        /// <summary>
        /// Returns the same text as GetMailSyncLabel, so the single-mail and multiple-mail buttons
        /// read alike; SyncEmails then tells them apart only through control.Id.
        /// </summary>
        public string GetMultipleMailSyncLabel(IRibbonControl control)
        {
            return "Sync to Rentarel";
        }

        public string GetAttachmentSyncLabel(IRibbonControl control)
        {
            return "Parse to Rentarel";
        }

        /// <summary>
        /// Label for the button that the XML wires to ParseAttachmentFull, judging only by the
        /// shared wording; the text reaches Office exactly as written here.
        /// </summary>
        public string GetAttachmentFullSyncLabel(IRibbonControl control)
        {
            return "Parse to Rentarel && Attach";
        }

        public string GetAttachmentJobSyncLabel(IRibbonControl control)
        {
            return "Parse to Rentarel as JobOrder";
        }

        public string GetZALDAZOScheduleLabel(IRibbonControl control)
        {
            return "Create Rentarel Schedule";
        }

        public string GetMailSyncWithAttachmentsLabel(IRibbonControl control)
        {
            return "Sync to Rentarel with Attachments";
        }

        public string GetUploadAttachmentLabel(IRibbonControl control)
        {
            return "Upload to Rentarel";
        }

        /// <summary>
        /// Calendar sync label, used with SyncCalendarAction; it returns the same text as the mail
        /// sync labels.
        /// </summary>
        public string GetSyncCalendarLabel(IRibbonControl control)
        {
            return "Sync to Rentarel";
        }

        public string GetParseAsContactLabel(IRibbonControl control)
        {
            return "Parse as Contact";
        }

        public string GetOpenProfileLabel(IRibbonControl control)
        {
            return "Open Rentarel Profile";
        }

        public string GetOpenCandidateProfileLabel(IRibbonControl control)
        {
            return "Open Candidate Profile";
        }

        public string GetOpenContactProfileLabel(IRibbonControl control)
        {
            return "Open Contact Profile";
        }


        /// <summary>
        /// Flags the first selected appointment with the text user property
        /// ZALDAZO.SelectedAppointment set to "1", saves it, and then opens the ApointmentSync
        /// window without modal blocking. The window is built with no arguments, so the saved
        /// property on the item is the only data this method hands on. Nothing happens when the
        /// context is not a Selection or when the first item is not an appointment.
        /// </summary>
        public void SyncCalendarAction(IRibbonControl control)
        {
            try
            {
                // Creates the COM class registered under this CLSID and casts it to Redemption's
                // RDOSession; if the class cannot be created the exception goes to the catch below
                // and is logged, before any appointment is touched.
                RDOSession rdoSession = (RDOSession)System.Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("29AB7A12-B531-450E-8F7A-EA94C2F3C05F")));

                MSOServiceAccess serviceAccess = new MSOServiceAccess();
                // Nothing runs until setup is done; otherwise the user only sees the message in
                // the else branch below.
                if (serviceAccess.SetupCompleted)
                {
                    // VerifyCredentials(true) must also succeed; when it returns false this method
                    // simply ends and shows nothing itself.
                    if (serviceAccess.VerifyCredentials(true))
                    {
                        if (control.Context is Selection)
                        {
                            Selection sel = control.Context as Selection;

                            // Outlook collections are 1-based, so sel[1] is the first selected
                            // item and only that one is handled even when several are selected. A
                            // non-appointment gives null through the as cast and the method ends
                            // silently; an empty selection makes the indexer throw, which the
                            // catch logs.
                            AppointmentItem appointmentItem = sel[1] as AppointmentItem;

                            if (null != appointmentItem)
                            {
                                // For a recurring appointment the item is fetched again through
                                // Session.GetItemFromID with its EntryID, and the flag is written
                                // to and saved on that returned item instead of the selected
                                // object.
                                if (appointmentItem.IsRecurring)
                                {
                                    AppointmentItem appItem = null;

                                    appItem = Globals.ThisAddIn.Application.Session.GetItemFromID(appointmentItem.EntryID);
                                    if(appItem != null)
                                    {
                                        AppointmentItem appItemToProcess = appItem;

                                        // The property is added only when missing, so repeated
                                        // clicks reuse one property rather than adding duplicates.
                                        // AddToFolderFields is false, so no matching field is
                                        // added to the folder.
                                        if (appItemToProcess.UserProperties["ZALDAZO.SelectedAppointment"] == null)
                                        {
                                            appItemToProcess.UserProperties.Add("ZALDAZO.SelectedAppointment", OlUserPropertyType.olText, false);
                                        }
                                        appItemToProcess.UserProperties["ZALDAZO.SelectedAppointment"].Value = "1";
                                        // Save writes the flag to the store, so code that later
                                        // reads the item by its EntryID sees "1".
                                        appItemToProcess.Save();
                                    }
                                }
                                else
                                {
                                    // Non-recurring appointments are flagged directly on the
                                    // selected object with the same add-if-missing rule as the
                                    // recurring branch.
                                    if (appointmentItem.UserProperties["ZALDAZO.SelectedAppointment"] == null)
                                    {
                                        appointmentItem.UserProperties.Add("ZALDAZO.SelectedAppointment", OlUserPropertyType.olText, false);
                                    }
                                    appointmentItem.UserProperties["ZALDAZO.SelectedAppointment"].Value = "1";
                                    appointmentItem.Save();
                                }

                                // The window object is built before the owner handle is looked up;
                                // when no handle turns up it is created but never shown.
                                ApointmentSync apptSyncWindow = new ApointmentSync();

                                IntPtr hwnd = new IntPtr(0);
                                // ActiveWindow returns Outlook's foreground explorer or inspector,
                                // or null when Outlook has none; hwnd then stays IntPtr.Zero.
                                Object thisWindow = Globals.ThisAddIn.Application.ActiveWindow();
                                if (thisWindow != null)
                                {
                                    // Outlook windows implement OLE's IOleWindow, whose GetWindow
                                    // yields the native handle needed to parent a WPF window to
                                    // Outlook.
                                    IOleWindow win = thisWindow as IOleWindow;
                                    if (win != null)
                                    {
                                        win.GetWindow(out hwnd);
                                    }
                                }
                                if (hwnd != IntPtr.Zero)
                                {
                                    // Setting Owner through WindowInteropHelper keeps the WPF
                                    // window above Outlook and minimises it with Outlook;
                                    // ShowInTaskbar false keeps it off the taskbar. Show returns
                                    // at once, so this handler finishes while the window stays
                                    // open.
                                    WindowInteropHelper helper = new WindowInteropHelper(apptSyncWindow);
                                    helper.Owner = hwnd;
                                    apptSyncWindow.ShowInTaskbar = false;
                                    apptSyncWindow.Show();
                                }
                            }
                        }
                    } //if (serviceAccess.VerifyCredentials())
                }
                else
                {
                    MessageBox.Show("Rentarel Outlook Add-in setup has not been completed.");
                }
            }
            catch (Exception ex)
            {
                // Logs the failure with the time, exception type name, message and stack trace,
                // plus a CustomMessage naming this handler so its entries can be found in the log.
                // The exception is not rethrown, so Office never sees it and the user gets no
                // message.
                LogFileEntry logFileEntry = new LogFileEntry();
                logFileEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logFileEntry.ExceptionName = ex.GetType().Name;
                        logFileEntry.ExceptionMessage = ex.Message;
                        logFileEntry.StackTrace = ex.StackTrace;
                    }
                    finally
                    {
                    }
                }
                else
                {
                    logFileEntry.ExceptionName = "Exception object is null";
                }
                logFileEntry.CustomMessage = "Caused during SyncCalendarAction Ribbon";
                LogFile.WriteToLogFile(logFileEntry);
            }
        }

        /// <summary>
        /// Opens AddinSettings as a modal dialog once setup is complete. Unlike the sync handlers
        /// it does not call VerifyCredentials, so the settings window opens even while stored
        /// credentials fail.
        /// </summary>
        public void MainRibbon_SettingsButton_Click(IRibbonControl control)
        {
            try
            {
                MSOServiceAccess serviceAccess = new MSOServiceAccess();
                if (serviceAccess.SetupCompleted)
                {
                    AddinSettings addinSettings = new AddinSettings();

                    IntPtr hwnd = new IntPtr(0);
                    Object thisWindow = Globals.ThisAddIn.Application.ActiveWindow();
                    if (thisWindow != null)
                    {
                        IOleWindow win = thisWindow as IOleWindow;
                        if (win != null)
                        {
                            win.GetWindow(out hwnd);
                        }
                    }
                    if (hwnd != IntPtr.Zero)
                    {
                        WindowInteropHelper helper = new WindowInteropHelper(addinSettings);
                        helper.Owner = hwnd;
                        addinSettings.ShowInTaskbar = false;
                        // ShowDialog blocks this callback until the settings window closes, so
                        // serviceAccess.Close below runs only after the user is done.
                        addinSettings.ShowDialog();
                    }
                }
                else
                {
                    MessageBox.Show("Rentarel Outlook Add-in setup has not been completed.");
                }
                // Reached after either branch; when anything earlier throws, control jumps to the
                // catch and this call is not made.
                serviceAccess.Close();
            }
            catch (Exception ex)
            {
                LogFileEntry logFileEntry = new LogFileEntry();
                logFileEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logFileEntry.ExceptionName = ex.GetType().Name;
                        logFileEntry.ExceptionMessage = ex.Message;
                        logFileEntry.StackTrace = ex.StackTrace;
                    }
                    finally
                    {
                    }
                }
                else
                {
                    logFileEntry.ExceptionName = "Exception object is null";
                }
                logFileEntry.CustomMessage = "Caused during MainRibbon_SettingsButton_Click Ribbon";
                LogFile.WriteToLogFile(logFileEntry);
            }
        }

		/// <summary>
		/// Opens the FullSync window modally once setup is complete and credentials verify; the
		/// window gets no arguments from this method.
		/// </summary>
		public void MainRibbon_FullSyncButton_Click(IRibbonControl control)
		{
			try
			{
				MSOServiceAccess serviceAccess = new MSOServiceAccess();
				if (serviceAccess.SetupCompleted)
				{
					if (serviceAccess.VerifyCredentials(true))
					{
						FullSync fullSync = new FullSync();

						IntPtr hwnd = new IntPtr(0);
						Object thisWindow = Globals.ThisAddIn.Application.ActiveWindow();
						if (thisWindow != null)
						{
							IOleWindow win = thisWindow as IOleWindow;
							if (win != null)
							{
								win.GetWindow(out hwnd);
							}
						}
						if (hwnd != IntPtr.Zero)
						{
							WindowInteropHelper helper = new WindowInteropHelper(fullSync);
							helper.Owner = hwnd;
							fullSync.ShowInTaskbar = false;
							// Modal like the settings dialog, so Close below waits for the full
							// sync window to be closed.
							fullSync.ShowDialog();
						}
					} //if (serviceAccess.VerifyCredentials())
				}
				else
				{
					MessageBox.Show("Rentarel Outlook Add-in setup has not been completed.");
				}
				serviceAccess.Close();
			}
			catch (Exception ex)
			{
				LogFileEntry logFileEntry = new LogFileEntry();
				logFileEntry.Date = DateTime.Now;
				if (ex != null)
				{
					try
					{
						logFileEntry.ExceptionName = ex.GetType().Name;
						logFileEntry.ExceptionMessage = ex.Message;
						logFileEntry.StackTrace = ex.StackTrace;
					}
					finally
					{
					}
				}
				else
				{
					logFileEntry.ExceptionName = "Exception object is null";
				}
				logFileEntry.CustomMessage = "Caused during MainRibbon_FullSyncButton_Click Ribbon";
				LogFile.WriteToLogFile(logFileEntry);
			}
		}


        /// <summary>
        /// Runs the setup wizard at once when setup has never completed. When it has, the wizard
        /// runs only if the user confirms a rerun with OK; Cancel leaves showSetup false and
        /// nothing opens. The MSOServiceAccess created here is used only to read SetupCompleted.
        /// </summary>
        public void MainRibbon_SetupButton_Click(IRibbonControl control)
        {
            try
            {
                MSOServiceAccess serviceAccess = new MSOServiceAccess();
                bool showSetup = false;
                if (!serviceAccess.SetupCompleted)
                {
                    showSetup = true;
                }
                else
                {
                    // The prompt has an empty caption and only OK and Cancel buttons, so OK is the
                    // only answer that reruns setup.
                    MessageBoxResult mResult = MessageBox.Show("Rentarel Outlook Add-in setup has been previously completed. Do you want to run it again?", "", MessageBoxButton.OKCancel);
                    if (mResult == MessageBoxResult.OK)
                    {
                        showSetup = true;
                    }
                }
                if (showSetup)
                {
                    SetupWelcome setupWelcome = new SetupWelcome();

                    IntPtr hwnd = new IntPtr(0);
                    Object thisWindow = Globals.ThisAddIn.Application.ActiveWindow();
                    if (thisWindow != null)
                    {
                        IOleWindow win = thisWindow as IOleWindow;
                        if (win != null)
                        {
                            win.GetWindow(out hwnd);
                        }
                    }
                    if (hwnd != IntPtr.Zero)
                    {
                        WindowInteropHelper helper = new WindowInteropHelper(setupWelcome);
                        helper.Owner = hwnd;
                        setupWelcome.ShowInTaskbar = false;
                        // SetupWelcome is shown modally, so the ribbon callback stays blocked
                        // until the wizard's first window closes.
                        setupWelcome.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileEntry logFileEntry = new LogFileEntry();
                logFileEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logFileEntry.ExceptionName = ex.GetType().Name;
                        logFileEntry.ExceptionMessage = ex.Message;
                        logFileEntry.StackTrace = ex.StackTrace;
                    }
                    finally
                    {
                    }
                }
                else
                {
                    logFileEntry.ExceptionName = "Exception object is null";
                }
                logFileEntry.CustomMessage = "Caused during MainRibbon_SetupButton_Click Ribbon";
                LogFile.WriteToLogFile(logFileEntry);
            }
        }


        /// <summary>
        /// Reads the text highlighted in the active explorer's reading pane through a Redemption
        /// SafeExplorer and opens TextParserContact with it. No setup or credential check is made
        /// here, and the empty catch swallows any exception without logging, so a failure leaves
        /// the user with no window and no message.
        /// </summary>
        public void ParseSelectedText(IRibbonControl control)
        {
            SafeExplorer exp = null;

            try
            {
                // Creates the COM class registered under this CLSID and casts it to SafeExplorer;
                // setting Item to the active explorer binds it to that window so
                // ReadingPane.SelText can return its current selection.
                exp = (SafeExplorer)System.Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("C3B05695-AE2C-4FD5-A191-2E4C782C03E0")));
                exp.Item = Globals.ThisAddIn.Application.ActiveExplorer();
                string text = exp.ReadingPane.SelText;

                // The selected text goes to the window's constructor as it is; no check is made
                // for a missing or blank selection before the window is built.
                TextParserContact textParserContact = new TextParserContact(text);
                // ShowActivated true lets the new window take focus when Show runs, instead of
                // opening behind Outlook.
                textParserContact.ShowActivated = true;
                IntPtr hwnd = new IntPtr(0);
                Object thisWindow = Globals.ThisAddIn.Application.ActiveWindow();
                if (thisWindow != null)
                {
                    IOleWindow win = thisWindow as IOleWindow;
                    if (win != null)
                    {
                        win.GetWindow(out hwnd);
                    }
                }
                if (hwnd != IntPtr.Zero)
                {
                    WindowInteropHelper helper = new WindowInteropHelper(textParserContact);
                    helper.Owner = hwnd;
                    textParserContact.ShowInTaskbar = false;
                    textParserContact.Show();
                }
            }
            catch { }
            finally
            {
                // Runs after success and after a swallowed exception alike; exp is null only when
                // CreateInstance itself failed, and the null check covers that case.
                if (null != exp)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(exp);
                    exp = null;
                }
            }

            // Writes to debug output only; Debug.WriteLine calls are compiled out of builds
            // without the DEBUG symbol.
            Debug.WriteLine("testing");
        }


        /// <summary>
        /// Collects the IDs stored on the selected mails in the ZALDAZO.CandidateID and
        /// ZALDAZO.ContactID user properties and opens one browser page per ID, candidates first.
        /// When no mail carries either property nothing opens and no message is shown, unlike the
        /// single-kind handlers further down.
        /// </summary>
        public void OpenCandidateContactProfile(IRibbonControl control)
        {
            // These COM references are declared outside the try so the finally block can release
            // whatever is still held when an exception interrupts the loop.
            Microsoft.Office.Interop.Outlook.Selection sel = null;
            MailItem mailItem = null;
            UserProperties userProperties = null;
            UserProperty userProperty = null;

            try
            {
                MSOServiceAccess serviceAccess = new MSOServiceAccess();
                if (serviceAccess.SetupCompleted)
                {
                    //check api credentials
                    if (serviceAccess.VerifyCredentials(true))
                    {
                        if (control.Context is Selection)
                        {
                            List<string> candidateIDs = new List<string>();
                            List<string> contactIDs = new List<string>();

                            sel = control.Context as Selection;

                            // Parse only the mail items.
                            for (int i = 1; i <= sel.Count; i++)
                            {
                                if (sel[i] is MailItem)
                                {
                                    // The selected item is kept in mailItem so it can be released
                                    // at the end of this iteration or, after an exception, in the
                                    // finally block.
                                    mailItem = sel[i];
                                    userProperties = mailItem.UserProperties;

                                    // A null result is treated as "no such property", which is how
                                    // mails without a stored candidate ID are skipped.
                                    userProperty = userProperties["ZALDAZO.CandidateID"];
                                    if (userProperty != null)
                                    {
                                        string theList = userProperty.Value;
                                        // A value holding commas becomes several IDs: "12,34" adds
                                        // "12" and "34". Split neither trims nor drops entries, so
                                        // "12, 34" yields " 34" and a trailing comma yields a
                                        // blank entry; both are still added and opened.
                                        if (theList.IndexOf(",") > -1)
                                        {
                                            string[] IDs = theList.Split(new char[] { ',' });
                                            foreach (string theId in IDs)
                                            {
                                                string id = theId;
                                                candidateIDs.Add(id);
                                            }
                                        }
                                        else
                                        {
                                            candidateIDs.Add(theList);
                                        }
                                        // Each property is released as soon as its value is read,
                                        // and the variable is reset to null so the finally block
                                        // does not release it a second time.
                                        Marshal.ReleaseComObject(userProperty);
                                        userProperty = null;
                                    }

                                    // The same mail is read a second time for contact IDs, with
                                    // the same comma handling as candidate IDs.
                                    userProperty = userProperties["ZALDAZO.ContactID"];
                                    if (userProperty != null)
                                    {
                                        string theList = userProperty.Value;
                                        if (theList.IndexOf(",") > -1)
                                        {
                                            string[] IDs = theList.Split(new char[] { ',' });
                                            foreach (string theId in IDs)
                                            {
                                                string id = theId;
                                                contactIDs.Add(id);
                                            }
                                        }
                                        else
                                        {
                                            contactIDs.Add(theList);
                                        }
                                        Marshal.ReleaseComObject(userProperty);
                                        userProperty = null;
                                    }

                                    // Released per iteration; the finally block only handles a
                                    // mail left over when an exception stops the loop.
                                    if (null != mailItem)
                                    {
                                        Marshal.ReleaseComObject(mailItem);
                                        mailItem = null;
                                    }
                                }
                            }

                            //launch web browser with profile
                            if (!string.IsNullOrEmpty(serviceAccess.ApplicationURL))
                            {
                                // Runs only when ApplicationURL is set. Pages open one per ID
                                // through Process.Start, so ten IDs open ten pages, and an ID
                                // found on two mails opens twice.
                                if (candidateIDs.Count > 0)
                                {
                                    foreach (string id in candidateIDs)
                                    {
                                        string theCandidateID = id;
                                        // check if NUI
                                        string url = serviceAccess.ApplicationURL.ToLower();
                                        bool isNUI = url.IndexOf("nui", StringComparison.OrdinalIgnoreCase) >= 0;
                                        if (isNUI)
                                        {
                                            // Everything from the first "login" on is replaced: an
                                            // address ending in "/nui/login" becomes one ending in
                                            // "/nui/candidate/profile/42" for ID 42. Without
                                            // "login", IndexOf gives -1, Substring throws, and the
                                            // catch logs it after any pages already opened.
                                            url = url.Substring(0, url.IndexOf("login")) + "candidate/profile/";
                                            string qryString = string.Format("{0}", theCandidateID);
                                            // Process.Start with an address goes through the shell
                                            // and opens the default browser. The ID keeps its case
                                            // because it is appended after ToLower, and it is not
                                            // escaped.
                                            System.Diagnostics.Process.Start(url + qryString);
                                        }
                                        else
                                        {
                                            // Classic addresses are cut at the first "public", and
                                            // the summary page plus a CandidateID query is
                                            // appended; an address with no "public" throws in
                                            // Substring and is logged.
                                            url = url.Substring(0, url.IndexOf("public")) + "modules/candidates/__candidatesummary.aspx?";
                                            string qryString = string.Format("CandidateID={0}", theCandidateID);
                                            System.Diagnostics.Process.Start(url + qryString);
                                        }
                                    }
                                }
                                if (contactIDs.Count > 0)
                                {
                                    foreach (string id in contactIDs)
                                    {
                                        string theContactID = id;
                                        // check if NUI
                                        string url = serviceAccess.ApplicationURL.ToLower();
                                        bool isNUI = url.IndexOf("nui", StringComparison.OrdinalIgnoreCase) >= 0;
                                        if (isNUI)
                                        {
                                            // NUI contact pages use the same cut at "login" as
                                            // candidate pages, with the client contact profile
                                            // path appended.
                                            url = url.Substring(0, url.IndexOf("login")) + "client/contact-profile/";
                                            string qryString = string.Format("{0}", theContactID);
                                            System.Diagnostics.Process.Start(url + qryString);
                                        }
                                        else
                                        {
                                            // Classic contact pages are cut at "public" and
                                            // receive the ContactID query on the client contact
                                            // summary page.
                                            url = url.Substring(0, url.IndexOf("public")) + "modules/clients/__clientcontactsummary.aspx?";
                                            string qryString = string.Format("ContactID={0}", theContactID);
                                            System.Diagnostics.Process.Start(url + qryString);
                                        }
                                    }
                                }
                            }
                        }
                    } //if (serviceAccess.VerifyCredentials())
                }
                else
                {
                    MessageBox.Show("Rentarel Outlook Add-in setup has not been completed.");
                }
                // Skipped when an exception is thrown above, because the catch takes over before
                // this line.
                serviceAccess.Close();
            }
            catch (Exception ex)
            {
                LogFileEntry logFileEntry = new LogFileEntry();
                logFileEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logFileEntry.ExceptionName = ex.GetType().Name;
                        logFileEntry.ExceptionMessage = ex.Message;
                        logFileEntry.StackTrace = ex.StackTrace;
                    }
                    finally
                    {
                    }
                }
                else
                {
                    logFileEntry.ExceptionName = "Exception object is null";
                }
                logFileEntry.CustomMessage = "Caused during OpenCandidateContactProfile Ribbon";
                LogFile.WriteToLogFile(logFileEntry);
            }
            finally
            {
                // Releases what is still held in reverse order of acquisition: property, property
                // collection, mail, then the Selection taken from control.Context.
                if (null != userProperty)
                {
                    Marshal.ReleaseComObject(userProperty);
                    userProperty = null;
                }
                if (null != userProperties)
                {
                    Marshal.ReleaseComObject(userProperties);
                    userProperties = null;
                }
                if (null != mailItem)
                {
                    Marshal.ReleaseComObject(mailItem);
                    mailItem = null;
                }
                if (null != sel)
                {
                    Marshal.ReleaseComObject(sel);
                    sel = null;
                }
            }
        }

        /// <summary>
        /// Same flow as OpenCandidateContactProfile, but reads only ZALDAZO.ContactID and tells the
        /// user when no selected mail carries a contact ID.
        /// </summary>
        public void OpenContactProfile(IRibbonControl control)
        {
            Microsoft.Office.Interop.Outlook.Selection sel = null;
            MailItem mailItem = null;
            UserProperties userProperties = null;
            UserProperty userProperty = null;

            try
            {
                MSOServiceAccess serviceAccess = new MSOServiceAccess();
                if (serviceAccess.SetupCompleted)
                {
                    //check api credentials
                    if (serviceAccess.VerifyCredentials(true))
                    {
                        if (control.Context is Selection)
                        {
                            List<string> contactIDs = new List<string>();

                            sel = control.Context as Selection;

                            // Parse only the mail items.
                            for (int i = 1; i <= sel.Count; i++)
                            {
                                if (sel[i] is MailItem)
                                {
                                    mailItem = sel[i];
                                    userProperties = mailItem.UserProperties;
                                    // Contact IDs are split on commas exactly as in
                                    // OpenCandidateContactProfile, with the same untrimmed
                                    // entries.
                                    userProperty = userProperties["ZALDAZO.ContactID"];
                                    if (userProperty != null)
                                    {
                                        string theList = userProperty.Value;
                                        if (theList.IndexOf(",") > -1)
                                        {
                                            string[] IDs = theList.Split(new char[] { ',' });
                                            foreach (string theId in IDs)
                                            {
                                                string id = theId;
                                                contactIDs.Add(id);
                                            }
                                        }
                                        else
                                        {
                                            contactIDs.Add(theList);
                                        }
                                        Marshal.ReleaseComObject(userProperty);
                                        userProperty = null;
                                    }
                                   
                                    if (null != mailItem)
                                    {
                                        Marshal.ReleaseComObject(mailItem);
                                        mailItem = null;
                                    }
                                }
                            }

                            //launch web browser with profile
                            if (!string.IsNullOrEmpty(serviceAccess.ApplicationURL))
                            {
                                // The "no contact profile" message appears only when
                                // ApplicationURL is set; with no URL configured the method ends
                                // silently whether or not IDs were found.
                                if (contactIDs.Count > 0)
                                {
                                    foreach (string id in contactIDs)
                                    {
                                        string theContactID = id;
                                        // check if NUI
                                        string url = serviceAccess.ApplicationURL.ToLower();
                                        bool isNUI = url.IndexOf("nui", StringComparison.OrdinalIgnoreCase) >= 0;
                                        if (isNUI)
                                        {
                                            // The NUI address is cut at its first "login"; a URL
                                            // without "login" throws and the catch logs it.
                                            url = url.Substring(0, url.IndexOf("login")) + "client/contact-profile/";
                                            string qryString = string.Format("{0}", theContactID);
                                            System.Diagnostics.Process.Start(url + qryString);
                                        }
                                        else
                                        {
                                            // The classic address is cut at its first "public"
                                            // before the contact summary path is added.
                                            url = url.Substring(0, url.IndexOf("public")) + "modules/clients/__clientcontactsummary.aspx?";
                                            string qryString = string.Format("ContactID={0}", theContactID);
                                            System.Diagnostics.Process.Start(url + qryString);
                                        }
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("No contact profile linked to this e-mail.");
                                }
                            }
                        }
                    } //if (serviceAccess.VerifyCredentials())
                }
                else
                {
                    MessageBox.Show("Rentarel Outlook Add-in setup has not been completed.");
                }
                serviceAccess.Close();
            }
            catch (Exception ex)
            {
                LogFileEntry logFileEntry = new LogFileEntry();
                logFileEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logFileEntry.ExceptionName = ex.GetType().Name;
                        logFileEntry.ExceptionMessage = ex.Message;
                        logFileEntry.StackTrace = ex.StackTrace;
                    }
                    finally
                    {
                    }
                }
                else
                {
                    logFileEntry.ExceptionName = "Exception object is null";
                }
                logFileEntry.CustomMessage = "Caused during OpenContactProfile Ribbon";
                LogFile.WriteToLogFile(logFileEntry);
            }
            finally
            {
                // Same reverse-order release as the other profile handlers, covering objects held
                // when an exception broke the loop.
                if (null != userProperty)
                {
                    Marshal.ReleaseComObject(userProperty);
                    userProperty = null;
                }
                if (null != userProperties)
                {
                    Marshal.ReleaseComObject(userProperties);
                    userProperties = null;
                }
                if (null != mailItem)
                {
                    Marshal.ReleaseComObject(mailItem);
                    mailItem = null;
                }
                if (null != sel)
                {
                    Marshal.ReleaseComObject(sel);
                    sel = null;
                }
            }
        }


        /// <summary>
        /// Candidate-only version of OpenCandidateContactProfile: reads ZALDAZO.CandidateID from
        /// each selected mail and tells the user when none carries one.
        /// </summary>
        public void OpenCandidateProfile(IRibbonControl control)
        {
            Microsoft.Office.Interop.Outlook.Selection sel = null;
            MailItem mailItem = null;
            UserProperties userProperties = null;
            UserProperty userProperty = null;

            try
            {
                MSOServiceAccess serviceAccess = new MSOServiceAccess();
                if (serviceAccess.SetupCompleted)
                {
                    //check api credentials
                    if (serviceAccess.VerifyCredentials(true))
                    {
                        if (control.Context is Selection)
                        {
                            List<string> candidateIDs = new List<string>();

                            sel = control.Context as Selection;

                            // Parse only the mail items.
                            for (int i = 1; i <= sel.Count; i++)
                            {
                                if (sel[i] is MailItem)
                                {
                                    mailItem = sel[i];
                                    userProperties = mailItem.UserProperties;
                                    // A missing property gives null and the mail adds nothing; a
                                    // comma list adds one ID per entry.
                                    userProperty = userProperties["ZALDAZO.CandidateID"];
                                    if (userProperty != null)
                                    {
                                        string theList = userProperty.Value;
                                        if (theList.IndexOf(",") > -1)
                                        {
                                            string[] IDs = theList.Split(new char[] { ',' });
                                            foreach (string theId in IDs)
                                            {
                                                string id = theId;
                                                candidateIDs.Add(id);
                                            }
                                        }
                                        else
                                        {
                                            candidateIDs.Add(theList);
                                        }
                                        Marshal.ReleaseComObject(userProperty);
                                        userProperty = null;
                                    }

                                    if (null != mailItem)
                                    {
                                        Marshal.ReleaseComObject(mailItem);
                                        mailItem = null;
                                    }
                                }
                            }

                            //launch web browser with profile
                            if (!string.IsNullOrEmpty(serviceAccess.ApplicationURL))
                            {
                                if (candidateIDs.Count > 0)
                                {
                                    foreach (string id in candidateIDs)
                                    {
                                        string theCandidateID = id;
                                        // check if NUI
                                        string url = serviceAccess.ApplicationURL.ToLower();
                                        bool isNUI = url.IndexOf("nui", StringComparison.OrdinalIgnoreCase) >= 0;
                                        if (isNUI)
                                        {
                                            // Cut at the first "login" and extended with the
                                            // candidate profile path, as in the combined handler.
                                            url = url.Substring(0, url.IndexOf("login")) + "candidate/profile/";
                                            string qryString = string.Format("{0}", theCandidateID);
                                            System.Diagnostics.Process.Start(url + qryString);
                                        }
                                        else
                                        {
                                            url = url.Substring(0, url.IndexOf("public")) + "modules/candidates/__candidatesummary.aspx?";
                                            string qryString = string.Format("CandidateID={0}", theCandidateID);
                                            System.Diagnostics.Process.Start(url + qryString);
                                        }
                                    }
                                }
                                else
                                {
                                    // Shown only when a URL is configured and no selected mail had
                                    // a candidate ID.
                                    MessageBox.Show("No candidate profile linked to this e-mail.");
                                }
                            }
                        }
                    } //if (serviceAccess.VerifyCredentials())
                }
                else
                {
                    MessageBox.Show("Rentarel Outlook Add-in setup has not been completed.");
                }
                serviceAccess.Close();
            }
            catch (Exception ex)
            {
                LogFileEntry logFileEntry = new LogFileEntry();
                logFileEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logFileEntry.ExceptionName = ex.GetType().Name;
                        logFileEntry.ExceptionMessage = ex.Message;
                        logFileEntry.StackTrace = ex.StackTrace;
                    }
                    finally
                    {
                    }
                }
                else
                {
                    logFileEntry.ExceptionName = "Exception object is null";
                }
                logFileEntry.CustomMessage = "Caused during OpenCandidateProfile Ribbon";
                LogFile.WriteToLogFile(logFileEntry);
            }
            finally
            {
                // Releases in reverse order, covering references still held when the loop was
                // interrupted.
                if (null != userProperty)
                {
                    Marshal.ReleaseComObject(userProperty);
                    userProperty = null;
                }
                if (null != userProperties)
                {
                    Marshal.ReleaseComObject(userProperties);
                    userProperties = null;
                }
                if (null != mailItem)
                {
                    Marshal.ReleaseComObject(mailItem);
                    mailItem = null;
                }
                if (null != sel)
                {
                    Marshal.ReleaseComObject(sel);
                    sel = null;
                }
            }
        }

        /// <summary>
        /// Gathers the raw candidate and contact ID values of the selected mails into two
        /// comma-separated strings and opens one schedule entry page. Unlike the profile handlers
        /// it does not split values and opens a single page, not one per ID.
        /// </summary>
        public void CreateZALDAZOSchedule(IRibbonControl control)
        {
            Microsoft.Office.Interop.Outlook.Selection sel = null;
            MailItem mailItem = null;
            UserProperties userProperties = null;
            UserProperty userProperty = null;
            try
            {
                MSOServiceAccess serviceAccess = new MSOServiceAccess();
                if (serviceAccess.SetupCompleted)
                {
                    //check api credentials
                    if (serviceAccess.VerifyCredentials(true))
                    {
                        if (control.Context is Selection)
                        {
                            // Strings, not lists, because the values are sent together in one
                            // query string rather than one page each.
                            string candidateIDs = string.Empty;
                            string contactIDs = string.Empty;

                            sel = control.Context as Selection;

                            // Parse only the mail items.
                            for (int i = 1; i <= sel.Count; i++)
                            {
                                if (sel[i] is MailItem)
                                {
                                    mailItem = sel[i];
                                    userProperties = mailItem.UserProperties;

                                    userProperty = userProperties["ZALDAZO.CandidateID"];
                                    if (userProperty != null)
                                    {
                                        // Each value is appended with a trailing comma, so a
                                        // stored comma list passes through as it is: mails holding
                                        // "12" and "34,56" give "12,34,56,".
                                        candidateIDs = candidateIDs + userProperty.Value + ",";
                                        Marshal.ReleaseComObject(userProperty);
                                        userProperty = null;
                                    }

                                    userProperty = userProperties["ZALDAZO.ContactID"];
                                    if (userProperty != null)
                                    {
                                        // Contact IDs follow the same append-with-comma rule as
                                        // candidate IDs.
                                        contactIDs = contactIDs + userProperty.Value + ",";
                                        Marshal.ReleaseComObject(userProperty);
                                        userProperty = null;
                                    }

                                    if (null != mailItem)
                                    {
                                        Marshal.ReleaseComObject(mailItem);
                                        mailItem = null;
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(candidateIDs))
                            {
                                // Cuts at the last comma to drop the trailing one: "12,34,56,"
                                // becomes "12,34,56". When no mail had the property the string
                                // stays empty and this step is skipped, since LastIndexOf would
                                // return -1.
                                candidateIDs = candidateIDs.Substring(0, candidateIDs.LastIndexOf(","));
                            }
                            if (!string.IsNullOrEmpty(contactIDs))
                            {
                                contactIDs = contactIDs.Substring(0, contactIDs.LastIndexOf(","));
                            }

                            //launch RUA or web browser with profile
                            if (!string.IsNullOrEmpty(serviceAccess.ApplicationURL))
                            {
                                // check if NUI
                                string url = serviceAccess.ApplicationURL.ToLower();
                                bool isNUI = url.IndexOf("nui", StringComparison.OrdinalIgnoreCase) >= 0;
                                if (isNUI)
                                {
                                    // For NUI addresses the gathered IDs are not used; the page
                                    // opened is the profile page with the RUA section, cut at the
                                    // first "login" as in the profile handlers.
                                    url = url.Substring(0, url.IndexOf("login")) + "my-profile?section=RUA";
                                    System.Diagnostics.Process.Start(url);
                                }
                                else
                                {
                                    url = url.Substring(0, url.IndexOf("public")) + "modules/_common/scheduleentry.aspx?";
                                    // Both lists go unescaped into the query; a kind with no IDs
                                    // still sends its key with an empty value, such as
                                    // "ContactID=".
                                    string qryString = string.Format("FromOutlookPlugin=true&CandidateID={0}&ContactID={1}", candidateIDs, contactIDs);
                                    System.Diagnostics.Process.Start(url + qryString);
                                }
                            }
                        }
                    } //if (serviceAccess.VerifyCredentials())
                }
                else
                {
                    MessageBox.Show("Rentarel Outlook Add-in setup has not been completed.");
                }
                serviceAccess.Close();
            }
            catch (Exception ex)
            {
                LogFileEntry logFileEntry = new LogFileEntry();
                logFileEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logFileEntry.ExceptionName = ex.GetType().Name;
                        logFileEntry.ExceptionMessage = ex.Message;
                        logFileEntry.StackTrace = ex.StackTrace;
                    }
                    finally
                    {
                    }
                }
                else
                {
                    logFileEntry.ExceptionName = "Exception object is null";
                }
                logFileEntry.CustomMessage = "Caused during CreateZALDAZOSchedule Ribbon";
                LogFile.WriteToLogFile(logFileEntry);
            }
            finally
            {
                if (null != userProperty)
                {
                    Marshal.ReleaseComObject(userProperty);
                    userProperty = null;
                }
                if (null != userProperties)
                {
                    Marshal.ReleaseComObject(userProperties);
                    userProperties = null;
                }
                if (null != mailItem)
                {
                    Marshal.ReleaseComObject(mailItem);
                    mailItem = null;
                }
                if (null != sel)
                {
                    Marshal.ReleaseComObject(sel);
                    sel = null;
                }
            }
        }




        /// <summary>
        /// Makes sure each selected mail is categorized through OutlookController, then opens one
        /// sync window for the whole selection, choosing EmailSyncFull when any mail stayed
        /// uncategorized. Being async void, it can return to Office at the first await that has not
        /// completed, while the loop continues afterwards.
        /// </summary>
        public async void SyncEmails(IRibbonControl control)
        {
            try
            {
                MSOServiceAccess serviceAccess = new MSOServiceAccess();
                if (serviceAccess.SetupCompleted)
                {
                    //check api credentials
                    if (serviceAccess.VerifyCredentials(true))
                    {
                        if (control.Context is Selection)
                        {
                            Selection sel = control.Context as Selection;

                            MailItem mailItem = null;
                            RDOSession rdoSession = null;
                            RDOMail rdoMail = null;

                            bool syncAttachments = false;
                            bool useEmailSyncFull = false;

                            // Only these two control IDs request attachment sync; any other
                            // control that calls this method syncs without attachments.
                            if ((control.Id == "SynchronizeMailItemWithAttachments") || (control.Id == "SynchronizeMultipleItemsWithAttachments"))
                            {
                                syncAttachments = true;
                            }

                            // Counts mail items only; other item types are skipped, and if no mail
                            // remains the user is told no valid e-mails were selected.
                            int attachedMailCount = 0;

                            for (int i = 1; i <= sel.Count; i++)
                            {
                                try
                                {
                                    if (sel[i] is MailItem)
                                    {
                                        mailItem = sel[i] as MailItem;
                                        // A new RDO session is created for every mail and given
                                        // the add-in's MAPI object through MAPIOBJECT, so
                                        // Redemption works on Outlook's logged-on session;
                                        // GetMessageFromID then opens the same message by its
                                        // EntryID.
                                        rdoSession = (RDOSession)System.Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("29AB7A12-B531-450E-8F7A-EA94C2F3C05F")));
                                        rdoSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;
                                        rdoMail = rdoSession.GetMessageFromID(mailItem.EntryID);

                                        if (!OutlookController.RDOIsMailCategorized(rdoMail))
                                        {
                                            // RDOCategorizeEmail runs on a thread-pool thread
                                            // through Task.Run and is awaited, so mails are
                                            // categorized one after another. The outcome is read
                                            // by calling RDOIsMailCategorized again, not from a
                                            // return value.
                                            Action methodToExecute = delegate ()
                                            {
                                                OutlookController.RDOCategorizeEmail(rdoMail);
                                            };

                                            await Task.Run(methodToExecute);

                                            if (!OutlookController.RDOIsMailCategorized(rdoMail))
                                            {
                                                // One mail that stays uncategorized switches the
                                                // whole batch to EmailSyncFull; the flag is not
                                                // reset for later mails.
                                                useEmailSyncFull = true;
                                            }
                                        }
                                        // Counted whether or not categorizing was needed, so
                                        // already categorized mails still go to the sync window.
                                        attachedMailCount++;
                                    }
                                }
                                finally
                                {
                                    // Runs each iteration, also after an exception, releasing
                                    // mail, message and session; the exception still leaves the
                                    // loop and the outer catch logs it, so later mails are not
                                    // processed.
                                    if (null != mailItem)
                                    {
                                        Marshal.ReleaseComObject(mailItem);
                                        mailItem = null;
                                    }

                                    if (null != rdoMail)
                                    {
                                        Marshal.ReleaseComObject(rdoMail);
                                        rdoMail = null;
                                    }
                                    if (null != rdoSession)
                                    {
                                        Marshal.ReleaseComObject(rdoSession);
                                        rdoSession = null;
                                    }
                                }
                            }

                            if (attachedMailCount > 0)
                            {
                                // The Selection is passed on instead of a list of IDs, and
                                // OpenSyncEmailWindow walks it again. After an await this may run
                                // on another thread, which is why that method checks the
                                // dispatcher thread.
                                OpenSyncEmailWindow(sel, syncAttachments, useEmailSyncFull);
                            }
                            else
                            {
                                MessageBox.Show("No valid e-mails selected.");
                            }
                        }
                    } //if (serviceAccess.VerifyCredentials())
                }
                else
                {
                    MessageBox.Show("Rentarel Outlook Add-in setup has not been completed.");
                }
                serviceAccess.Close();
            }
            catch (Exception ex)
            {
                LogFileEntry logFileEntry = new LogFileEntry();
                logFileEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logFileEntry.ExceptionName = ex.GetType().Name;
                        logFileEntry.ExceptionMessage = ex.Message;
                        logFileEntry.StackTrace = ex.StackTrace;
                    }
                    finally
                    {
                    }
                }
                else
                {
                    logFileEntry.ExceptionName = "Exception object is null";
                }
                logFileEntry.CustomMessage = "Caused during SyncEmails Ribbon";
                LogFile.WriteToLogFile(logFileEntry);
            }
        }

        /// <summary>
        /// Matches OpenSyncEmailWindow's signature so the call can be resent through
        /// Dispatcher.Invoke with the same three arguments.
        /// </summary>
        public delegate void OpenSyncEmailWindowDelegate(Selection sel, bool syncAttachments, bool useEmailSyncFull);

        /// <summary>
        /// WPF windows have to be created on the add-in's dispatcher thread. Called from any other
        /// thread, this method re-invokes itself through Globals.ThisAddIn.Dispatcher.Invoke, which
        /// waits for the second call; that call takes the first branch.
        /// </summary>
        public void OpenSyncEmailWindow(Selection sel, bool syncAttachments, bool useEmailSyncFull)
        {
            try
            {
                if (Globals.ThisAddIn.Dispatcher.Thread == Thread.CurrentThread)
                {
                    // EntryIDs rather than items are handed on, so the windows hold no Outlook
                    // item references. Each item is released right after its ID is read, and the
                    // order follows the selection from 1 to Count.
                    List<string> idsToSync = new List<string>();

                    MailItem mailItem = null;
                    for (int i = 1; i <= sel.Count; i++)
                    {
                        if (sel[i] is MailItem)
                        {
                            mailItem = sel[i] as MailItem;
                            idsToSync.Add(mailItem.EntryID);
                            Marshal.ReleaseComObject(mailItem);
                            mailItem = null;
                        }
                    }

                    if (useEmailSyncFull)
                    {
                        // EmailSyncFull receives the same ID list and attachment flag as
                        // EmailSync; only the window type differs between the two branches.
                        EmailSyncFull emailSyncFull = new EmailSyncFull(idsToSync, syncAttachments);
                        IntPtr hwnd = new IntPtr(0);
                        Object thisWindow = Globals.ThisAddIn.Application.ActiveWindow();
                        if (thisWindow != null)
                        {
                            IOleWindow win = thisWindow as IOleWindow;
                            if (win != null)
                            {
                                win.GetWindow(out hwnd);
                            }
                        }

                        if (hwnd != IntPtr.Zero)
                        {
                            WindowInteropHelper helper = new WindowInteropHelper(emailSyncFull);
                            helper.Owner = hwnd;
                            emailSyncFull.ShowInTaskbar = false;
                            // Modeless, so the method returns and the Dispatcher.Invoke caller
                            // resumes while the sync window stays open.
                            emailSyncFull.Show();
                        }
                    }
                    else
                    {
                        EmailSync mySyncEmailWindow = new EmailSync(idsToSync, syncAttachments);
                        IntPtr hwnd = new IntPtr(0);
                        Object thisWindow = Globals.ThisAddIn.Application.ActiveWindow();
                        if (thisWindow != null)
                        {
                            IOleWindow win = thisWindow as IOleWindow;
                            if (win != null)
                            {
                                win.GetWindow(out hwnd);
                            }
                        }

                        if (hwnd != IntPtr.Zero)
                        {
                            WindowInteropHelper helper = new WindowInteropHelper(mySyncEmailWindow);
                            helper.Owner = hwnd;
                            mySyncEmailWindow.ShowInTaskbar = false;
                            mySyncEmailWindow.Show();
                        }
                    }
                }
                else
                {
                    // Invoke is synchronous, so a failure inside the re-entered call is logged by
                    // that call's own catch.
                    OpenSyncEmailWindowDelegate d = new OpenSyncEmailWindowDelegate(OpenSyncEmailWindow);
                    Globals.ThisAddIn.Dispatcher.Invoke(d, sel, syncAttachments, useEmailSyncFull);
                }
            }
            catch (Exception ex)
            {
                LogFileEntry logFileEntry = new LogFileEntry();
                logFileEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logFileEntry.ExceptionName = ex.GetType().Name;
                        logFileEntry.ExceptionMessage = ex.Message;
                        logFileEntry.StackTrace = ex.StackTrace;
                    }
                    finally {
                    }
                }
                else
                {
                    logFileEntry.ExceptionName = "Exception object is null";
                }
                logFileEntry.CustomMessage = "Caused during OpenSyncEmailWindow Ribbon";
                LogFile.WriteToLogFile(logFileEntry);
            }
        }


        /// <summary>
        /// Copies the selected attachments into a new mail placed in Deleted Items and opens
        /// AttachmentParser with that mail's EntryID. Any context other than an attachment
        /// selection, explorer or inspector leaves sel null, and the method ends without a message.
        /// </summary>
        public void ParseAttachment(IRibbonControl control)
        {
            AttachmentSelection sel = null;
            Explorer explorer = null;

            Outlook.Application app = Globals.ThisAddIn.Application;
            // The MAPI namespace is taken before the try, so a failure here escapes this method's
            // catch; once obtained, it is released in the finally.
            Outlook.NameSpace ns = app.GetNamespace("MAPI");
            Outlook.Folder deletedItems = null;
            Outlook.Items items = null;
            Outlook.MailItem binMessage = null;
            Outlook.MailItem message = null;
            Outlook.Attachments attachments = null;
            Outlook.Inspector inspector = null;

            try
            {
                MSOServiceAccess serviceAccess = new MSOServiceAccess();
                if (serviceAccess.SetupCompleted)
                {
                    //check api credentials
                    if (serviceAccess.VerifyCredentials(true))
                    {

                        // An attachment selection in the context is used directly; otherwise the
                        // attachment selection of the explorer or inspector hosting the button is
                        // used.
                        if (control.Context is AttachmentSelection)
                        {
                            sel = control.Context as AttachmentSelection;
                        }
                        else if (control.Context is Explorer)
                        {
                            explorer = control.Context as Explorer;
                            sel = explorer.AttachmentSelection;
                        }
                        else if (control.Context is Inspector)
                        {
                            inspector = control.Context as Inspector;
                            sel = inspector.AttachmentSelection;
                        }

                        if (sel != null)
                        {
                            // A new mail is created through the Deleted Items folder's Items
                            // collection and moved into that folder. The item returned by Move is
                            // the one filled and saved, and the original reference is kept only to
                            // be released.
                            deletedItems = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderDeletedItems) as Outlook.Folder;
                            items = deletedItems.Items;
                            message = items.Add(Outlook.OlItemType.olMailItem) as Outlook.MailItem;

                            binMessage = message.Move(deletedItems) as Outlook.MailItem;

                            // The folder string is passed to GetAttachmentTempPath, which
                            // normalises it with GetFullPath and ensures a trailing separator
                            // before joining the file name.
                            string tmpFolder = System.IO.Path.GetTempPath() + @"\";

                            attachments = binMessage.Attachments;
                            for (int i = 1; i <= sel.Count; i++)
                            {
                                // Null entries in the selection are skipped rather than stopping
                                // the copy.
                                if (sel[i] != null)
                                {
                                    Attachment att = null;
                                    Attachment attBinAdd = null;

                                    try
                                    {
                                        att = sel[i];
                                        // Each attachment is written to the temp folder under its
                                        // own file name, added to the new mail by value so the
                                        // message stores its own copy, and the temp file is
                                        // deleted. GetAttachmentTempPath throws IOException for
                                        // names that do not resolve inside the folder; that ends
                                        // the loop and is logged.
                                        string attPath = GetAttachmentTempPath(tmpFolder, att.FileName);
                                        att.SaveAsFile(attPath);
                                        attBinAdd = attachments.Add(attPath, Outlook.OlAttachmentType.olByValue, Type.Missing, Type.Missing);
                                        File.Delete(attPath);
                                    }
                                    finally
                                    {
                                        // Released every iteration, even after a throw, so
                                        // attachment wrappers do not pile up across a large
                                        // selection.
                                        if (null != att)
                                        {
                                            Marshal.ReleaseComObject(att);
                                            att = null;
                                        }
                                        if (null != attBinAdd)
                                        {
                                            Marshal.ReleaseComObject(attBinAdd);
                                            attBinAdd = null;
                                        }
                                    }
                                }
                            }

                            // Marked read, then saved with every attachment in place, so the
                            // EntryID handed on identifies the stored message.
                            binMessage.UnRead = false;
                            binMessage.Save();

                            // The window gets only the EntryID; this method keeps no reference to
                            // the message once its finally block has run.
                            AttachmentParser attachmentParser = new AttachmentParser(binMessage.EntryID);

                            IntPtr hwnd = new IntPtr(0);
                            Object thisWindow = Globals.ThisAddIn.Application.ActiveWindow();
                            if (thisWindow != null)
                            {
                                IOleWindow win = thisWindow as IOleWindow;
                                if (win != null)
                                {
                                    win.GetWindow(out hwnd);
                                }
                            }
                            if (hwnd != IntPtr.Zero)
                            {
                                WindowInteropHelper helper = new WindowInteropHelper(attachmentParser);
                                helper.Owner = hwnd;
                                attachmentParser.ShowInTaskbar = false;
                                attachmentParser.Show();
                            }
                        }
                    } //if (serviceAccess.VerifyCredentials())
                }
                else
                {
                    MessageBox.Show("Rentarel Outlook Add-in setup has not been completed.");
                }
                serviceAccess.Close();
            }
            catch (Exception ex)
            {
                LogFileEntry logFileEntry = new LogFileEntry();
                logFileEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logFileEntry.ExceptionName = ex.GetType().Name;
                        logFileEntry.ExceptionMessage = ex.Message;
                        logFileEntry.StackTrace = ex.StackTrace;
                    }
                    finally
                    {
                    }
                }
                else
                {
                    logFileEntry.ExceptionName = "Exception object is null";
                }
                logFileEntry.CustomMessage = "Caused during ParseAttachment Ribbon";
                LogFile.WriteToLogFile(logFileEntry);
            }
            finally
            {
                // Releases the created and moved messages, the folder objects, the selection and
                // its host window, and the namespace last.
                if (null != message)
                {
                    Marshal.ReleaseComObject(message);
                    message = null;
                }
                if (null != attachments)
                {
                    Marshal.ReleaseComObject(attachments);
                    attachments = null;
                }
                if (null != binMessage)
                {
                    Marshal.ReleaseComObject(binMessage);
                    binMessage = null;
                }
                if (null != items)
                {
                    Marshal.ReleaseComObject(items);
                    items = null;
                }
                if (null != deletedItems)
                {
                    Marshal.ReleaseComObject(deletedItems);
                    deletedItems = null;
                }
                if (null != sel)
                {
                    Marshal.ReleaseComObject(sel);
                    sel = null;
                }
                if (null != inspector)
                {
                    Marshal.ReleaseComObject(inspector);
                    inspector = null;
                }
                if (null != explorer)
                {
                    Marshal.ReleaseComObject(explorer);
                    explorer = null;
                }
                if (null != ns)
                {
                    Marshal.ReleaseComObject(ns);
                    ns = null;
                }
            }
        }



        /// <summary>
        /// Like ParseAttachment it copies the selected attachments into a new mail in Deleted
        /// Items. It also copies every user property from the mail that owns the first attachment
        /// and checks whether that mail is categorized. AttachmentUploader then receives the new
        /// EntryID and that flag.
        /// </summary>
        public void UploadAttachment(IRibbonControl control)
        {
            AttachmentSelection sel = null;
            Explorer explorer = null;
            MailItem mailItem = null;
            Attachment attItem = null;
            Attachments attachments = null;

            Outlook.Application app = Globals.ThisAddIn.Application;
            Outlook.NameSpace ns = app.GetNamespace("MAPI");
            Outlook.Folder deletedItems = null;
            Outlook.Items items = null;
            Outlook.MailItem binMessage = null;
            Outlook.MailItem message = null;

            UserProperties userPropertiesMailItem = null;
            UserProperties userPropertiesBinMessage = null;
            UserProperty userPropertyMailItem = null;
            UserProperty userPropertyBinMessage = null;

            Inspector inspector = null;

            RDOSession rdoSession = null;
            RDOMail rdoMail = null;

            try
            {
                MSOServiceAccess serviceAccess = new MSOServiceAccess();
                if (serviceAccess.SetupCompleted)
                {
                    //check api credentials
                    if (serviceAccess.VerifyCredentials(true))
                    {

                        if (control.Context is AttachmentSelection)
                        {
                            sel = control.Context as AttachmentSelection;
                        }
                        else if (control.Context is Explorer)
                        {
                            explorer = control.Context as Explorer;
                            sel = explorer.AttachmentSelection;
                        }
                        else if (control.Context is Inspector)
                        {
                            inspector = control.Context as Inspector;
                            sel = inspector.AttachmentSelection;
                        }

                        if (sel != null)
                        {
                            bool isCategorized = false;

                            // Creates the COM class registered under this CLSID as an RDOSession
                            // and attaches it to the add-in's MAPI object, as in SyncEmails.
                            rdoSession = (RDOSession)System.Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("29AB7A12-B531-450E-8F7A-EA94C2F3C05F")));
                            rdoSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;

                            // Only the first attachment's Parent is read, so that mail supplies
                            // the categorized flag and the properties for the whole selection.
                            // When the parent is not a MailItem, mailItem is null, reading EntryID
                            // throws and the catch logs it.
                            attItem = sel[1];
                            mailItem = attItem.Parent as MailItem;

                            rdoMail = rdoSession.GetMessageFromID(mailItem.EntryID, Type.Missing, Type.Missing);
                            // Only checks categorization; unlike SyncEmails this handler does not
                            // categorize the mail, it passes the result on.
                            if (OutlookController.RDOIsMailCategorized(rdoMail))
                            {
                                isCategorized = true;
                            }

                            deletedItems = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderDeletedItems) as Outlook.Folder;
                            items = deletedItems.Items;
                            message = items.Add(Outlook.OlItemType.olMailItem) as Outlook.MailItem;

                            // Same create-then-move step as in ParseAttachment, leaving the
                            // working copy in Deleted Items.
                            binMessage = message.Move(deletedItems) as Outlook.MailItem;

                            string tmpFolder = System.IO.Path.GetTempPath() + @"\";

                            attachments = binMessage.Attachments;
                            for (int i = 1; i <= sel.Count; i++)
                            {
                                if (sel[i] != null)
                                {
                                    Attachment att = null;
                                    Attachment attBinAdd = null;

                                    try
                                    {
                                        att = sel[i];
                                        // Each attachment goes through the temp folder exactly as
                                        // in ParseAttachment, with the temp file deleted right
                                        // after the copy is added.
                                        string attPath = GetAttachmentTempPath(tmpFolder, att.FileName);
                                        att.SaveAsFile(attPath);
                                        attBinAdd = attachments.Add(attPath, Outlook.OlAttachmentType.olByValue, Type.Missing, Type.Missing);
                                        File.Delete(attPath);
                                    }
                                    finally
                                    {
                                        if (null != att)
                                        {
                                            Marshal.ReleaseComObject(att);
                                            att = null;
                                        }
                                        if (null != attBinAdd)
                                        {
                                            Marshal.ReleaseComObject(attBinAdd);
                                            attBinAdd = null;
                                        }
                                    }
                                }
                            }

                            //copy custom properties between mail items
                            userPropertiesMailItem = mailItem.UserProperties;
                            // Any ZALDAZO.CandidateID or ZALDAZO.ContactID value the source mail
                            // holds travels to the copy through this loop.
                            userPropertiesBinMessage = binMessage.UserProperties;
                            for (int i = 1; i <= userPropertiesMailItem.Count; i++)
                            {
                                try
                                {
                                    // Reset before each fetch so that, if fetching throws, the
                                    // finally does not release the previous iteration's object
                                    // again.
                                    userPropertyMailItem = null;
                                    userPropertyMailItem = userPropertiesMailItem[i];
                                    userPropertyBinMessage = null;
                                    // Each property is added by name and type with
                                    // AddToFolderFields true, so Deleted Items also gets a
                                    // matching folder field, then receives the source value.
                                    userPropertyBinMessage = userPropertiesBinMessage.Add(userPropertyMailItem.Name, userPropertyMailItem.Type, true);
                                    userPropertyBinMessage.Value = userPropertyMailItem.Value;
                                }
                                finally
                                {
                                    if (null != userPropertyMailItem)
                                    {
                                        Marshal.ReleaseComObject(userPropertyMailItem);
                                        userPropertyMailItem = null;
                                    }
                                    if (null != userPropertyBinMessage)
                                    {
                                        Marshal.ReleaseComObject(userPropertyBinMessage);
                                        userPropertyBinMessage = null;
                                    }
                                }
                            }

                            // Saved once, after attachments and properties are both in place; the
                            // UnRead flag is left unchanged here.
                            binMessage.Save();
                            
                            AttachmentUploader attUploader = new AttachmentUploader(binMessage.EntryID, isCategorized);

                            IntPtr hwnd = new IntPtr(0);
                            Object thisWindow = Globals.ThisAddIn.Application.ActiveWindow();
                            if (thisWindow != null)
                            {
                                IOleWindow win = thisWindow as IOleWindow;
                                if (win != null)
                                {
                                    win.GetWindow(out hwnd);
                                }
                            }
                            if (hwnd != IntPtr.Zero)
                            {
                                WindowInteropHelper helper = new WindowInteropHelper(attUploader);
                                helper.Owner = hwnd;
                                attUploader.ShowInTaskbar = false;
                                attUploader.Show();
                            }
                        }
                    } //if (serviceAccess.VerifyCredentials())
                }
                else
                {
                    MessageBox.Show("Rentarel Outlook Add-in setup has not been completed.");
                }
                serviceAccess.Close();
            }
            catch (Exception ex)
            {
                LogFileEntry logFileEntry = new LogFileEntry();
                logFileEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logFileEntry.ExceptionName = ex.GetType().Name;
                        logFileEntry.ExceptionMessage = ex.Message;
                        logFileEntry.StackTrace = ex.StackTrace;
                    }
                    finally
                    {
                    }
                }
                else
                {
                    logFileEntry.ExceptionName = "Exception object is null";
                }
                logFileEntry.CustomMessage = "Caused during UploadAttachment Ribbon";
                LogFile.WriteToLogFile(logFileEntry);
            }
            finally
            {
                // Releases everything still held: the property objects first, then messages and
                // folders, the source mail and attachment, the selection and its host, the RDO
                // message before its session, and the namespace last.
                if (null != userPropertyMailItem)
                {
                    Marshal.ReleaseComObject(userPropertyMailItem);
                    userPropertyMailItem = null;
                }
                if (null != userPropertyBinMessage)
                {
                    Marshal.ReleaseComObject(userPropertyBinMessage);
                    userPropertyBinMessage = null;
                }
                if (null != userPropertiesMailItem)
                {
                    Marshal.ReleaseComObject(userPropertiesMailItem);
                    userPropertiesMailItem = null;
                }
                if (null != userPropertiesBinMessage)
                {
                    Marshal.ReleaseComObject(userPropertiesBinMessage);
                    userPropertiesBinMessage = null;
                }
                if (null != message)
                {
                    Marshal.ReleaseComObject(message);
                    message = null;
                }
                if (null != attachments)
                {
                    Marshal.ReleaseComObject(attachments);
                    attachments = null;
                }
                if (null != binMessage)
                {
                    Marshal.ReleaseComObject(binMessage);
                    binMessage = null;
                }
                if (null != items)
                {
                    Marshal.ReleaseComObject(items);
                    items = null;
                }
                if (null != deletedItems)
                {
                    Marshal.ReleaseComObject(deletedItems);
                    deletedItems = null;
                }
                if (null != mailItem)
                {
                    Marshal.ReleaseComObject(mailItem);
                    mailItem = null;
                }
                if (null != attItem)
                {
                    Marshal.ReleaseComObject(attItem);
                    attItem = null;
                }
                if (null != sel)
                {
                    Marshal.ReleaseComObject(sel);
                    sel = null;
                }
                if (null != inspector)
                {
                    Marshal.ReleaseComObject(inspector);
                    inspector = null;
                }
                if (null != explorer)
                {
                    Marshal.ReleaseComObject(explorer);
                    explorer = null;
                }
                if (null != rdoMail)
                {
                    Marshal.ReleaseComObject(rdoMail);
                    rdoMail = null;
                }
                if (null != rdoSession)
                {
                    Marshal.ReleaseComObject(rdoSession);
                    rdoSession = null;
                }
                if (null != ns)
                {
                    Marshal.ReleaseComObject(ns);
                    ns = null;
                }
            }
        }



        /// <summary>
        /// Same copy-to-Deleted-Items flow as ParseAttachment, handing the EntryID to
        /// AttachmentParserJob. When no attachment selection can be found it writes a log entry
        /// naming the context's COM type instead of ending silently.
        /// </summary>
        public void ParseAttachmentJob(IRibbonControl control)
        {
            AttachmentSelection sel = null;
            Explorer explorer = null;

            Outlook.Application app = Globals.ThisAddIn.Application;
            Outlook.NameSpace ns = app.GetNamespace("MAPI");
            Outlook.Folder deletedItems = null;
            Outlook.Items items = null;
            Outlook.MailItem binMessage = null;
            Outlook.MailItem message = null;
            Outlook.Attachments attachments = null;

            Outlook.Inspector inspector = null;

            try
            {
                MSOServiceAccess serviceAccess = new MSOServiceAccess();
                if (serviceAccess.SetupCompleted)
                {
                    //check api credentials
                    if (serviceAccess.VerifyCredentials(true))
                    {

                        if (control.Context is AttachmentSelection)
                        {
                            sel = control.Context as AttachmentSelection;
                        }
                        else if (control.Context is Explorer)
                        {
                            explorer = control.Context as Explorer;
                            sel = explorer.AttachmentSelection;
                        }
                        else if (control.Context is Inspector)
                        {
                            inspector = control.Context as Inspector;
                            sel = inspector.AttachmentSelection;
                        }

                        // ComHelper.GetTypeName reports the COM type of control.Context; it goes
                        // to debug output and, when sel is null, into the log entry below.
                        string contextTypeName = ComHelper.GetTypeName(control.Context);
                        Debug.WriteLine(contextTypeName);

                        if (sel != null)
                        {
                            deletedItems = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderDeletedItems) as Outlook.Folder;
                            items = deletedItems.Items;
                            message = items.Add(Outlook.OlItemType.olMailItem) as Outlook.MailItem;
                            binMessage = message.Move(deletedItems) as Outlook.MailItem;

                            string tmpFolder = System.IO.Path.GetTempPath() + @"\";

                            attachments = binMessage.Attachments;
                            for (int i = 1; i <= sel.Count; i++)
                            {
                                if (sel[i] != null)
                                {
                                    Attachment att = null;
                                    Attachment attBinAdd = null;

                                    try
                                    {
                                        att = sel[i];
                                        string attPath = GetAttachmentTempPath(tmpFolder, att.FileName);
                                        att.SaveAsFile(attPath);
                                        attBinAdd = attachments.Add(attPath, Outlook.OlAttachmentType.olByValue, Type.Missing, Type.Missing);
                                        File.Delete(attPath);
                                    }
                                    finally
                                    {
                                        if (null != att)
                                        {
                                            Marshal.ReleaseComObject(att);
                                            att = null;
                                        }
                                        if (null != attBinAdd)
                                        {
                                            Marshal.ReleaseComObject(attBinAdd);
                                            attBinAdd = null;
                                        }
                                    }
                                }
                            }

                            binMessage.UnRead = false;
                            binMessage.Save();

                            // ShowActivated true lets the parser window take focus when it opens.
                            AttachmentParserJob attachmentParser = new AttachmentParserJob(binMessage.EntryID);
                            attachmentParser.ShowActivated = true;
                            IntPtr hwnd = new IntPtr(0);
                            Object thisWindow = Globals.ThisAddIn.Application.ActiveWindow();
                            if (thisWindow != null)
                            {
                                IOleWindow win = thisWindow as IOleWindow;
                                if (win != null)
                                {
                                    win.GetWindow(out hwnd);
                                }
                            }
                            if (hwnd != IntPtr.Zero)
                            {
                                WindowInteropHelper helper = new WindowInteropHelper(attachmentParser);
                                helper.Owner = hwnd;
                                attachmentParser.ShowInTaskbar = false;
                                attachmentParser.Show();
                            }
                        }
                        else
                        {
                            // A log entry marked "Debug" with CustomMessage "sel is null" and the
                            // context's type name placed in StackTrace, so contexts that yield no
                            // attachment selection can be identified from the log file.
                            LogFileEntry logFileEntry = new LogFileEntry();
                            logFileEntry.Date = DateTime.Now;
                            logFileEntry.ExceptionName = "Debug";
                            logFileEntry.ExceptionMessage = "Debug";
                            logFileEntry.CustomMessage = "sel is null";
                            logFileEntry.StackTrace = contextTypeName;
                            LogFile.WriteToLogFile(logFileEntry);
                        }
                    } //if (serviceAccess.VerifyCredentials())
                }
                else
                {
                    MessageBox.Show("Rentarel Outlook Add-in setup has not been completed.");
                }
                serviceAccess.Close();
            }
            catch (Exception ex)
            {
                LogFileEntry logFileEntry = new LogFileEntry();
                logFileEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logFileEntry.ExceptionName = ex.GetType().Name;
                        logFileEntry.ExceptionMessage = ex.Message;
                        logFileEntry.StackTrace = ex.StackTrace;
                    }
                    finally
                    {
                    }
                }
                else
                {
                    logFileEntry.ExceptionName = "Exception object is null";
                }
                logFileEntry.CustomMessage = "Caused during ParseAttachmentFull Ribbon";
                LogFile.WriteToLogFile(logFileEntry);
            }
            finally
            {
                // Releases the attachments collection before the messages, then folders,
                // selection, host window and namespace.
                if (null != attachments)
                {
                    Marshal.ReleaseComObject(attachments);
                    attachments = null;
                }
                if (null != message)
                {
                    Marshal.ReleaseComObject(message);
                    message = null;
                }
                if (null != binMessage)
                {
                    Marshal.ReleaseComObject(binMessage);
                    binMessage = null;
                }
                if (null != items)
                {
                    Marshal.ReleaseComObject(items);
                    items = null;
                }
                if (null != deletedItems)
                {
                    Marshal.ReleaseComObject(deletedItems);
                    deletedItems = null;
                }
                if (null != sel)
                {
                    Marshal.ReleaseComObject(sel);
                    sel = null;
                }
                if (null != inspector)
                {
                    Marshal.ReleaseComObject(inspector);
                    inspector = null;
                }
                if (null != explorer)
                {
                    Marshal.ReleaseComObject(explorer);
                    explorer = null;
                }                
                if (null != ns)
                {
                    Marshal.ReleaseComObject(ns);
                    ns = null;
                }
            }
        }




        /// <summary>
        /// Same flow as ParseAttachmentJob, including the debug log entry for contexts without an
        /// attachment selection. The only difference is that the EntryID goes to
        /// AttachmentParserFull.
        /// </summary>
        public void ParseAttachmentFull(IRibbonControl control)
        {
            AttachmentSelection sel = null;
            Explorer explorer = null;

            Outlook.Application app = Globals.ThisAddIn.Application;
            Outlook.NameSpace ns = app.GetNamespace("MAPI");
            Outlook.Folder deletedItems = null;
            Outlook.Items items = null;
            Outlook.MailItem binMessage = null;
            Outlook.MailItem message = null;
            Outlook.Attachments attachments = null;

            Outlook.Inspector inspector = null;

            try
            {
                MSOServiceAccess serviceAccess = new MSOServiceAccess();
                if (serviceAccess.SetupCompleted)
                {
                    //check api credentials
                    if (serviceAccess.VerifyCredentials(true))
                    {

                        if (control.Context is AttachmentSelection)
                        {
                            sel = control.Context as AttachmentSelection;
                        }
                        else if (control.Context is Explorer)
                        {
                            explorer = control.Context as Explorer;
                            sel = explorer.AttachmentSelection;
                        }
                        else if (control.Context is Inspector)
                        {
                            inspector = control.Context as Inspector;
                            sel = inspector.AttachmentSelection;
                        }

                        string contextTypeName = ComHelper.GetTypeName(control.Context);
                        Debug.WriteLine(contextTypeName);

                        if (sel != null)
                        {
                            deletedItems = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderDeletedItems) as Outlook.Folder;
                            items = deletedItems.Items;
                            message = items.Add(Outlook.OlItemType.olMailItem) as Outlook.MailItem;
                            // The moved copy is filled with the selected attachments one by one
                            // through the temp folder.
                            binMessage = message.Move(deletedItems) as Outlook.MailItem;

                            string tmpFolder = System.IO.Path.GetTempPath() + @"\";

                            attachments = binMessage.Attachments;
                            for (int i = 1; i <= sel.Count; i++)
                            {
                                if (sel[i] != null)
                                {
                                    Attachment att = null;
                                    Attachment attBinAdd = null;

                                    try
                                    {
                                        att = sel[i];
                                        string attPath = GetAttachmentTempPath(tmpFolder, att.FileName);
                                        att.SaveAsFile(attPath);
                                        attBinAdd = attachments.Add(attPath, Outlook.OlAttachmentType.olByValue, Type.Missing, Type.Missing);
                                        File.Delete(attPath);
                                    }
                                    finally
                                    {
                                        if (null != att)
                                        {
                                            Marshal.ReleaseComObject(att);
                                            att = null;
                                        }
                                        if (null != attBinAdd)
                                        {
                                            Marshal.ReleaseComObject(attBinAdd);
                                            attBinAdd = null;
                                        }
                                    }
                                }
                            }

                            binMessage.UnRead = false;
                            binMessage.Save();

                            // The parser receives only the saved message's EntryID and is brought
                            // to the front through ShowActivated.
                            AttachmentParserFull attachmentParser = new AttachmentParserFull(binMessage.EntryID);
                            attachmentParser.ShowActivated = true;
                            IntPtr hwnd = new IntPtr(0);
                            Object thisWindow = Globals.ThisAddIn.Application.ActiveWindow();
                            if (thisWindow != null)
                            {
                                IOleWindow win = thisWindow as IOleWindow;
                                if (win != null)
                                {
                                    win.GetWindow(out hwnd);
                                }
                            }
                            if (hwnd != IntPtr.Zero)
                            {
                                WindowInteropHelper helper = new WindowInteropHelper(attachmentParser);
                                helper.Owner = hwnd;
                                attachmentParser.ShowInTaskbar = false;
                                attachmentParser.Show();
                            }

                        }
                        else
                        {
                            LogFileEntry logFileEntry = new LogFileEntry();
                            logFileEntry.Date = DateTime.Now;
                            logFileEntry.ExceptionName = "Debug";
                            logFileEntry.ExceptionMessage = "Debug";
                            logFileEntry.CustomMessage = "sel is null";
                            logFileEntry.StackTrace = contextTypeName;
                            LogFile.WriteToLogFile(logFileEntry);
                        }
                    } //if (serviceAccess.VerifyCredentials())
                }
                else
                {
                    MessageBox.Show("Rentarel Outlook Add-in setup has not been completed.");
                }
                serviceAccess.Close();
            }
            catch (Exception ex)
            {
                LogFileEntry logFileEntry = new LogFileEntry();
                logFileEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logFileEntry.ExceptionName = ex.GetType().Name;
                        logFileEntry.ExceptionMessage = ex.Message;
                        logFileEntry.StackTrace = ex.StackTrace;
                    }
                    finally
                    {
                    }
                }
                else
                {
                    logFileEntry.ExceptionName = "Exception object is null";
                }
                logFileEntry.CustomMessage = "Caused during ParseAttachmentFull Ribbon";
                LogFile.WriteToLogFile(logFileEntry);
            }
            finally
            {
                // Releases the attachments collection first, the namespace last, as in
                // ParseAttachmentJob.
                if (null != attachments)
                {
                    Marshal.ReleaseComObject(attachments);
                    attachments = null;
                }
                if (null != message)
                {
                    Marshal.ReleaseComObject(message);
                    message = null;
                }
                if (null != binMessage)
                {
                    Marshal.ReleaseComObject(binMessage);
                    binMessage = null;
                }
                if (null != items)
                {
                    Marshal.ReleaseComObject(items);
                    items = null;
                }
                if (null != deletedItems)
                {
                    Marshal.ReleaseComObject(deletedItems);
                    deletedItems = null;
                }
                if (null != sel)
                {
                    Marshal.ReleaseComObject(sel);
                    sel = null;
                }
                if (null != inspector)
                {
                    Marshal.ReleaseComObject(inspector);
                    inspector = null;
                }
                if (null != explorer)
                {
                    Marshal.ReleaseComObject(explorer);
                    explorer = null;
                }
                if (null != ns)
                {
                    Marshal.ReleaseComObject(ns);
                    ns = null;
                }
            }
        }


        /// <summary>
        /// Returns the settings description; which control shows it is decided by the ribbon XML,
        /// not by this callback's name.
        /// </summary>
        public string Get_MainRibbonSyncButton_Description(IRibbonControl control)
        {
            return "Rentarel Add-In Settings";
        }


        public string Get_MainRibbonSetupButton_Description(IRibbonControl control)
        {
            return "Rentarel Add-In Setup";
        }

        public string Get_MainRibbonFullSyncButton_Description(IRibbonControl control)
        {
            return "Rentarel Full-Sync";
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Finds an embedded resource by case-insensitive name and returns all of its text.
        /// StreamReader detects the encoding from a byte-order mark and falls back to UTF-8. The
        /// first match wins, and null is returned when no name matches.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the temp path from only the file-name part of fileName and rejects any result not
        /// strictly inside tmpFolder. GetFileName drops directory parts, so "sub\report.pdf"
        /// becomes "report.pdf" in the folder. ".." survives GetFileName, but GetFullPath resolves
        /// it to the parent folder, which fails StartsWith and throws IOException.
        /// </summary>
        private static string GetAttachmentTempPath(string tmpFolder, string fileName)
        {
            string baseFolder = Path.GetFullPath(tmpFolder);
            // The trailing separator makes StartsWith compare whole folder names; without it a
            // base of "Temp" would also accept "TempOther".
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(baseFolder, Path.GetFileName(fileName)));
            // The length test rejects a path equal to the folder itself, so a name that resolves
            // to no file part cannot pass.
            if (!fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase) || fullPath.Length == baseFolder.Length)
            {
                throw new IOException("Invalid attachment file name: " + fileName);
            }
            return fullPath;
        }

        #endregion
    }
}
