/*
 * Shows the first page of the setup wizard. Its Next button closes this window and opens
 * SetupCredentials as a dialog owned by the active Outlook window. The closeWindow flag marks
 * intentional closes, so the Closing handler asks for confirmation only when the window is closed
 * some other way. The close button asks for confirmation itself and then sets the flag.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// Interaction logic for SetupWelcome.xaml
    /// </summary>
    public partial class SetupWelcome : Window
    {
        /// <summary>
        /// Becomes true only just before an intentional Close, which lets SetupWelcome_Closing skip
        /// its prompt.
        /// </summary>
        private bool closeWindow;

        public SetupWelcome()
        {
            InitializeComponent();

            this.closeWindow = false;
            this.Closing += new CancelEventHandler(SetupWelcome_Closing);
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            this.closeWindow = true;
            // The flag is set before Close so that moving to the next page does not trigger the
            // exit prompt.
            this.Close();

            this.Dispatcher.Invoke(() =>
            {
                SetupCredentials window = new SetupCredentials();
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

                // Without a native handle from the active window, the credentials dialog is not
                // shown.
                if (hwnd != IntPtr.Zero)
                {
                    var wih = new System.Windows.Interop.WindowInteropHelper(window);
                    wih.Owner = hwnd;
                    window.ShowInTaskbar = false;
                    window.ShowDialog();
                }
            });
        }

        private void SetupWelcome_Closing(object sender, CancelEventArgs e)
        {
            if (!this.closeWindow)
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("This setup wizard must run before Rentarel Outlook Add-in can work. Are you sure you want to exit?", "", MessageBoxButton.OKCancel);

                // Cancel keeps the window open, while OK lets the close proceed.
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
                    // The flag is set before Close so SetupWelcome_Closing does not repeat the
                    // confirmation just given.
                    this.closeWindow = true;
                    this.Close();
                }
            }
        }
    }
}
