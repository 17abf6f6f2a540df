/*
 * Collects the username, password and application URL, prefilling them from stored settings,
 * derives a web-service URL from the application URL, and asks OutlookController to authorize the
 * user asynchronously while a busy indicator shows. On a "1" response the window closes and opens
 * SetupCustomization as a dialog owned by the active Outlook window. Other responses show an error
 * and leave the form open. The closeWindow flag is shared by the close button, the Closing handler
 * and the success path, and each of the two sets it before calling Close so that the exit
 * confirmation is skipped.
 */
using Redemption;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// Interaction logic for SetupCredentials.xaml
    /// </summary>
    public partial class SetupCredentials : Window
    {
        /// <summary>
        /// Stays false until an intentional Close, so any other way of closing the window asks the
        /// user to confirm.
        /// </summary>
        private bool closeWindow;
        public delegate void AuthorizeZALDAZOUserDelegate(string username, string password, string appUrl, string servUrl);

        public SetupCredentials()
        {
            InitializeComponent();

            closeWindow = false;
            this.Closing += new CancelEventHandler(SetupCredentials_Closing);

            // Check if settings is currently available
            MSOServiceAccess settings = new MSOServiceAccess();

            // Each stored value is copied into its box only when it is non-empty, so otherwise the
            // box keeps whatever the XAML gave it.
            if (!String.IsNullOrEmpty(settings.ApplicationURL))
            {
                txtAppUrl.Text = settings.ApplicationURL;
            }
            if (!String.IsNullOrEmpty(settings.ZaldazoUsername))
            {
                txtUsername.Text = settings.ZaldazoUsername;
            }
            if (!String.IsNullOrEmpty(settings.ZaldazoPassword))
            {
                txtPassword.Password = settings.ZaldazoPassword;
            }
            settings.Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            string username = txtUsername.Text.Trim();
            // The password is not trimmed, unlike the username and URL, so leading or trailing
            // spaces stay part of it.
            string password = txtPassword.Password;
            string appUrl = txtAppUrl.Text.Trim();
            string servUrl = "";

            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(appUrl))
            {
                System.Windows.MessageBox.Show("Username, Password, and Application URL must have a value.", "Error", MessageBoxButton.OK);
            }
            else
            {
                if (txtAppUrl.Text.ToLower().IndexOf("public") > -1)
                {
                    servUrl= appUrl.Substring(0, appUrl.ToLower().IndexOf("public")) + "WebServices/MSOutlookService753.asmx";
                }
                else if (txtAppUrl.Text.ToLower().IndexOf("login") > -1)
                {
                    string url = appUrl.Replace("nui", "");
                    servUrl = url.Substring(0, url.ToLower().IndexOf("login")) + "WebServices/MSOutlookService753.asmx";
                }
                else
                {
                    // A URL with neither marker is rejected before the busy indicator is turned
                    // on.
                    System.Windows.MessageBox.Show("Invalid application URL.", "Error", MessageBoxButton.OK);
                    return;
                }

                busyIndicator.IsBusy = true;
                // This call is not awaited, so the handler returns at the method's first await,
                // and the indicator is cleared when the authorization completes.
                AuthorizeZALDAZOUserAsync(username, password, appUrl, servUrl);
            }
        }

        private async void AuthorizeZALDAZOUserAsync(string username, string password, string appUrl, string servUrl)
        {
            // The await resumes on the window's dispatcher thread, so controls can be updated
            // directly afterwards.
            string response = await OutlookController.AuthorizeZALDAZOUserAsync(username, password, appUrl, servUrl);
            busyIndicator.IsBusy = false;

            if (response == "1")
            {
                // The flag is set first so that this Close passes SetupCredentials_Closing without
                // the exit prompt.
                this.closeWindow = true;
                this.Close();

                // Open customization window after setup credentials
                this.Dispatcher.Invoke(() =>
                {
                    SetupCustomization window = new SetupCustomization();
                    IntPtr hwnd = new IntPtr(0);
                    var wnd = Globals.ThisAddIn.Application.ActiveWindow();

                    if (wnd != null)
                    {
                        var win = wnd as Microsoft.VisualStudio.OLE.Interop.IOleWindow;
                        if (win != null)
                        {
                            win.GetWindow(out hwnd);
                        }
                    }

                    // The customization dialog is shown only when the active Outlook window
                    // supplied a native handle through IOleWindow, and that handle becomes its
                    // owner.
                    if (hwnd != IntPtr.Zero)
                    {
                        var wih = new System.Windows.Interop.WindowInteropHelper(window);
                        wih.Owner = hwnd;
                        window.ShowInTaskbar = false;
                        window.ShowDialog();
                    }
                });
            }
            else if (response == "3")
            {
                // Response "3", and any response other than "1" or "2", give this same connection
                // message.
                System.Windows.MessageBox.Show("Unable to connect to Rentarel.", "Error", MessageBoxButton.OK);
            }
            else if (response == "2")
            {
                System.Windows.MessageBox.Show("Invalid Username and/or Password.", "Error", MessageBoxButton.OK);
            }
            else
            {
                System.Windows.MessageBox.Show("Unable to connect to Rentarel.", "Error", MessageBoxButton.OK);
            }
        }

        private void SetupCredentials_Closing(object sender, CancelEventArgs e)
        {
            if (!this.closeWindow)
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("This setup wizard must run before Rentarel Outlook Add-in can work. Are you sure you want to exit?", "", MessageBoxButton.OKCancel);

                // Cancel sets e.Cancel and keeps the window open, while OK lets the close go
                // ahead.
                if (result == MessageBoxResult.Cancel)
                    e.Cancel = true;
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (!this.closeWindow)
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("This setup wizard must run before Rentarel Outlook Add-in can work. Are you sure you want to exit?", "", MessageBoxButton.OKCancel);

                if (result == MessageBoxResult.OK)
                {
                    // The flag is set before Close so SetupCredentials_Closing does not ask a
                    // second time after the user has confirmed here.
                    this.closeWindow = true;
                    this.Close();
                }
            }
        }
    }
}
