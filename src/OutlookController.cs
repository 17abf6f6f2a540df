using Redemption;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Office = Microsoft.Office.Interop.Outlook;

namespace Rentarel.ZALDAZO.OutlookAddin 
{
    /// <summary>
    /// This class defines all outlook functions used throughout the addin
    /// </summary>
    public static partial class OutlookController
    {
        /// <summary>
        /// Returns the SMTP Email-Address for an Outlook Recipient
        /// </summary>
        /// <param name="rec">Recipient Object</param>
        /// <returns>SMTP Email-Address</returns>
        public static String GetRecipientSMTPAddress(Office.Recipient rec)
        {
            const string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";

            if (rec == null)
            {
                throw new System.ArgumentNullException();
            }

            if ((rec.AddressEntry.AddressEntryUserType == Office.OlAddressEntryUserType.olExchangeUserAddressEntry)
                || (rec.AddressEntry.AddressEntryUserType == Office.OlAddressEntryUserType.olExchangeRemoteUserAddressEntry))
            {
                Office.ExchangeUser euRec = rec.AddressEntry.GetExchangeUser();
                if (euRec != null)
                {
                    return euRec.PrimarySmtpAddress;
                }

                return null;
            }

            object pa = rec.PropertyAccessor.GetProperty(PR_SMTP_ADDRESS);

            return pa as string;
        }



