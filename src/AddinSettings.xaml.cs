/*
 * Shows a WPF settings window that loads the add-in's sync options and credentials from an
 * MSOServiceAccess instance, checks the entered credentials against the remote service, and writes
 * the options back only after that check succeeds. The constructor fills the controls and locks
 * the outbound and calendar auto-sync boxes until their full syncs have run. The save button
 * derives a web-service URL from the application URL and starts the asynchronous authorization,
 * whose continuation copies the control states into a fresh MSOServiceAccess and saves them. A
 * held Ctrl+Q+D key chord reveals a hidden checkbox that forces outbound sync on.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// Interaction logic for AddinSettings.xaml
    /// </summary>
    public partial class AddinSettings : Window
    {
        public delegate void AuthorizeZALDAZOUserDelegate(string username, string password, string appUrl, string servUrl);

        private bool closeWindow;
        /// <summary>
        /// True only between a Ctrl+Q key-down and the next key-up of any key; the key-down handler
        /// reads it to detect the Ctrl+Q+D chord.
        /// </summary>
        private bool q_pressed = false;

        public AddinSettings()
        {
            try
            {
                InitializeComponent();

                closeWindow = false;
                this.Closing += AddinSettings_Closing;

                // Settings are read once from this instance, which is closed at the end of the
                // try; if anything throws first, the catch logs it and the window still opens with
                // whichever controls were already filled.
                MSOServiceAccess svcAccess = new MSOServiceAccess();
                this.txtAppUrl.Text = svcAccess.ApplicationURL;
                this.txtUsername.Text = svcAccess.ZaldazoUsername;
                this.txtPassword.Password = svcAccess.ZaldazoPassword;
                // The stored flags are negative (Disable...), so they are inverted to drive the
                // Enable checkboxes; SyncPrivateEmails is positive and copied as is.
                this.chkEnableInboundAutoSync.IsChecked = !svcAccess.DisableInboundAutosync;
                this.chkEnableOutboundAutoSync.IsChecked = !svcAccess.DisableOutboundAutoSync;
                this.chkEnableCalendarAutoSync.IsChecked = !svcAccess.DisableCalendarAutosync;
                this.chkSyncPrivateEmails.IsChecked = svcAccess.SyncPrivateEmails;

                this.lblFullSyncWarning.Visibility = System.Windows.Visibility.Hidden;
                this.lblVersion.Content = "2.0.0.0";

                // Until a full sync has completed, outbound auto-sync cannot be changed here and a
                // warning is shown; the calendar checkbox below follows the same rule.
                if (!svcAccess.FullSyncCompleted)
                {
                    this.chkEnableOutboundAutoSync.IsEnabled = false;
                    this.lblFullSyncWarning.Visibility = System.Windows.Visibility.Visible;
                }

                if (!svcAccess.FullCalendarSyncCompleted)
                {
                    this.chkEnableCalendarAutoSync.IsEnabled = false;
                    this.lblFullSyncWarningCalendar.Visibility = System.Windows.Visibility.Visible;
                }

                // Each item is a name/code pair: the name is displayed and the code string is the
                // selected value, so selection works by matching the enum's integer as text, e.g.
                // mode 1 selects "Priortize Outlook". A stored mode outside 0-2 leaves nothing
                // selected.
                this.cbConflictResolution.DisplayMemberPath = "Key";
                this.cbConflictResolution.SelectedValuePath = "Value";

                this.cbConflictResolution.Items.Add(new KeyValuePair<string, string>("Don't sync", "0"));
                this.cbConflictResolution.Items.Add(new KeyValuePair<string, string>("Priortize Outlook", "1"));
                this.cbConflictResolution.Items.Add(new KeyValuePair<string, string>("Priortize Rentarel", "2"));
                this.cbConflictResolution.SelectedValue = ((int)svcAccess.ConflictResolution).ToString();

                this.KeyDown += AddinSettings_KeyDown;
                this.KeyUp += AddinSettings_KeyUp;

                svcAccess.Close();
            }
            catch (Exception ex)
            {
                // Failures are written to the log file instead of being rethrown.
                LogFileEntry logEntry = new LogFileEntry();
                logEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logEntry.ExceptionName = ex.GetType().Name;
                    }
                    catch { }
                    logEntry.ExceptionMessage = ex.Message;
                    logEntry.StackTrace = ex.StackTrace;
                }
                else
                {
                    logEntry.ExceptionName = "Exception object is null";
                }
                logEntry.CustomMessage = "Caused during AddinSettings.xaml.cs";
                LogFile.WriteToLogFile(logEntry);
            }
        }

        void AddinSettings_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing any key, including Q or Ctrl, clears the flag, so the chord only counts
            // while Q is still held when D is pressed.
            q_pressed = false;
        }

        void AddinSettings_KeyDown(object sender, KeyEventArgs e)
        {
            
            // Modifiers must equal Control exactly, so holding Shift or Alt together with Ctrl
            // stops the chord from being detected.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                if (q_pressed && e.Key == Key.D)
                {
                    this.chkForceOutboundSync.Visibility = System.Windows.Visibility.Visible;
                }
                else if (e.Key == Key.Q)
                {
                    q_pressed = true;
                }
            }
        }

        /// <summary>
        /// Validates the input, derives the service URL and starts authorization; nothing is saved
        /// here.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            //get rid of any whitespace
            string username = this.txtUsername.Text.Trim();
            // The password is used exactly as typed, unlike the username and URL, which are
            // trimmed.
            string password = this.txtPassword.Password;
            string appUrl = this.txtAppUrl.Text.Trim();
            string servUrl = "";

            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(appUrl))
            {
                MessageBox.Show("Username, Password, and Application URL must have a value.", "Error");
            }
            else
            {
                // The service URL is the part of the application URL before the first "public"
                // (case-insensitive) plus the fixed web-service path; e.g. "prefix/public/home"
                // gives "prefix/WebServices/MSOutlookService753.asmx".
                if (txtAppUrl.Text.ToLower().IndexOf("public") > -1)
                {
                    servUrl = appUrl.Substring(0, appUrl.ToLower().IndexOf("public")) + "WebServices/MSOutlookService753.asmx";
                }
                else if (txtAppUrl.Text.ToLower().IndexOf("login") > -1)
                {
                    // Every case-sensitive "nui" is removed before cutting at "login", so
                    // "prefix/nuilogin" becomes "prefix/login" and then
                    // "prefix/WebServices/MSOutlookService753.asmx".
                    string temp = appUrl.Replace("nui", "");
                    servUrl = temp.Substring(0, temp.ToLower().IndexOf("login")) + "WebServices/MSOutlookService753.asmx";
                }
                else
                {
                    MessageBox.Show("Invalid application URL.", "Error");
                    return;
                }

                // The busy indicator stays on until the awaited call returns; the call is not
                // awaited here, so the click handler returns immediately.
                busyIndicator.IsBusy = true;
                AuthorizeZALDAZOUserAsync(username, password, appUrl, servUrl);

            }
        }

        private async void AuthorizeZALDAZOUserAsync(string username, string password, string appUrl, string servUrl)
        {
            // Result codes: "1" means authorized and "2" means bad credentials; any other value is
            // reported as a connection failure.
            string result = await OutlookController.AuthorizeZALDAZOUserAsync(username, password, appUrl, servUrl);

            this.busyIndicator.IsBusy = false;

            //the account was successfully authorized
            if (result == "1")
            {
                // A new instance is used for writing; each setting below is assigned from its
                // control's state, and SaveChanges persists them together.
                MSOServiceAccess svcAccess = new MSOServiceAccess();

                //update inbound sync
                if (this.chkEnableInboundAutoSync.IsChecked == true)
                {
                    //adjust the setting based on the user choice
                    svcAccess.DisableInboundAutosync = false;

                }
                else
                {
                    svcAccess.DisableInboundAutosync = true;
                }

                //update outbound sync
                if (this.chkEnableOutboundAutoSync.IsChecked == true)
                {
                    //adjust the setting based on the user choice
                    svcAccess.DisableOutboundAutoSync = false;

                }
                else
                {
                    svcAccess.DisableOutboundAutoSync = true;
                }

                // Checked after the outbound checkbox so the hidden force option overrides it,
                // enabling outbound sync even when that checkbox is unchecked or disabled.
                if (this.chkForceOutboundSync.IsChecked == true)
                {
                    svcAccess.DisableOutboundAutoSync = false;
                }

                //update calendar sync
                if (this.chkEnableCalendarAutoSync.IsChecked == true)
                {
                    //adjust the setting based on the user choice
                    svcAccess.DisableCalendarAutosync = false;

                }
                else
                {
                    svcAccess.DisableCalendarAutosync = true;
                }

                //update conflict resolution
                if ((string)this.cbConflictResolution.SelectedValue == "0")
                {
                    svcAccess.ConflictResolution = MSOServiceAccess.ConflictResolutionMode.DontSync;
                }
                if ((string)this.cbConflictResolution.SelectedValue == "1")
                {
                    svcAccess.ConflictResolution = MSOServiceAccess.ConflictResolutionMode.PriortizeOutlook;
                }
                else if ((string)this.cbConflictResolution.SelectedValue == "2")
                {
                    svcAccess.ConflictResolution = MSOServiceAccess.ConflictResolutionMode.PriortizeZALDAZO;
                }

                if (this.chkSyncPrivateEmails.IsChecked == true)
                {
                    svcAccess.SyncPrivateEmails = true;
                }
                else
                {
                    svcAccess.SyncPrivateEmails = false;
                }

                svcAccess.SaveChanges();

                // The window closes only after successful authorization; on any other result it
                // stays open so the user can correct the input.
                this.closeWindow = true;
                this.Close();

            }
            else if (result == "3")
            {
                MessageBox.Show("Unable to connect to Rentarel.", "Error", MessageBoxButton.OK);
            }
            else if (result == "2")
            {
                MessageBox.Show("Invalid Username and/or Password.", "Error", MessageBoxButton.OK);
            }
            else
            {
                MessageBox.Show("Unable to connect to Rentarel.", "Error", MessageBoxButton.OK);
            }
        }

        private void AddinSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Closes the window without saving any setting.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
