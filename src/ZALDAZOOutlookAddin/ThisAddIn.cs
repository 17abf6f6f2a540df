using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using Rentarel.ZALDAZO.OutlookAddin;
using Microsoft.Office.Interop.Outlook;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    public static partial class OutlookController
    {
        public static async void CategorizeAndSyncNewEmailsAsync()
        {
            await Task.Run(() => CategorizeAndSyncNewEmails());
        }
        public static async Task<string> ParseAttachmentAsync(Attachment attachment, int attachToJobOrderID, int attachToHotListID)
        {
            string attachmentFile = null;

            await Task.Run(() => attachmentFile = ParseAttachment(attachment, attachToJobOrderID, attachToHotListID));

            return attachmentFile;
        }
        public static async Task<string> SyncEmailAsync(MailItem mail, bool syncAttachments)
        {
            string result = null;

            await Task.Run(() => result = SyncEmail(mail, syncAttachments));

            return result;
        }
        public static async Task<string> SyncEmailAsync(MailItem mail, bool syncAttachments, List<int> addToCandidateIDs, List<int> addToContactIDs)
        {
            string result = null;

            await Task.Run(() => result = SyncEmail(mail, syncAttachments, addToCandidateIDs.ToArray(), addToContactIDs.ToArray()));

            return result;
        }
        public static async Task<string[][]> GetZaldazoJobOrderMatchListsAsync(string joborderid)
        {
            string[][] zaldazoJobOrderMatchLists = null;

            await Task.Run(() => zaldazoJobOrderMatchLists = GetZaldazoJobOrderMatchLists(joborderid));

            return zaldazoJobOrderMatchLists;
        }
        public static async Task<string[][]> GetZaldazoJobOrdersAsync(string searchString)
        {
            string[][] zaldazoJobOrders = null;

            await Task.Run(() => zaldazoJobOrders = GetZaldazoJobOrders(searchString));

            return zaldazoJobOrders;
        }
        public static async Task<string[][]> GetZaldazoHotListsAsync(string searchString)
        {
            string[][] zaldazoHotLists = null;

            await Task.Run(() => zaldazoHotLists = GetZaldazoHotLists(searchString));

            return zaldazoHotLists;
        }
        public static async Task<string[][]> GetZaldazoClientContactsAsync(string searchString)
        {
            string[][] zaldazoClientContacts = null;

            await Task.Run(() => zaldazoClientContacts = GetZaldazoClientContacts(searchString));

            return zaldazoClientContacts;
        }
        public static async Task<string[][]> GetZaldazoClientContactListAsync(string clientid)
        {
            string[][] zaldazoClientContacts = null;

            await Task.Run(() => zaldazoClientContacts = GetZaldazoClientContactList(clientid));

            return zaldazoClientContacts;
        }
        public static async Task<string[][]> GetZaldazoCandidatesAsync(string searchString)
        {
            string[][] zaldazoCandidates = null;

            await Task.Run(() => zaldazoCandidates = GetZaldazoCandidates(searchString));

            return zaldazoCandidates;
        }
        public static async Task<string[][]> GetZaldazoClientsAsync(string searchString)
        {
            string[][] zaldazoClients = null;

            await Task.Run(() => zaldazoClients = GetZaldazoClients(searchString));

            return zaldazoClients;
        }
        public static async Task<int> CreateNewJobOrderMatchListAsync(int joborderid)
        {
            int matchlistid = 0;

            await Task.Run(() => matchlistid = CreateNewJobOrderMatchList(joborderid));

            return matchlistid;
        }
    }

    public partial class ThisAddIn
    {
        /// <summary>
        /// The dispatcher of the thread that started the add-in (Outlook's UI thread)
        /// </summary>
        public System.Windows.Threading.Dispatcher Dispatcher { get; private set; }

        /// <summary>
        /// Set while a full e-mail sync (FullSync, setup) is running
        /// </summary>
        public bool SyncInProcess { get; set; }

        /// <summary>
        /// Set while a full calendar sync (FullSync, setup) is running
        /// </summary>
        public bool CalendarSyncInProcess { get; set; }

        /// <summary>
        /// The MAPI session of Outlook, handed to Redemption sessions
        /// </summary>
        public object MAPIObject
        {
            get
            {
                return Application.Session.MAPIOBJECT;
            }
        }

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            Dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
        }

        protected override Office.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new Ribbon();
        }

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion
    }
}
