using System;
using System.IO;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using OutlookStandIn;
using Xunit;

namespace Rentarel.ZALDAZO.OutlookAddin.Tests
{
    /// <summary>
    /// Plays Outlook for the tests, once per run (the add-in is created once, as Outlook does): the Outlook stand-in
    /// on a mailbox in memory, and the add-in created and loaded through the VSTO stand-in.
    /// </summary>
    public class AddInHost : IServiceProvider
    {
        public ApplicationClass Outlook { get; private set; }
        public ThisAddIn AddIn { get; private set; }

        public AddInHost()
        {
            Outlook = new ApplicationClass();
            AddIn = new ThisAddIn(new OutlookFactory(), this);
            AddIn.Load();
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(Application) ? Outlook : null;
        }

        /// <summary>A new empty mailbox for a test.</summary>
        public Mailbox NewMailbox()
        {
            return Outlook.Mailbox = Mailbox.Create("recruiter@agency.example", "Recruiter");
        }
    }

    [CollectionDefinition("AddIn")]
    public class AddInCollection : ICollectionFixture<AddInHost>
    {
    }
}
