/*
 * A WPF window, laid out in its XAML markup, whose only behaviour here is closing when its close
 * button is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// Interaction logic for SetupSummary.xaml
    /// </summary>
    public partial class SetupSummary : Window
    {
        private bool closeWindow;
        public SetupSummary()
        {
            // Loads the XAML layout and hooks up its event handlers, so it must run before any
            // named control is used.
            InitializeComponent();
            closeWindow = false;

        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
