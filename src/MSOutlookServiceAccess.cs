/*
 * Keeps the add-in's settings as text properties on one mail item in a dedicated folder at the
 * root of the default Outlook store, reached through a Redemption session attached to Outlook's
 * own MAPI session. The constructor finds that folder and item, reads each property into a field
 * with a per-setting default for missing values, and builds the web service client when setup is
 * done or a service URL is stored. Callers change values through the properties and persist them
 * with SaveChanges, which creates the folder and item on first use; GetSettingsFromStorageItem
 * imports values from an Inbox storage item and saves them the same way. VerifyCredentials checks
 * the stored login against the service, UpdateOutlookFolders and GetOutlookFolders keep a
 * comma-joined folder list on the same item, and Close releases the COM objects, after which
 * SaveChanges and UpdateOutlookFolders cannot run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Runtime.InteropServices;

using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;

using Newtonsoft.Json;
using Redemption;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// One instance holds every setting in memory; changes made through the properties reach the
    /// store only when SaveChanges runs.
    /// </summary>
    public class MSOServiceAccess
    {
        /// <summary>
        /// Persisted as the strings "0", "1" and "2" through ConflictResolution; DontSync is also
        /// what any other stored text reads as.
        /// </summary>
        public enum ConflictResolutionMode
        {
            DontSync,
            PriortizeOutlook,
            PriortizeZALDAZO
        }

        /// <summary>
        /// Created only by the constructor, and only when setup is marked complete or a service URL
        /// was stored; otherwise it stays null and Service returns null.
        /// </summary>
        private Rentarel.ZALDAZO.OutlookAddin.MSOServ.MSOutlookService753 serv;
        
        private int zaldazo_userid;
        private string zaldazo_password;
        private string zaldazo_username;
        private string service_url;
        private string app_url;
        private string inbox_folder_id;
        private string sent_folder_id;
        private bool setup_completed;
        private string unique_id;
        private bool disable_inbound_autosync;
        private bool disable_outbound_autosync;
        private bool full_sync_completed;
        private DateTime calendar_last_sync_date;
        private bool disable_calendar_autosync;
        private bool full_calendar_sync_completed;
        /// <summary>
        /// Kept as the raw stored text rather than the enum, so an unrecognised value loaded from
        /// the store is written back unchanged by SaveChanges unless ConflictResolution is set.
        /// </summary>
        private string conflict_resolution_mode;
        private bool sync_private_emails;
        
        /// <summary>
        /// These Redemption objects are held from construction until Close; ms_folder and ms_mail
        /// are null when the settings folder or item did not exist, and SaveChanges or
        /// UpdateOutlookFolders create them.
        /// </summary>
        private Redemption.RDOSession rdoSession;
        private Redemption.RDOFolders folders;
        private Redemption.RDOFolder ms_folder;
        private Redemption.RDOMail ms_mail;
        private Redemption.RDOStores stores;
        private Redemption.RDOStore default_store;
        private Redemption.RDOFolder root_folder;

        /// <summary>
        /// Prefix of every named property; each name below appends a setting name and the same type
        /// suffix, and the constructor and SaveChanges must use identical strings or a value will
        /// not round-trip.
        /// </summary>
        private const string CUSTOM_FIELD_DASL = "http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/";
        /// <summary>
        /// The constructor looks up the folder and item by these two strings, and SaveChanges uses
        /// the same ones when it has to create them.
        /// </summary>
        private const string FOLDER_NAME = "MSZaldazoOutlookAddin";
        private const string SUBJECT_NAME = "Rentarel ADDIN SETTINGS";

        public MSOServ.MSOutlookService753 Service
        {
            get
            {
                return serv;
            }
        }

        public int ZaldazoUserID
        {
            get
            {
                return zaldazo_userid;
            }
            set
            {
                zaldazo_userid = value;
            }
        }

        public string ZaldazoUsername
        {
            get
            {
                return zaldazo_username;
            }
            set
            {
                zaldazo_username = value;
            }
        }

        public string ZaldazoPassword
        {
            get
            {
                return zaldazo_password;
            }
            set
            {
                zaldazo_password = value;
            }
        }

        /// <summary>
        /// Changing this affects only what SaveChanges stores; serv.Url is assigned from it only in
        /// the constructor, so a new URL reaches the client on the next construction.
        /// </summary>
        public string ServiceURL
        {
            get
            {
                return service_url;
            }
            set
            {
                service_url = value;
            }
        }

        public string ApplicationURL
        {
            get
            {
                return app_url;
            }
            set
            {
                app_url = value;
            }
        }

        public string InboxFolderID
        {
            get
            {
                return inbox_folder_id;
            }
            set
            {
                inbox_folder_id = value;
            }
        }

        public string SentFolderID
        {
            get
            {
                return sent_folder_id;
            }
            set
            {
                sent_folder_id = value;
            }
        }

        /// <summary>
        /// Besides being persisted, this gates VerifyCredentials and, at construction, whether the
        /// service client is built.
        /// </summary>
        public bool SetupCompleted
        {
            get
            {
                return setup_completed;
            }
            set
            {
                setup_completed = value;
            }
        }

        public string UniqueID
        {
            get
            {
                return unique_id;
            }
            set
            {
                unique_id = value;
            }
        }

        public bool DisableInboundAutosync
        {
            get
            {
                return disable_inbound_autosync;
            }
            set
            {
                disable_inbound_autosync = value;
            }
        }

        public bool DisableOutboundAutoSync
        {
            get
            {
                return disable_outbound_autosync;
            }
            set
            {
                disable_outbound_autosync = value;
            }
        }

        public bool FullSyncCompleted
        {
            get
            {
                return full_sync_completed;
            }
            set
            {
                full_sync_completed = value;
            }
        }

        /// <summary>
        /// DateTime.MaxValue means no usable date; SaveChanges skips writing it in that case,
        /// leaving any previously stored date in place.
        /// </summary>
        public DateTime CalendarLastSyncDate
        {
            get
            {
                return calendar_last_sync_date;
            }
            set
            {
                calendar_last_sync_date = value;
            }
        }

        public bool DisableCalendarAutosync
        {
            get
            {
                return disable_calendar_autosync;
            }
            set
            {
                disable_calendar_autosync = value;
            }
        }

        public bool FullCalendarSyncCompleted
        {
            get
            {
                return full_calendar_sync_completed;
            }
            set
            {
                full_calendar_sync_completed = value;
            }
        }

        public ConflictResolutionMode ConflictResolution
        {
            // Maps "1" and "2" to the two priority modes; "0", an empty string or any other text
            // all read as DontSync.
            get
            {
                if (conflict_resolution_mode == "1")
                {
                    return ConflictResolutionMode.PriortizeOutlook;
                }
                else if (conflict_resolution_mode == "2")
                {
                    return ConflictResolutionMode.PriortizeZALDAZO;
                }
                else
                {
                    return ConflictResolutionMode.DontSync;
                }
            }
            set
            {
                if (value == ConflictResolutionMode.DontSync)
                {
                    conflict_resolution_mode = "0";
                }
                if (value == ConflictResolutionMode.PriortizeOutlook)
                {
                    conflict_resolution_mode = "1";
                }
                if (value == ConflictResolutionMode.PriortizeZALDAZO)
                {
                    conflict_resolution_mode = "2";
                }
            }
        }

        public bool SyncPrivateEmails
        {
            get
            {
                return sync_private_emails;
            }
            set
            {
                sync_private_emails = value;
            }
        }

        /// <summary>
        /// Loads every setting from the settings item when both it and its folder exist, otherwise
        /// falls to the reset block at the end. Exceptions from the store or from parsing are not
        /// caught here and leave the constructor.
        /// </summary>
        public MSOServiceAccess()
        {
            bool errorOccured = false;
            rdoSession = new RDOSession();
            // Attaching Outlook's MAPI object makes this session share the logged-on profile
            // instead of opening one, so the stores below are the user's own.
            rdoSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;

            stores = rdoSession.Stores;
            default_store = stores.DefaultStore;
            root_folder = default_store.IPMRootFolder;
            folders = root_folder.Folders;
            // Only the IPM root of the default store is searched, so a folder of that name
            // anywhere else is not found.
            ms_folder = folders.Item(FOLDER_NAME);

            if (ms_folder != null)
            {
                // Looked up by the same string SaveChanges gives the item as its subject.
                ms_mail = ms_folder.Items[SUBJECT_NAME];
                if (ms_mail != null)
                {
                    string value = "";
                        // Each setting follows this pattern: read the text property, then pick a
                        // default when it is null or empty. A non-numeric user ID makes
                        // Convert.ToInt32 throw, and that exception leaves the constructor.
                        value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.UserID/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            zaldazo_userid = 0;
                        }
                        else
                        {
                            zaldazo_userid = Convert.ToInt32(value);
                        }

                    value = "";
                        value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.Password/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            zaldazo_password = "";
                        }
                        else
                        {
                            // SaveChanges stores the password DPAPI-protected; UnprotectPassword
                            // returns the raw text when it cannot decrypt it.
                            zaldazo_password = UnprotectPassword(value);
                        }

                    value = "";
                        value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.Username/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            zaldazo_username = "";
                        }
                        else
                        {
                            zaldazo_username = value;
                        }

                    value = "";
                        value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.ServiceURL/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            service_url = "";
                        }
                        else
                        {
                            service_url = value;
                        }

                    value = "";
                        value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.ApplicationURL/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            app_url = "";
                        }
                        else
                        {
                            app_url = value;
                        }

                    value = "";
                        value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.InboxFolderID/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            inbox_folder_id = "";
                        }
                        else
                        {
                            inbox_folder_id = value;
                        }

                    value = "";
                        value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.SentFolderID/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            sent_folder_id = "";
                        }
                        else
                        {
                            sent_folder_id = value;
                        }

                    value = "";
                        // This property name has a different form from the others; the
                        // constructor, SaveChanges and GetSettingsFromStorageItem all use this
                        // spelling, so a rename must change every one of them.
                        value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZOUniqueID/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            unique_id = "";
                        }
                        else
                        {
                            unique_id = value;
                        }

                    value = "";
                        value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.DisableInboundAutoSync/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            // A missing value counts as disabled, so auto sync stays off until "0"
                            // or other non-"1" text is stored; any text other than "1" reads as
                            // enabled.
                            disable_inbound_autosync = true;
                        }
                        else
                        {
                            if (value == "1")
                            {
                                disable_inbound_autosync = true;
                            }
                            else
                            {
                                disable_inbound_autosync = false;
                            }
                        }

                    value = "";
                        value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.DisableOutboundAutoSync/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            disable_outbound_autosync = true;
                        }
                        else
                        {
                            if (value == "1")
                            {
                                disable_outbound_autosync = true;
                            }
                            else
                            {
                                disable_outbound_autosync = false;
                            }
                        }

                    value = "";
                        value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.SetupCompleted/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            // Completion flags default the other way: missing, or anything but
                            // "1", means not completed.
                            setup_completed = false;
                        }
                        else
                        {
                            if (value == "1")
                            {
                                setup_completed = true;
                            }
                            else
                            {
                                setup_completed = false;
                            }
                        }

                    value = "";
                        value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.FullSyncCompleted/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            full_sync_completed = false;
                        }
                        else
                        {
                            if (value == "1")
                            {
                                full_sync_completed = true;
                            }
                            else
                            {
                                full_sync_completed = false;
                            }
                        }

                    value = "";
                        value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.CalendarLastSyncDate/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            // MaxValue is used both when nothing is stored and when the text does
                            // not match yyyy-MM-dd HH:mm:ss exactly, so the two cases cannot be
                            // told apart afterwards.
                            calendar_last_sync_date = DateTime.MaxValue;
                        }
                        else
                        {
                            try
                            {
                                // Parsed with the invariant culture and the same pattern
                                // SaveChanges writes; the result has unspecified Kind, so whether
                                // the time was local or UTC is not recorded.
                                calendar_last_sync_date = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                            }
                            catch (System.Exception)
                            {
                                calendar_last_sync_date = DateTime.MaxValue;
                            }
                        }

                    value = "";
                    value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.DisableCalendarAutoSync/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            disable_calendar_autosync = true;
                        }
                        else
                        {
                            if (value == "1")
                            {
                                disable_calendar_autosync = true;
                            }
                            else
                            {
                                disable_calendar_autosync = false;
                            }
                        }

                    value = "";
                    value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.FullCalendarSyncCompleted/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            full_calendar_sync_completed = false;
                        }
                        else
                        {
                            if (value == "1")
                            {
                                full_calendar_sync_completed = true;
                            }
                            else
                            {
                                full_calendar_sync_completed = false;
                            }
                        }

                    value = "";
                    value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.ConflictResolutionMode/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            conflict_resolution_mode = "";
                        }
                        else
                        {
                            conflict_resolution_mode = value;
                        }

                    value = "";
                    value = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.SyncPrivateEmails/0x0000001F"];
                        if (string.IsNullOrEmpty(value))
                        {
                            // Unlike the disable flags, a missing value here turns private-mail
                            // sync on.
                            sync_private_emails = true;
                        }
                        else
                        {
                            if (value == "1")
                            {
                                sync_private_emails = true;
                            }
                            else
                            {
                                sync_private_emails = false;
                            }
                        }

                    // A stored URL alone is enough to get a client, even while setup is
                    // incomplete.
                    if (setup_completed || !string.IsNullOrEmpty(service_url))
                    {
                        serv = new MSOServ.MSOutlookService753();
                        serv.Timeout = 120000;
                        // If the URL contains "753" anywhere it is used as is; otherwise the whole
                        // URL is lowercased and "msoutlookservice" becomes "msoutlookservice753",
                        // so a path ending "/MSOutlookService.asmx" ends
                        // "/msoutlookservice753.asmx". The rewritten text also replaces the field,
                        // so the next SaveChanges stores it.
                        if (service_url.ToLower().IndexOf("753") < 0)
                        {
                            service_url = service_url.ToLower().Replace("msoutlookservice", "msoutlookservice753");
                        }
                        serv.Url = service_url;
                    }
 
                }
                else
                {
                    errorOccured = true;
                }
            }
            else
            {
                errorOccured = true;
            }

            // Reached when the folder or the item is missing. Fields not reset here keep their
            // initial values: the username stays null, the inbound and outbound disable flags and
            // full_calendar_sync_completed stay false, and calendar_last_sync_date stays
            // DateTime.MinValue rather than MaxValue. serv stays null, and VerifyCredentials does
            // not touch it because setup_completed is false.
            if (errorOccured)
            {
                zaldazo_userid = 0;
                zaldazo_password = "";
                service_url = "";
                app_url = "";
                inbox_folder_id = "";
                sent_folder_id = "";
                unique_id = "";
                setup_completed = false;
                full_sync_completed = false;
                conflict_resolution_mode = "0";
                disable_calendar_autosync = true;
                sync_private_emails = true;
            }
        }

        /// <summary>
        /// Imports settings from a storage item in the default Inbox, copying each property that is
        /// present and leaving the field unchanged for each absent one, then persists everything
        /// through SaveChanges. Only the user, URL, folder ID and unique ID values and four yes/no
        /// flags are read; conflict mode, the calendar fields and the private-mail flag keep their
        /// current values.
        /// </summary>
        public void GetSettingsFromStorageItem()
        {
            try
            {
                Microsoft.Office.Interop.Outlook._NameSpace ns = Globals.ThisAddIn.Application.GetNamespace("MAPI");
                Microsoft.Office.Interop.Outlook.Folder folder = (Microsoft.Office.Interop.Outlook.Folder)ns.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderInbox);
                // The storage item is matched by its subject text within the Inbox, not in the
                // settings folder the rest of the class uses.
                StorageItem item = folder.GetStorage("Rentarel.ZALDAZO.OutlookAddin.Settings", Microsoft.Office.Interop.Outlook.OlStorageIdentifierType.olIdentifyBySubject);
                if (item != null)
                {
                    if (item.UserProperties["ZALDAZO.UserID"] != null)
                    {
                        // A non-numeric value throws here; like every failure in this method it is
                        // caught and logged, and fields already copied keep their new values
                        // without being saved.
                        this.zaldazo_userid = Convert.ToInt32(item.UserProperties["ZALDAZO.UserID"].Value);
                    }

                    if (item.UserProperties["ZALDAZO.Password"] != null)
                    {
                        // Taken exactly as stored; SaveChanges then writes it DPAPI-protected into
                        // the settings item.
                        this.zaldazo_password = item.UserProperties["ZALDAZO.Password"].Value;
                    }

                    if (item.UserProperties["ZALDAZO.Username"] != null)
                    {
                        this.zaldazo_username = item.UserProperties["ZALDAZO.Username"].Value;
                    }

                    if (item.UserProperties["ZALDAZO.ServiceURL"] != null)
                    {
                        this.service_url = item.UserProperties["ZALDAZO.ServiceURL"].Value;
                    }

                    if (item.UserProperties["ZALDAZO.ApplicationURL"] != null)
                    {
                        this.app_url = item.UserProperties["ZALDAZO.ApplicationURL"].Value;
                    }

                    if (item.UserProperties["ZALDAZO.InboxFolderID"] != null)
                    {
                        this.inbox_folder_id = item.UserProperties["ZALDAZO.InboxFolderID"].Value;
                    }

                    if (item.UserProperties["ZALDAZO.SentFolderID"] != null)
                    {
                        this.sent_folder_id = item.UserProperties["ZALDAZO.SentFolderID"].Value;
                    }
                    if (item.UserProperties["ZALDAZOUniqueID"] != null)
                    {
                        this.unique_id = item.UserProperties["ZALDAZOUniqueID"].Value;
                    }

                    if (item.UserProperties["ZALDAZO.DisableInboundAutoSync"] != null)
                    {
                        // Only "1" sets the flag; any other stored value clears it.
                        if (item.UserProperties["ZALDAZO.DisableInboundAutoSync"].Value == "1")
                        {
                            disable_inbound_autosync = true;
                        }
                        else
                        {
                            disable_inbound_autosync = false;
                        }
                    }

                    if (item.UserProperties["ZALDAZO.DisableOutboundAutoSync"] != null)
                    {
                        if (item.UserProperties["ZALDAZO.DisableOutboundAutoSync"].Value == "1")
                        {
                            disable_outbound_autosync = true;
                        }
                        else
                        {
                            disable_outbound_autosync = false;
                        }
                    }

                    if (item.UserProperties["ZALDAZO.SetupCompleted"] != null)
                    {
                        if (item.UserProperties["ZALDAZO.SetupCompleted"].Value == "1")
                        {
                            setup_completed = true;
                        }
                        else
                        {
                            setup_completed = false;
                        }
                    }

                    if (item.UserProperties["ZALDAZO.FullSyncCompleted"] != null)
                    {
                        if (item.UserProperties["ZALDAZO.FullSyncCompleted"].Value == "1")
                        {
                            full_sync_completed = true;
                        }
                        else
                        {
                            full_sync_completed = false;
                        }
                    }
                    // Runs after every present property is copied, so the settings item receives
                    // the imported values in a single save.
                    this.SaveChanges();
                }
            }
            catch (System.Exception ex)
            {
                // Failures are logged rather than rethrown, so callers get no return value or
                // exception showing that the import did not happen.
                LogFileEntry lfe = new LogFileEntry();
                lfe.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        lfe.ExceptionName = ex.GetType().Name;

                    }
                    catch
                    {
                    }
                    finally
                    {
                    }
                    lfe.ExceptionMessage = ex.Message;
                    lfe.StackTrace = ex.StackTrace;
                }
                else
                {
                    lfe.ExceptionName = "Exception object is null";
                }
                lfe.CustomMessage = "Caused during MSOServiceAccess GetSettingsFromStorageItem";
                LogFile.WriteToLogFile(lfe);
            }
        }

        /// <summary>
        /// Creates the settings folder and item on first use, then writes every field as text and
        /// saves the item once. Needs folders to be non-null, so it cannot run after Close, and a
        /// null password makes ProtectPassword throw.
        /// </summary>
        public void SaveChanges()
        {
            if (ms_folder == null)
            {
                ms_folder = folders.Add(FOLDER_NAME, System.Reflection.Missing.Value);
                // UpdateOutlookFolders sets the same property when it creates the folder, so both
                // creation paths produce the same folder.
                ms_folder["http://schemas.microsoft.com/mapi/proptag/0x10F4000B"] = true;
                ms_folder.Save();
            }

            if (ms_folder != null)
            {
                if (ms_mail == null)
                {
                    // The new item is a plain note; giving it SUBJECT_NAME is what lets the
                    // constructor find it again.
                    ms_mail = ms_folder.Items.Add("IPM.Note");
                    ms_mail.Subject = SUBJECT_NAME;
                    ms_mail.Save();
                }
            }
            if (ms_folder != null)
            {
                if (ms_mail != null)
                {
                    // Every value is stored as a string; booleans become "1" or "0", matching what
                    // the constructor reads back.
                    ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.UserID/0x0000001F"] = zaldazo_userid.ToString();
                    ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.Password/0x0000001F"] = ProtectPassword(zaldazo_password);
                    ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.Username/0x0000001F"] = zaldazo_username;
                    ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.ServiceURL/0x0000001F"] = service_url;
                    ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.ApplicationURL/0x0000001F"] = app_url;
                    ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.InboxFolderID/0x0000001F"] = inbox_folder_id;
                    ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.SentFolderID/0x0000001F"] = sent_folder_id;
                    ms_mail[CUSTOM_FIELD_DASL + "ZALDAZOUniqueID/0x0000001F"] = unique_id;

                    if (disable_inbound_autosync == true)
                    {
                        ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.DisableInboundAutoSync/0x0000001F"] = "1";
                    }
                    else
                    {
                        ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.DisableInboundAutoSync/0x0000001F"] = "0";
                    }

                    if (disable_outbound_autosync == true)
                    {
                        ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.DisableOutboundAutoSync/0x0000001F"] = "1";
                    }
                    else
                    {
                        ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.DisableOutboundAutoSync/0x0000001F"] = "0";
                    }

                    if (setup_completed == true)
                    {
                        ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.SetupCompleted/0x0000001F"] = "1";
                    }
                    else
                    {
                        ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.SetupCompleted/0x0000001F"] = "0";
                    }

                    if (full_sync_completed == true)
                    {
                        ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.FullSyncCompleted/0x0000001F"] = "1";
                    }
                    else
                    {
                        ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.FullSyncCompleted/0x0000001F"] = "0";
                    }

                    // The MaxValue marker is never written, so an older stored value survives; for
                    // example, text that failed to parse on load stays in the store unchanged.
                    if (calendar_last_sync_date != DateTime.MaxValue)
                    {
                        ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.CalendarLastSyncDate/0x0000001F"] = calendar_last_sync_date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    }

                    if (disable_calendar_autosync == true)
                    {
                        ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.DisableCalendarAutoSync/0x0000001F"] = "1";
                    }
                    else
                    {
                        ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.DisableCalendarAutoSync/0x0000001F"] = "0";
                    }

                    if (full_calendar_sync_completed == true)
                    {
                        ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.FullCalendarSyncCompleted/0x0000001F"] = "1";
                    }
                    else
                    {
                        ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.FullCalendarSyncCompleted/0x0000001F"] = "0";
                    }

                    // Written verbatim: the digit set through ConflictResolution, or whatever text
                    // the constructor loaded.
                    ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.ConflictResolutionMode/0x0000001F"] = conflict_resolution_mode;
                    if (sync_private_emails == true)
                    {
                        ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.SyncPrivateEmails/0x0000001F"] = "1";
                    }
                    else
                    {
                        ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.SyncPrivateEmails/0x0000001F"] = "0";
                    }

                    // A single Save commits every property written above.
                    ms_mail.Save();
                }
            }
        }

        // The settings mail syncs with the mailbox, so the password is kept in it encrypted for the Windows user
        // (DPAPI); a plain one saved by an older version still reads.
        private static string ProtectPassword(string password)
        {
            // Protect with no extra entropy and CurrentUser scope lets only the same Windows user
            // decrypt it; the bytes are Base64-encoded so they fit in a text property.
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser));
        }

        private static string UnprotectPassword(string value)
        {
            try
            {
                // Reverses ProtectPassword: Base64 decode, DPAPI unprotect, then UTF-8 decode.
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser));
            }
            catch (FormatException)
            {
                // Text that is not valid Base64 is taken as a plain password and returned as is.
                return value;
            }
            catch (CryptographicException)
            {
                // Valid Base64 that DPAPI rejects is also returned as is. A plain password such as
                // "abcd" decodes as Base64 but fails here, so it still reads correctly; a value
                // protected for another Windows user comes back as its Base64 text.
                return value;
            }
        }

        /// <summary>
        /// Returns true only when setup is complete and the service answers "Success" with at least
        /// six fields. When setup is incomplete it returns false without calling the service.
        /// </summary>
        public bool VerifyCredentials(bool displayMsgBox)
        {
            bool credentialsVerified = false;
            bool haveToAlert = false;
            try
            {
                if (setup_completed)
                {
                    // The reply is one string split on ';'. The last argument asks for calendar
                    // access when calendar auto sync is not disabled. A null username throws here
                    // and is handled by the catch below.
                    String[] retVal = serv.AuthorizeUser(zaldazo_username.ToString(), zaldazo_password, "2.0.0.0", !DisableCalendarAutosync).Split(';');
                    // For example, "Success;a;b;c;d;e" has six fields and verifies, while
                    // "Success;a" has two and does not; the comparison is case-sensitive.
                    if (retVal[0] == "Success" && retVal.Length>=6)
                    {
                        credentialsVerified = true;
                        haveToAlert = true;
                    }
                    else if (retVal[0] == "Success" && retVal.Length < 6)
                    {
                        credentialsVerified = false;
                        haveToAlert = false;
                    }
                    else if (retVal[0] == "Error" && retVal[1].IndexOf("Version") > -1)
                    {
                        credentialsVerified = false;
                        haveToAlert = false;
                    }
                    else
                    {
                        credentialsVerified = false;
                        haveToAlert = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception, including a null serv or a failed call, ends with a false result
                // after being logged.
                haveToAlert = true;
                LogFileEntry lfe = new LogFileEntry();
                lfe.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        lfe.ExceptionName = ex.GetType().Name;

                    }
                    catch
                    {
                    }
                    finally
                    {
                    }
                    lfe.ExceptionMessage = ex.Message;
                    lfe.StackTrace = ex.StackTrace;
                }
                else
                {
                    lfe.ExceptionName = "Exception object is null";
                }
                lfe.CustomMessage = "Caused during MSOServiceAccess VerifyCredentials";
                LogFile.WriteToLogFile(lfe);
            }

            // haveToAlert is true whenever credentialsVerified is, so this reduces to a false
            // result: with displayMsgBox set the box appears for every failure, including an
            // incomplete setup.
            if ((!credentialsVerified || !haveToAlert) && displayMsgBox)
            {
                MessageBox.Show("Unable to verify Rentarel credentials.", "Error", MessageBoxButton.OK);
            }
            return credentialsVerified;
        }

        /// <summary>
        /// Stores the list of Outlook folders returned by OutlookController.RDOGetOutlookFolders
        /// for this session on the settings item. It creates the folder and item the same way
        /// SaveChanges does but writes none of the other settings, so a newly created item holds
        /// only this list until SaveChanges runs.
        /// </summary>
        public void UpdateOutlookFolders()
        {
            if (ms_folder == null)
            {
                ms_folder = folders.Add(FOLDER_NAME, System.Reflection.Missing.Value);
                ms_folder["http://schemas.microsoft.com/mapi/proptag/0x10F4000B"] = true;
                ms_folder.Save();
            }

            if (ms_folder != null)
            {
                if (ms_mail == null)
                {
                    ms_mail = ms_folder.Items.Add("IPM.Note");
                    ms_mail.Subject = SUBJECT_NAME;
                    ms_mail.Save();
                }
            }
            if (ms_folder != null)
            {
                if (ms_mail != null)
                {
                    List<string> all_folders = OutlookController.RDOGetOutlookFolders(this.rdoSession);
                    // Joined with commas and split on commas by GetOutlookFolders, so an entry
                    // that itself contains a comma comes back as several entries.
                    string s = string.Join(",", all_folders);
                    ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.OutlookFolderList/0x0000001F"] = s;

                    ms_mail.Save();
                }
            }
        }

        /// <summary>
        /// Reads the stored list without creating anything; returns an empty list, never null, when
        /// the folder, the item or the property is missing.
        /// </summary>
        public List<string> GetOutlookFolders()
        {
            List<string> all_folders = new List<string>();
            if (ms_folder != null)
            {
                if (ms_mail != null)
                {
                    string s = ms_mail[CUSTOM_FIELD_DASL + "ZALDAZO.OutlookFolderList/0x0000001F"];
                    if (!string.IsNullOrEmpty(s))
                    {
                        string[] result = s.Split(',');
                        all_folders = new List<string>(result);
                    }
                }
            }
            return all_folders;
        }

        /// <summary>
        /// Releases the COM objects from the mail item up to the session, children before their
        /// parents, and clears each field so a repeated Close skips them. serv is disposed but its
        /// field is kept, so a repeated Close disposes it again.
        /// </summary>
        public void Close()
        {
            if (ms_mail != null)
            {
                Marshal.ReleaseComObject(ms_mail);
                ms_mail = null;
            }
            if (ms_folder != null)
            {
                Marshal.ReleaseComObject(ms_folder);
                ms_folder = null;
            }
            if (folders != null)
            {
                Marshal.ReleaseComObject(folders);
                folders = null;
            }
            if (root_folder != null)
            {
                Marshal.ReleaseComObject(root_folder);
                root_folder = null;
            }
            if (default_store != null)
            {
                Marshal.ReleaseComObject(default_store);
                default_store = null;
            }
            if (stores != null)
            {
                Marshal.ReleaseComObject(stores);
                stores = null;
            }
            if (rdoSession != null)
            {
                Marshal.ReleaseComObject(rdoSession);
                rdoSession = null;
            }
            if (serv != null)
            {
                serv.Dispose();
            }
        }
    }


}