        /// <summary>
        /// Returns the SMTP Email-Addresses for an Outlook Recipient-Collection
        /// </summary>
        /// <param name="recs">Recipients Object</param>
        /// <returns>List of SMTP Email-Addresses, splitted by Recipient Type</returns>
        public static List<string> GetRecipientsSMTPAddresses(Office.Recipients recs)
        {
            List<string> l_Addresses = new List<string>();
            string to = "";
            string cc = "";
            string bcc = "";
            string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";

            foreach (Office.Recipient rec in recs)
            {
                if (rec != null)
                {
                    string address = "";

                    if ((rec.AddressEntry.AddressEntryUserType == Office.OlAddressEntryUserType.olExchangeUserAddressEntry)
                        || (rec.AddressEntry.AddressEntryUserType == Office.OlAddressEntryUserType.olExchangeRemoteUserAddressEntry))
                    {
                        Office.ExchangeUser euRec = rec.AddressEntry.GetExchangeUser();
                        if (euRec != null)
                        {
                            address = euRec.PrimarySmtpAddress;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        object pa = rec.PropertyAccessor.GetProperty(PR_SMTP_ADDRESS);
                        address = (pa as string);
                    }

                    if (!String.IsNullOrEmpty(address))
                    {
                        if (rec.Type == (int)Office.OlMailRecipientType.olTo)
                        {
                            to = to + address + ",";
                        }
                        else if (rec.Type == (int)Office.OlMailRecipientType.olCC)
                        {
                            cc = cc + address + ",";
                        }
                        else if (rec.Type == (int)Office.OlMailRecipientType.olBCC)
                        {
                            bcc = bcc + address + ",";
                        }
                    }
                }
            }

            if (!String.IsNullOrEmpty(to))
            {
                to = to.Remove(to.Length - 1); //Remove last separation char
            }

            if (!String.IsNullOrEmpty(cc))
            {
                cc = cc.Remove(cc.Length - 1); //Remove last separation char
            }

            if (!String.IsNullOrEmpty(bcc))
            {
                bcc = bcc.Remove(bcc.Length - 1); //Remove last separation char
            }

            l_Addresses.Add(to);
            l_Addresses.Add(cc);
            l_Addresses.Add(bcc);

            return l_Addresses;
        }

        /// <summary>
        /// Returns the EntryIDs for several Outlook Store objects
        /// </summary>
        /// <returns>Collection of EntryIDs</returns>
        public static List<string> GetOutlookFolders()
        {
            Microsoft.Office.Interop.Outlook._NameSpace ns = Globals.ThisAddIn.Application.GetNamespace("MAPI");

            //GetAllFolderTypes
            List<string> IDs = new List<string>();
            var normalFolders = new List<string>();

            Office.Folders rootFolders = ns.Folders;

            Office.Folder folder = null;

            try
            {
                folder = ns.GetDefaultFolder(Office.OlDefaultFolders.olFolderJunk) as Office.Folder;
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };

            try
            {
                folder = ns.GetDefaultFolder(Office.OlDefaultFolders.olFolderContacts) as Office.Folder;
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };

            try
            {
                folder = ns.GetDefaultFolder(Office.OlDefaultFolders.olFolderCalendar) as Office.Folder;
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };

            try
            {
                folder = ns.GetDefaultFolder(Office.OlDefaultFolders.olFolderSuggestedContacts) as Office.Folder;
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };

            try
            {
                folder = ns.GetDefaultFolder(Office.OlDefaultFolders.olFolderDeletedItems) as Office.Folder;
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };

            try
            {
                folder = ns.GetDefaultFolder(Office.OlDefaultFolders.olFolderDrafts) as Office.Folder;
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };


            if (ns.ExchangeConnectionMode != Office.OlExchangeConnectionMode.olCachedOffline &&
            ns.ExchangeConnectionMode != Office.OlExchangeConnectionMode.olDisconnected &&
            ns.ExchangeConnectionMode != Office.OlExchangeConnectionMode.olNoExchange &&
            ns.ExchangeConnectionMode != Office.OlExchangeConnectionMode.olOffline &&
            ns.ExchangeConnectionMode != Office.OlExchangeConnectionMode.olCachedDisconnected)
            {
                try
                {
                    folder = ns.GetDefaultFolder(Office.OlDefaultFolders.olPublicFoldersAllPublicFolders) as Office.Folder;
                    if (folder != null)
                    {
                        normalFolders.Add(folder.EntryID);
                    }
                }
                //folder type not available
                catch (Exception e) { };

                try
                {
                    folder = ns.GetDefaultFolder(Office.OlDefaultFolders.olFolderSyncIssues) as Office.Folder;
                    if (folder != null)
                    {
                        normalFolders.Add(folder.EntryID);
                    }
                }
                //folder type not available
                catch (Exception e) { };
            }

            // Enumerate the MAPI store folders... 
            foreach (Office.Folder StoreFolder in rootFolders)
            {
                Debug.WriteLine(StoreFolder.FolderPath);
                IDs.Add(StoreFolder.EntryID);

                GetFolders(StoreFolder, StoreFolder, ref IDs, ref normalFolders);
            }

            return IDs;
        }

        /// <summary>
        /// Restricts an Outlook Item Collection by a Property
        /// </summary>
        /// <param name="items">Item Collection</param>
        /// <param name="uniqueID">PropertyIdentifier</param>
        /// <returns>Restricted Item Collection</returns>
        public static Office.Items GetUnprocessedItems(Office.Items items, string uniqueID)
        {
            try
            {
                string filterString = @"@SQL=(""http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/" + uniqueID + @""" IS NULL)";

                Office.Items unprocessedItems = items.Restrict(filterString);

                return unprocessedItems;
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns a value wether a mail is already categorized or has no receiver
        /// </summary>
        /// <param name="mail">Mail Object</param>
        /// <returns>True, when Mail was categorized manually</returns>
        public static bool IsMailCategorized(Office.MailItem mail)
        {
            if (mail != null)
            {
                #region STOPP Manuell kategorisiert
                //Bug24: Nicht beachten, wenn Mail manuell kategorisiert wurde
                if (!String.IsNullOrEmpty(mail.Categories) && (mail.Categories.Contains("Rentarel Client Contact") || mail.Categories.Contains("Rentarel Candidate")))
                {
                    return true;
                }
                #endregion
                #region STOPP ausgehende Mails
                //Bug24: Nicht beachten, wenn es keinen Empfänger gibt bzw. keinen Empfänger-Namen
                if (string.IsNullOrEmpty(mail.ReceivedByEntryID) && string.IsNullOrEmpty(mail.ReceivedByName))
                {
                    return true;
                }
                #endregion STOPP ausgehende Mails
            }

            return false;
        }

        /// <summary>
        /// Returns the SMTP Email-Address for an Outlook Redemption Mail-Sender
        /// </summary>
        /// <param name="mail">Mail Object</param>
        /// <returns>SMTP Email-Address</returns>
        public static String RDOGetSenderSMTPAddress(Redemption.RDOMail mail)
        {
            if (mail == null)
            {
                throw new System.ArgumentNullException();
            }

            String smtpAdress = null;

            try
            {
                Redemption.RDOAddressEntry currentRDOMailSender = null;

                if (mail.SenderEmailType == "EX")
                {
                    currentRDOMailSender = mail.Sender;
                    int PR_SMTP_ADDRESS = 0x39FE001E;

                    if (currentRDOMailSender != null)
                    {
                        smtpAdress = currentRDOMailSender[PR_SMTP_ADDRESS];
                    }
                }
                else
                {
                    smtpAdress = mail.SenderEmailAddress;
                }

                if (currentRDOMailSender != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(currentRDOMailSender);
                    currentRDOMailSender = null;
                }
            }
            catch (Exception e)
            {
                LogFileEntry logEntry = new LogFileEntry();

                logEntry.Date = DateTime.Now;

                if (e != null)
                {
                    try
                    {
                        logEntry.ExceptionName = e.GetType().Name;
                    }
                    finally { }

                    logEntry.ExceptionMessage = e.Message;
                    logEntry.StackTrace = e.StackTrace;
                }
                else
                {
                    logEntry.ExceptionName = "Exception object is null";
                }

                logEntry.CustomMessage = "Caused during OutlookController.RDOGetSenderSMTPAddress";

                LogFile.WriteToLogFile(logEntry);
            }

            return smtpAdress;
        }

        /// <summary>
        /// Returns the SMTP Email-Address for an Outlook Redemption Mail-Sender
        /// </summary>
        /// <param name="mail">Appointment Object</param>
        /// <returns>SMTP Email-Address</returns>
        public static String RDOGetSenderSMTPAddress(Redemption.RDOAppointmentItem mail)
        {
            if (mail == null)
            {
                throw new System.ArgumentNullException();
            }

            String smtpAdress = null;

            try
            {
                Redemption.RDOAddressEntry currentRDOMailSender = null;

                if (mail.SenderEmailType == "EX")
                {
                    currentRDOMailSender = mail.Sender;
                    int PR_SMTP_ADDRESS = 0x39FE001E;

                    if (currentRDOMailSender != null)
                    {
                        smtpAdress = currentRDOMailSender[PR_SMTP_ADDRESS];
                    }
                }
                else
                {
                    smtpAdress = mail.SenderEmailAddress;
                }

                if (currentRDOMailSender != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(currentRDOMailSender);
                    currentRDOMailSender = null;
                }
            }
            catch (Exception e)
            {
                LogFileEntry logEntry = new LogFileEntry();

                logEntry.Date = DateTime.Now;

                if (e != null)
                {
                    try
                    {
                        logEntry.ExceptionName = e.GetType().Name;
                    }
                    finally { }

                    logEntry.ExceptionMessage = e.Message;
                    logEntry.StackTrace = e.StackTrace;
                }
                else
                {
                    logEntry.ExceptionName = "Exception object is null";
                }

                logEntry.CustomMessage = "Caused during OutlookController.RDOGetSenderSMTPAddress";

                LogFile.WriteToLogFile(logEntry);
            }

            return smtpAdress;
        }

        /// <summary>
        /// Returns the SMTP Email-Address for an Outlook Redemption Mail-Recipient
        /// </summary>
        /// <param name="rec">Recipient Object</param>
        /// <returns>SMTP Email-Address</returns>
        public static String RDOGetRecipientSMTPAddress(Redemption.RDORecipient rec)
        {
            if (rec == null)
            {
                return "";
            }

            String smtpAdress = "";

            try
            {
                Redemption.RDOAddressEntry currentRDOMailRecAddressEntry = rec.AddressEntry;

                if (currentRDOMailRecAddressEntry != null)
                {
                    if (currentRDOMailRecAddressEntry.Type == "EX")
                    {
                        int PR_SMTP_ADDRESS = 0x39FE001E;

                        smtpAdress = currentRDOMailRecAddressEntry[PR_SMTP_ADDRESS];
                    }
                    else
                    {
                        smtpAdress = rec.Address;
                    }
                }

                if (currentRDOMailRecAddressEntry != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(currentRDOMailRecAddressEntry);
                    currentRDOMailRecAddressEntry = null;
                }
            }
            catch (Exception e)
            {
                LogFileEntry logEntry = new LogFileEntry();

                logEntry.Date = DateTime.Now;

                if (e != null)
                {
                    try
                    {
                        logEntry.ExceptionName = e.GetType().Name;
                    }
                    finally { }

                    logEntry.ExceptionMessage = e.Message;
                    logEntry.StackTrace = e.StackTrace;
                }
                else
                {
                    logEntry.ExceptionName = "Exception object is null";
                }

                logEntry.CustomMessage = "Caused during OutlookController.RDOGetRecipientSMTPAddress";

                LogFile.WriteToLogFile(logEntry);
            }

            return smtpAdress;
        }



        /// <summary>
        /// Returns the SMTP Email-Addresses for an Outlook Redemption-Recipient-Collection
        /// </summary>
        /// <param name="recs">Recipients Object</param>
        /// <returns>List of SMTP Email-Addresses, splitted by Recipient Type</returns>
        public static List<string> RDOGetRecipientsSMTPAddresses(Redemption.RDORecipients recs)
        {
            List<string> l_Addresses = new List<string>();

            try
            {
                if (recs != null)
                {
                    string to = "";
                    string cc = "";
                    string bcc = "";
                    int PR_SMTP_ADDRESS = 0x39FE001E;

                    //Nicht enumerierbar, daher Zugriff per Index
                    for (int i = 1; i <= recs.Count; i++)
                    {
                        Redemption.RDORecipient rec = null;
                        Redemption.RDOAddressEntry currentRDOMailRecAddressEntry = null;

                        try
                        {
                            rec = recs[i];
                            if (rec != null)
                            {
                                string address = "";
                                currentRDOMailRecAddressEntry = rec.AddressEntry;
                                if (currentRDOMailRecAddressEntry != null)
                                {
                                    if (currentRDOMailRecAddressEntry.Type == "EX")
                                    {
                                        address = currentRDOMailRecAddressEntry[PR_SMTP_ADDRESS];
                                        if (String.IsNullOrEmpty(address) && !String.IsNullOrEmpty(currentRDOMailRecAddressEntry.SMTPAddress))
                                        {
                                            address = currentRDOMailRecAddressEntry.SMTPAddress;
                                        }
                                    }
                                    else
                                    {
                                        address = rec.Address;
                                    }

                                    if (!String.IsNullOrEmpty(address))
                                    {
                                        if (rec.Type == (int)Office.OlMailRecipientType.olTo)
                                        {
                                            to = to + address + ",";
                                        }
                                        else if (rec.Type == (int)Office.OlMailRecipientType.olCC)
                                        {
                                            cc = cc + address + ",";
                                        }
                                        else if (rec.Type == (int)Office.OlMailRecipientType.olBCC)
                                        {
                                            bcc = bcc + address + ",";
                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (rec != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(rec);
                                rec = null;
                            }
                            if (currentRDOMailRecAddressEntry != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(currentRDOMailRecAddressEntry);
                                currentRDOMailRecAddressEntry = null;
                            }
                        }
                    }

                    if (!String.IsNullOrEmpty(to))
                    {
                        to = to.Remove(to.Length - 1); //Remove last separation char
                    }

                    if (!String.IsNullOrEmpty(cc))
                    {
                        cc = cc.Remove(cc.Length - 1); //Remove last separation char
                    }

                    if (!String.IsNullOrEmpty(bcc))
                    {
                        bcc = bcc.Remove(bcc.Length - 1); //Remove last separation char
                    }

                    l_Addresses.Add(to);
                    l_Addresses.Add(cc);
                    l_Addresses.Add(bcc);
                }
            }
            catch (Exception e)
            {
                LogFileEntry logEntry = new LogFileEntry();

                logEntry.Date = DateTime.Now;

                if (e != null)
                {
                    try
                    {
                        logEntry.ExceptionName = e.GetType().Name;
                    }
                    finally { }

                    logEntry.ExceptionMessage = e.Message;
                    logEntry.StackTrace = e.StackTrace;
                }
                else
                {
                    logEntry.ExceptionName = "Exception object is null";
                }

                logEntry.CustomMessage = "Caused during OutlookController.RDOGetRecipientsSMTPAddresses";

                LogFile.WriteToLogFile(logEntry);
            }

            return l_Addresses;
        }

        /// <summary>
        /// Returns a value wether a mail is already categorized
        /// </summary>
        /// <param name="mail">Mail Object</param>
        /// <returns>True, when Mail was categorized manually</returns>
        public static bool RDOIsMailCategorized(Redemption.RDOMail mail)
        {
            bool result = false;

            if (mail != null)
            {
                #region STOPP Manuell kategorisiert
                //Bug24: Nicht beachten, wenn Mail manuell kategorisiert wurde
                if (!String.IsNullOrEmpty(mail.Categories) && (mail.Categories.Contains("Rentarel Client Contact") || mail.Categories.Contains("Rentarel Candidate")))
                {
                    result = true;
                }
                #endregion
            }

            return result;
        }

        /// <summary>
        /// Returns the EntryIDs for several Outlook Store objects
        /// </summary>
        /// <returns>Collection of EntryIDs</returns>
        public static List<string> RDOGetOutlookFolders(Redemption.RDOSession rdoSession = null)
        {
            bool bReleaseSession = false;

            if (rdoSession == null)
            {
                bReleaseSession = true;

                rdoSession = new Redemption.RDOSession();
                rdoSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;
            }

            //GetAllFolderTypes
            List<string> IDs = new List<string>();
            var normalFolders = new List<string>();

            Redemption.RDOStores rdoStores = rdoSession.Stores;
            Redemption.RDOStore rdoStore = rdoStores.DefaultStore;

            Redemption.RDOFolder rootFolder = rdoStore.IPMRootFolder;

            Redemption.RDOFolders rootFolders = rootFolder.Folders;

            Redemption.RDOFolder folder = null;

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderJunk);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderContacts);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderCalendar);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderSuggestedContacts);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderDeletedItems);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderDrafts);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderJournal);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderRssSubscriptions);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderConflicts);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderLocalFailures);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderManagedEmail);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderNotes);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderOutbox);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderServerFailures);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderTasks);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            try
            {
                folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderToDo);
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };
            if (folder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                folder = null;
            }

            if (rdoSession.ExchangeConnectionMode != Redemption.rdoExchangeConnectionMode.olCachedOffline &&
            rdoSession.ExchangeConnectionMode != Redemption.rdoExchangeConnectionMode.olDisconnected &&
            rdoSession.ExchangeConnectionMode != Redemption.rdoExchangeConnectionMode.olNoExchange &&
            rdoSession.ExchangeConnectionMode != Redemption.rdoExchangeConnectionMode.olOffline &&
            rdoSession.ExchangeConnectionMode != Redemption.rdoExchangeConnectionMode.olCachedDisconnected)
            {
                try
                {
                    folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olPublicFoldersAllPublicFolders);
                    if (folder != null)
                    {
                        normalFolders.Add(folder.EntryID);
                    }
                }
                //folder type not available
                catch (Exception e) { };
                if (folder != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                    folder = null;
                }

                try
                {
                    folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderSyncIssues);
                    if (folder != null)
                    {
                        normalFolders.Add(folder.EntryID);
                    }
                }
                //folder type not available
                catch (Exception e) { };
                if (folder != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                    folder = null;
                }

                try
                {
                    folder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olPublicFoldersFavorites);
                    if (folder != null)
                    {
                        normalFolders.Add(folder.EntryID);
                    }
                }
                //folder type not available
                catch (Exception e) { };
                if (folder != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                    folder = null;
                }
            }

            for (int i = 1; i <= rootFolders.Count; i++)
            {
                Redemption.RDOFolder StoreFolder = rootFolders[i];

                if (!normalFolders.Contains(StoreFolder.EntryID))
                {
                    IDs.Add(StoreFolder.EntryID);

                    RDOGetFolders(StoreFolder, StoreFolder, ref IDs, ref normalFolders);
                }

                //Improve Garbage Collection for Outlook Object
                if (StoreFolder != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(StoreFolder);
                    StoreFolder = null;
                }
            }

            //Improve Garbage Collection for Outlook Object
            if (rootFolders != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rootFolders);
                rootFolders = null;
            }
            if (rootFolder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rootFolder);
                rootFolder = null;
            }
            if (rdoStore != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoStore);
                rdoStore = null;
            }
            if (rdoStores != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoStores);
                rdoStores = null;
            }

            if (bReleaseSession && rdoSession != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoSession);
                rdoSession = null;
            }

            return IDs;
        }

        /// <summary>
        /// Restricts an Outlook Item Collection by a Property
        /// </summary>
        /// <param name="items">Item Collection</param>
        /// <param name="uniqueID">PropertyIdentifier</param>
        /// <returns>Restricted Item Collection</returns>
        public static Redemption.RDOItems RDOGetUnprocessedItems(Redemption.RDOItems items, string uniqueID)
        {
            try
            {
                string filterString = @"""http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/" + uniqueID + @""" IS NULL";

                Redemption.RDOItems rdoResItems = items.Restrict(filterString);

                return rdoResItems;
            }
            catch (Exception e)
            {
                LogFileEntry logEntry = new LogFileEntry();

                logEntry.Date = DateTime.Now;

                if (e != null)
                {
                    try
                    {
                        logEntry.ExceptionName = e.GetType().Name;
                    }
                    finally { }

                    logEntry.ExceptionMessage = e.Message;
                    logEntry.StackTrace = e.StackTrace;
                }
                else
                {
                    logEntry.ExceptionName = "Exception object is null";
                }

                logEntry.CustomMessage = "Caused during OutlookController.RDOGetUnprocessedItems";

                LogFile.WriteToLogFile(logEntry);

                return null;
            }
        }
    }
}
