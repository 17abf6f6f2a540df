// The example: does Outlook's part, and no more, to start the add-in on a mailbox kept in a folder.
// It opens the Outlook stand-in on the mailbox, creates ThisAddIn as the VSTO loader would and loads it (start-up
// and the first background pass), asks it for its ribbon, shuts it down (which lets the pass finish) and saves
// the mailbox, so that what the pass did can be read in the mailbox file and in the service's data file.
using System;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using Rentarel.ZALDAZO.OutlookAddin;

namespace OutlookHost
{
    public static class Program
    {
        private class Host : IServiceProvider
        {
            public ApplicationClass Outlook;

            public object GetService(Type serviceType)
            {
                return serviceType == typeof(Application) ? Outlook : null;
            }
        }

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono OutlookHost.exe <mailbox folder>");
                return 2;
            }
            Host host = new Host { Outlook = new ApplicationClass(args[0]) };
            Console.WriteLine("Mailbox: " + host.Outlook.Mailbox.OwnerAddress + " (" + args[0] + ")");

            ThisAddIn addIn = new ThisAddIn(new OutlookFactory(), host);
            addIn.Load();
            Console.WriteLine("Add-in started.");

            IRibbonExtensibility ribbon = (IRibbonExtensibility)addIn.RequestService(typeof(IRibbonExtensibility).GUID);
            string ribbonXml = ribbon.GetCustomUI("Microsoft.Outlook.Explorer");
            Console.WriteLine("Ribbon XML: " + ribbonXml.Length + " characters");
            Console.WriteLine("Ribbon controls: " + string.Join(", ",
                XDocument.Parse(ribbonXml).Descendants().Select(e => (string)e.Attribute("id")).Where(id => id != null)));

            addIn.Unload();
            Console.WriteLine("Background pass finished; add-in shut down.");

            host.Outlook.Mailbox.Save();
            foreach (var folder in host.Outlook.Mailbox.AllFolders().Where(f => f.Items.Count > 0).OrderBy(f => f.Name))
            {
                Console.WriteLine("  " + folder.Name + ": " + folder.Items.Count + " item(s)");
            }
            Console.WriteLine("Mailbox saved.");
            return 0;
        }
    }
}
