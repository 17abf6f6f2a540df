using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using Rentarel.ZALDAZO.OutlookAddin;

namespace Rentarel.ZALDAZO.OutlookAddin
{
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

        /// <summary>
        /// How often the background sync runs (milliseconds)
        /// </summary>
        private const int AUTO_SYNC_INTERVAL = 300000;

        private System.Threading.Timer autoSyncTimer;
        private Task autoSyncPass;

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            Dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;

            MSOServiceAccess sa = new MSOServiceAccess();
            if (!sa.SetupCompleted)
            {
                // Carry the settings of the old settings item over
                sa.GetSettingsFromStorageItem();
            }
            // Store the folder list the e-mail auto-sync works on
            sa.UpdateOutlookFolders();
            sa.Close();

            autoSyncPass = Task.Run(() => AutoSync());
            autoSyncTimer = new System.Threading.Timer(AutoSyncTimer_Tick, null, AUTO_SYNC_INTERVAL, AUTO_SYNC_INTERVAL);
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            lock (autoSyncTimer)
            {
                autoSyncTimer.Dispose();
            }
            autoSyncPass.Wait();
        }

        private void AutoSyncTimer_Tick(object state)
        {
            lock (autoSyncTimer)
            {
                if (autoSyncPass.IsCompleted)
                {
                    autoSyncPass = Task.Run(() => AutoSync());
                }
            }
        }

        /// <summary>
        /// One pass of the background jobs that the settings enable
        /// </summary>
        private void AutoSync()
        {
            MSOServiceAccess sa = new MSOServiceAccess();
            try
            {
                if (sa.SetupCompleted)
                {
                    if (!sa.DisableOutboundAutoSync && !SyncInProcess)
                    {
                        OutlookController.RDOCategorizeAndSyncNewEmailsAsync();
                        OutlookController.RDOCategorizeSentEmailsAsync().Wait();
                    }
                    if (!sa.DisableInboundAutosync)
                    {
                        OutlookController.GetSentEmailsFromZALDAZOAsync().Wait();
                        OutlookController.RDOGetEmailsFromZALDAZOToSendViaOutlookAsync().Wait();
                    }
                    if (!sa.DisableCalendarAutosync && !CalendarSyncInProcess)
                    {
                        DateTime passStart = DateTime.Now;
                        OutlookController.RDOGetAppointmentsFromZALDAZOToSendViaOutlook();
                        OutlookController.RDOGetAppointmentsFromZALDAZO(sa.CalendarLastSyncDate);
                        OutlookController.RDOSyncNewAppointments();
                        OutlookController.RDOSyncUpdatedAppointments(sa.CalendarLastSyncDate);

                        // Store the start of the pass (what changed during it is sent by the next pass) over the settings as
                        // they are now (the settings window may have saved meanwhile)
                        MSOServiceAccess current = new MSOServiceAccess();
                        current.CalendarLastSyncDate = passStart;
                        current.SaveChanges();
                        current.Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogFileEntry lfe = new LogFileEntry();
                lfe.Date = DateTime.Now;
                lfe.ExceptionName = ex.GetType().Name;
                lfe.ExceptionMessage = ex.Message;
                lfe.StackTrace = ex.StackTrace;
                lfe.CustomMessage = "Caused during ThisAddIn AutoSync";
                LogFile.WriteToLogFile(lfe);
            }
            finally
            {
                sa.Close();
            }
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
