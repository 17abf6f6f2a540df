using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using Redemption;
using Rentarel.ZALDAZO.OutlookAddin.MSOServ;
using Outlook = Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// This class defines all outlook functions used throughout the addin
    /// </summary>
    public static class OutlookController
    {
        /// <summary>
        /// Returns the SMTP Email-Address for an Outlook Recipient
        /// </summary>
        /// <param name="rec">Recipient Object</param>
        /// <returns>SMTP Email-Address</returns>
        public static String GetRecipientSMTPAddress(Outlook.Recipient rec)
        {
            const string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";

            if (rec == null)
            {
                throw new System.ArgumentNullException();
            }

            if ((rec.AddressEntry.AddressEntryUserType == Outlook.OlAddressEntryUserType.olExchangeUserAddressEntry)
                || (rec.AddressEntry.AddressEntryUserType == Outlook.OlAddressEntryUserType.olExchangeRemoteUserAddressEntry))
            {
                Outlook.ExchangeUser euRec = rec.AddressEntry.GetExchangeUser();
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
        public static List<string> GetRecipientsSMTPAddresses(Outlook.Recipients recs)
        {
            List<string> l_Addresses = new List<string>();
            string to = "";
            string cc = "";
            string bcc = "";
            string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";

            foreach (Outlook.Recipient rec in recs)
            {
                if (rec != null)
                {
                    string address = "";

                    if ((rec.AddressEntry.AddressEntryUserType == Outlook.OlAddressEntryUserType.olExchangeUserAddressEntry)
                        || (rec.AddressEntry.AddressEntryUserType == Outlook.OlAddressEntryUserType.olExchangeRemoteUserAddressEntry))
                    {
                        Outlook.ExchangeUser euRec = rec.AddressEntry.GetExchangeUser();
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
                        if (rec.Type == (int)Outlook.OlMailRecipientType.olTo)
                        {
                            to = to + address + ",";
                        }
                        else if (rec.Type == (int)Outlook.OlMailRecipientType.olCC)
                        {
                            cc = cc + address + ",";
                        }
                        else if (rec.Type == (int)Outlook.OlMailRecipientType.olBCC)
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

            Outlook.Folders rootFolders = ns.Folders;

            Outlook.Folder folder = null;

            try
            {
                folder = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderJunk) as Outlook.Folder;
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };

            try
            {
                folder = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts) as Outlook.Folder;
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };

            try
            {
                folder = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar) as Outlook.Folder;
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };

            try
            {
                folder = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSuggestedContacts) as Outlook.Folder;
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };

            try
            {
                folder = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderDeletedItems) as Outlook.Folder;
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };

            try
            {
                folder = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderDrafts) as Outlook.Folder;
                if (folder != null)
                {
                    normalFolders.Add(folder.EntryID);
                }
            }
            //folder type not available
            catch (Exception e) { };


            if (ns.ExchangeConnectionMode != Outlook.OlExchangeConnectionMode.olCachedOffline &&
            ns.ExchangeConnectionMode != Outlook.OlExchangeConnectionMode.olDisconnected &&
            ns.ExchangeConnectionMode != Outlook.OlExchangeConnectionMode.olNoExchange &&
            ns.ExchangeConnectionMode != Outlook.OlExchangeConnectionMode.olOffline &&
            ns.ExchangeConnectionMode != Outlook.OlExchangeConnectionMode.olCachedDisconnected)
            {
                try
                {
                    folder = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olPublicFoldersAllPublicFolders) as Outlook.Folder;
                    if (folder != null)
                    {
                        normalFolders.Add(folder.EntryID);
                    }
                }
                //folder type not available
                catch (Exception e) { };

                try
                {
                    folder = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSyncIssues) as Outlook.Folder;
                    if (folder != null)
                    {
                        normalFolders.Add(folder.EntryID);
                    }
                }
                //folder type not available
                catch (Exception e) { };
            }

            // Enumerate the MAPI store folders... 
            foreach (Outlook.Folder StoreFolder in rootFolders)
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
        public static Outlook.Items GetUnprocessedItems(Outlook.Items items, string uniqueID)
        {
            try
            {
                string filterString = @"@SQL=(""http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/" + uniqueID + @""" IS NULL)";

                Outlook.Items unprocessedItems = items.Restrict(filterString);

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
        public static bool IsMailCategorized(Outlook.MailItem mail)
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
                                        if (rec.Type == (int)Outlook.OlMailRecipientType.olTo)
                                        {
                                            to = to + address + ",";
                                        }
                                        else if (rec.Type == (int)Outlook.OlMailRecipientType.olCC)
                                        {
                                            cc = cc + address + ",";
                                        }
                                        else if (rec.Type == (int)Outlook.OlMailRecipientType.olBCC)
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

        public static void CategorizeAndSyncEmailSet(Microsoft.Office.Interop.Outlook.Items items, int startIndex, int endIndex)
        {
            try
            {
                if (items.Count > 0)
                {
                    MSOServiceAccess svcClient = new MSOServiceAccess();

                    string strMail = "";
                    int idx = startIndex;

                    List<string> lstSenderMail = new List<string>();
                    for (idx = startIndex; idx < endIndex; idx++)
                    {
                        if (items[idx] is Microsoft.Office.Interop.Outlook.MailItem)
                        {
                            Microsoft.Office.Interop.Outlook.MailItem mail = items[idx] as Microsoft.Office.Interop.Outlook.MailItem;
                            strMail = GetSenderSMTPAddress(mail);
                            if (!string.IsNullOrEmpty(strMail))
                            {
                                lstSenderMail.Add(strMail + ';' + idx.ToString());
                            }

                            Microsoft.Office.Interop.Outlook.UserProperty up = mail.UserProperties["ZALDAZOEmailCategorized"];
                            if (up == null)
                            {
                                mail.UserProperties.Add("ZALDAZOEmailCategorized", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, true, System.Reflection.Missing.Value);
                            }
                            mail.UserProperties["ZALDAZOEmailCategorized"].Value = "1";
                            mail.Save();
                        }
                    }

                    try
                    {
                        string[] categories = svcClient.Service.GetCategoryForSenders(svcClient.ZaldazoUserID, lstSenderMail.ToArray());
                        if (categories.Length > 0)
                        {
                            for (idx = 0; idx < categories.Length; idx++)
                            {
                                if (!string.IsNullOrEmpty(categories[idx]))
                                {
                                    string[] resultTempType = categories[idx].Split(';');
                                    foreach (string tempData in resultTempType)
                                    {
                                        string[] results = tempData.Split(',');
                                        string typeResult = results[0];
                                        string idResult = results[1];
                                        int mailResult = Convert.ToInt32(results[2]);

                                        Microsoft.Office.Interop.Outlook.MailItem mail = items[mailResult] as Microsoft.Office.Interop.Outlook.MailItem;
                                        if (typeResult == "Candidate")
                                        {
                                            if (string.IsNullOrEmpty(mail.Categories))
                                                mail.Categories = "Rentarel Candidate";
                                            else if (!mail.Categories.Contains("Rentarel Candidate"))
                                                mail.Categories += ",Rentarel Candidate";

                                            Microsoft.Office.Interop.Outlook.UserProperty up = mail.UserProperties["ZALDAZO.CandidateID"];
                                            if (up == null)
                                            {
                                                mail.UserProperties.Add("ZALDAZO.CandidateID", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, true, System.Reflection.Missing.Value);
                                            }
                                            mail.UserProperties["ZALDAZO.CandidateID"].Value = idResult;
                                        }
                                        else if (typeResult == "Contact")
                                        {
                                            if (string.IsNullOrEmpty(mail.Categories))
                                                mail.Categories = "Rentarel Client Contact";
                                            else if (!mail.Categories.Contains("Rentarel Client Contact"))
                                                mail.Categories += ",Rentarel Client Contact";

                                            Microsoft.Office.Interop.Outlook.UserProperty up = mail.UserProperties["ZALDAZO.ContactID"];
                                            if (up == null)
                                            {
                                                mail.UserProperties.Add("ZALDAZO.ContactID", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, true, System.Reflection.Missing.Value);
                                            }
                                            mail.UserProperties["ZALDAZO.ContactID"].Value = idResult;
                                        }

                                        mail.Save();
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        Debug.WriteLine("ERROR");
                        return;
                    }

                    for (idx = startIndex; idx < endIndex; idx++)
                    {
                        if (items[idx] is Microsoft.Office.Interop.Outlook.MailItem)
                        {
                            Microsoft.Office.Interop.Outlook.MailItem mail = items[idx] as Microsoft.Office.Interop.Outlook.MailItem;
                            if (IsMailCategorized(mail))
                            {
                                string resultSyncEmail = SyncEmail(mail, false);
                                if (resultSyncEmail == "1" || resultSyncEmail == "2")
                                {
                                    Microsoft.Office.Interop.Outlook.UserProperty up = mail.UserProperties[svcClient.UniqueID];
                                    if (up == null)
                                    {
                                        mail.UserProperties.Add(svcClient.UniqueID, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, true, System.Reflection.Missing.Value);
                                    }
                                    mail.UserProperties[svcClient.UniqueID].Value = "1";
                                }
                            }
                            else
                            {
                                Microsoft.Office.Interop.Outlook.UserProperty up = mail.UserProperties[svcClient.UniqueID];
                                if (up == null)
                                {
                                    mail.UserProperties.Add(svcClient.UniqueID, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, true, System.Reflection.Missing.Value);
                                }
                                mail.UserProperties[svcClient.UniqueID].Value = "1";
                            }
                            mail.Save();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.WriteLine("ERROR!!!!! -- " + exception.Message);
            }
        }
        public static void CategorizeAndSyncNewEmails()
        {
            Debug.WriteLine("Processing new emails");
            List<string> lstFolders = GetOutlookFolders();
            MSOServiceAccess svcClient = new MSOServiceAccess();
            if (lstFolders.Count > 0)
            {
                foreach (string f in lstFolders)
                {
                    try
                    {
                        Microsoft.Office.Interop.Outlook._NameSpace nameSpace = Globals.ThisAddIn.Application.GetNamespace("MAPI");
                        Microsoft.Office.Interop.Outlook.Folder folder = nameSpace.GetFolderFromID(f) as Microsoft.Office.Interop.Outlook.Folder;
                        if (folder != null && folder.Items.Count > 0)
                        {
                            var items = GetUnprocessedItems(folder.Items, svcClient.UniqueID);
                            for (int i = 1; i <= items.Count; i++)
                            {
                                if (i > items.Count) i = items.Count;
                                if (items[i] is Microsoft.Office.Interop.Outlook.MailItem)
                                {
                                    Microsoft.Office.Interop.Outlook.MailItem mail = items[i] as Microsoft.Office.Interop.Outlook.MailItem;
                                    //************ CATEGORIZE ***********//
                                    CategorizeEmail(mail);
                                    if (IsMailCategorized(mail))
                                    {
                                        //************ SYNC ***********//
                                        string resultSyncEmail = SyncEmail(mail, false);
                                        if (resultSyncEmail == "1" || resultSyncEmail == "2")
                                        {
                                            Microsoft.Office.Interop.Outlook.UserProperty up = mail.UserProperties[svcClient.UniqueID];
                                            if (up == null)
                                            {
                                                mail.UserProperties.Add(svcClient.UniqueID, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, true, System.Reflection.Missing.Value);
                                            }
                                            mail.UserProperties[svcClient.UniqueID].Value = "1";
                                        }
                                        mail.Save();
                                    }
                                    else
                                    {
                                        Microsoft.Office.Interop.Outlook.UserProperty up = mail.UserProperties[svcClient.UniqueID];
                                        if (up == null)
                                        {
                                            mail.UserProperties.Add(svcClient.UniqueID, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, true, System.Reflection.Missing.Value);
                                        }
                                        mail.UserProperties[svcClient.UniqueID].Value = "1";
                                        mail.Save();
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.WriteLine(e.Message);
                    }
                }
            }

            svcClient.Close();
        }
        public static string ParseTextContact(string text, int clientID)
        {
            string resultCandidateID = "";

            if (!string.IsNullOrEmpty(text))
            {
                Random rnd = new Random();
                int randomNumber = rnd.Next(123, 456);
                string tempFileName = "MS_Contact_Parse" + randomNumber.ToString() + ".txt";

                string tempFilePath = System.IO.Path.GetTempPath() + "\\" + tempFileName;

                using (System.IO.StreamWriter sw = System.IO.File.CreateText(tempFilePath))
                {
                    sw.WriteLine(text);
                }

                MSOServiceAccess svcClient = new MSOServiceAccess();
                resultCandidateID = svcClient.Service.ParseContactDaxtra(System.IO.File.ReadAllBytes(tempFilePath), System.IO.Path.GetExtension(tempFilePath), svcClient.ZaldazoUserID.ToString(), clientID);

                System.IO.File.Delete(tempFilePath);
            }

            return resultCandidateID;
        }
        public static string ParseAttachment(Microsoft.Office.Interop.Outlook.Attachment attachment, int attachToJobOrderID, int attachToHotListID)
        {
            string resultCandidateID = "";

            if (attachment != null)
            {
                var tempFilePath = GetAttachmentTempPath(System.IO.Path.GetTempPath(), attachment.FileName);
                attachment.SaveAsFile(tempFilePath);
                var fileBytes = System.IO.File.ReadAllBytes(tempFilePath);
                var fileExtension = System.IO.Path.GetExtension(tempFilePath);


                MSOServiceAccess svcClient = new MSOServiceAccess();
                resultCandidateID = svcClient.Service.ParseResumeDaxtra(fileBytes, fileExtension, attachment.FileName, svcClient.ZaldazoUserID.ToString(), attachToJobOrderID, attachToHotListID, 0, 0);

                System.IO.File.Delete(tempFilePath);
            }

            return resultCandidateID;
        }
        public static string UploadAttachmentToCandidate(Microsoft.Office.Interop.Outlook.Attachment attachment, int documenttypeid, string candidateid)
        {
            string resultCandidateID = "";

            if (attachment != null)
            {
                var tempFilePath = GetAttachmentTempPath(System.IO.Path.GetTempPath(), attachment.FileName);
                attachment.SaveAsFile(tempFilePath);
                var fileBytes = System.IO.File.ReadAllBytes(tempFilePath);
                var fileExtension = System.IO.Path.GetExtension(tempFilePath);

                MSOServiceAccess svcClient = new MSOServiceAccess();
                resultCandidateID = svcClient.Service.UploadDocument(svcClient.ZaldazoUserID, candidateid, "", "", documenttypeid.ToString(), fileBytes, fileExtension, attachment.FileName);

                System.IO.File.Delete(tempFilePath);
            }

            return resultCandidateID;
        }
        public static string UploadAttachmentToContact(Microsoft.Office.Interop.Outlook.Attachment attachment, int documenttypeid, string contactid)
        {
            string resultCandidateID = "";

            if (attachment != null)
            {
                var tempFilePath = GetAttachmentTempPath(System.IO.Path.GetTempPath(), attachment.FileName);
                attachment.SaveAsFile(tempFilePath);
                var fileBytes = System.IO.File.ReadAllBytes(tempFilePath);
                var fileExtension = System.IO.Path.GetExtension(tempFilePath);

                MSOServiceAccess svcClient = new MSOServiceAccess();
                resultCandidateID = svcClient.Service.UploadDocument(svcClient.ZaldazoUserID, "", contactid, "", documenttypeid.ToString(), fileBytes, fileExtension, attachment.FileName);

                System.IO.File.Delete(tempFilePath);
            }

            return resultCandidateID;
        }
        public static string UploadAttachmentToJobOrder(Microsoft.Office.Interop.Outlook.Attachment attachment, int documenttypeid, string jobid)
        {
            string resultCandidateID = "";

            if (attachment != null)
            {
                var tempFilePath = GetAttachmentTempPath(System.IO.Path.GetTempPath(), attachment.FileName);
                attachment.SaveAsFile(tempFilePath);
                var fileBytes = System.IO.File.ReadAllBytes(tempFilePath);
                var fileExtension = System.IO.Path.GetExtension(tempFilePath);

                MSOServiceAccess svcClient = new MSOServiceAccess();
                resultCandidateID = svcClient.Service.UploadDocument(svcClient.ZaldazoUserID, "", "", jobid, documenttypeid.ToString(), fileBytes, fileExtension, attachment.FileName);

                System.IO.File.Delete(tempFilePath);
            }

            return resultCandidateID;
        }
        public static string SyncEmail(Microsoft.Office.Interop.Outlook.MailItem mail, bool syncAttachments)
        {
            int[] emptyIntArr = new int[0];
            return SyncEmail(mail, syncAttachments, emptyIntArr, emptyIntArr);
        }
        private static string GetAttachmentTempPath(string folder, string fileName)
        {
            string baseFolder = System.IO.Path.GetFullPath(folder).TrimEnd('\\') + "\\";
            string filePath = System.IO.Path.GetFullPath(baseFolder + System.IO.Path.GetFileName(fileName));
            if (filePath.Length <= baseFolder.Length || !filePath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid attachment file name.", "fileName");
            }
            return filePath;
        }
        public static string SyncEmail(Microsoft.Office.Interop.Outlook.MailItem mail, bool syncAttachments, int[] addToCandidateIDs, int[] addToContactIDs)
        {
            string strEmailSynced = "";
            string idEmail = "";
            bool bExecute = false;
            if (mail != null)
            {
                MSOServiceAccess svcClient = new MSOServiceAccess();
                //First - to check if email already synced
                if (mail.UserProperties["MailItemID"] != null)
                {
                    string[] parseResult = (mail.UserProperties["MailItemID"].Value as string).Split(';');
                    if (parseResult.Length < 2)
                    {
                        strEmailSynced = "2";
                    }
                    else
                    {
                        if (string.Compare(parseResult[1].Trim(), svcClient.InboxFolderID) == 0 || string.Compare(parseResult[1].Trim(), svcClient.SentFolderID) == 0)
                        {
                            strEmailSynced = "2";
                        }
                        else
                        {
                            bExecute = true;
                        }
                    }

                }
                else
                {
                    bExecute = true;
                }

                if (bExecute)
                {
                    bool blnSent = false;
                    if (string.IsNullOrEmpty(mail.ReceivedByEntryID) && string.IsNullOrEmpty(mail.ReceivedByName))
                    {
                        blnSent = true;
                    }
                    string sender = GetSenderSMTPAddress(mail);
                    var addresses = GetRecipientsSMTPAddresses(mail.Recipients);
                    DateTime sentDT = (mail.ReceivedTime).ToUniversalTime();

                    string messageID = string.Empty;

                    var resultSync = svcClient.Service.SyncEmail(svcClient.ZaldazoUserID, blnSent, sentDT, sender, addresses[0], addresses[1],
                                                                    addresses[2], mail.HTMLBody, mail.Subject, addToCandidateIDs, addToContactIDs, messageID);
                    idEmail = resultSync;

                    if (!string.IsNullOrEmpty(resultSync))
                    {
                        strEmailSynced = "1";
                        if (mail.UserProperties["MailItemID"] == null)
                        {
                            mail.UserProperties.Add("MailItemID", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, true, System.Reflection.Missing.Value);
                        }
                        if (blnSent)
                        {
                            mail.UserProperties["MailItemID"].Value = resultSync + ';' + svcClient.SentFolderID;
                        }
                        else
                        {
                            mail.UserProperties["MailItemID"].Value = resultSync + ';' + svcClient.InboxFolderID;
                        }
                        mail.Save();
                    }
                    else
                    {
                        strEmailSynced = "0";
                    }
                }

                if (syncAttachments && (strEmailSynced == "1" || strEmailSynced == "2") && mail.UserProperties["AttachmentsSynced"] == null)
                {
                    if (strEmailSynced == "2")
                    {
                        string[] parseResult = (mail.UserProperties["MailItemID"].Value as string).Split(';');
                        if (parseResult.Length >= 2)
                        {
                            idEmail = parseResult[0];
                        }
                    }

                    if (!string.IsNullOrEmpty(idEmail))
                    {
                        string tempPath = System.IO.Path.GetTempPath() + "\\" + idEmail;
                        var tempFolder = System.IO.Directory.CreateDirectory(System.IO.Path.GetTempPath() + "\\" + idEmail);
                        if (tempFolder.Exists)
                        {
                            foreach (Microsoft.Office.Interop.Outlook.Attachment att in mail.Attachments)
                            {
                                var tempFilePath = GetAttachmentTempPath(tempPath, att.FileName);
                                att.SaveAsFile(tempFilePath);
                                var fileBytes = System.IO.File.ReadAllBytes(tempFilePath);
                                var resultSyncAttachment = svcClient.Service.ParseEmailAttachment(svcClient.ZaldazoUserID, Convert.ToInt32(idEmail), fileBytes, att.FileName);

                            }

                            mail.UserProperties.Add("AttachmentsSynced", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, true, System.Reflection.Missing.Value);
                            mail.UserProperties["AttachmentsSynced"].Value = "1";
                            if (strEmailSynced == "2")
                            {
                                strEmailSynced = "3";
                            }
                            mail.Save();

                            tempFolder.Delete(true);
                        }
                    }
                }
                svcClient.Close();
            }
            return strEmailSynced;
        }
        public static string[][] GetZaldazoJobOrderMatchLists(string joborderid)
        {
            string[][] pJobMatchs = null;
            if (!string.IsNullOrEmpty(joborderid))
            {
                MSOServiceAccess svcClient = new MSOServiceAccess();

                pJobMatchs = svcClient.Service.GetJobOrderMatchLists(svcClient.ZaldazoUserID, Convert.ToInt32(joborderid));
                svcClient.Close();
            }

            return pJobMatchs;
        }
        public static string[][] GetZaldazoJobOrders(string searchString)
        {
            string[][] pJobOrders = null;
            if (!string.IsNullOrEmpty(searchString))
            {
                MSOServiceAccess svcClient = new MSOServiceAccess();

                pJobOrders = svcClient.Service.GetJobOrders(svcClient.ZaldazoUserID, searchString);
                svcClient.Close();
            }

            return pJobOrders;
        }
        public static string[][] GetZaldazoClientContacts(string searchString)
        {
            string[][] pClientContacts = null;
            if (!string.IsNullOrEmpty(searchString))
            {
                MSOServiceAccess svcClient = new MSOServiceAccess();

                pClientContacts = svcClient.Service.GetClientContacts(svcClient.ZaldazoUserID, searchString);
                svcClient.Close();
            }

            return pClientContacts;
        }
        public static string[][] GetZaldazoClientContactList(string clientid)
        {
            string[][] pClientContacts = null;
            if (!string.IsNullOrEmpty(clientid))
            {
                MSOServiceAccess svcClient = new MSOServiceAccess();

                pClientContacts = svcClient.Service.GetClientContactList(svcClient.ZaldazoUserID, Convert.ToInt32(clientid));
                svcClient.Close();
            }

            return pClientContacts;
        }
        public static string[][] GetZaldazoCandidates(string searchString)
        {
            string[][] pCandidates = null;
            if (!string.IsNullOrEmpty(searchString))
            {
                MSOServiceAccess svcClient = new MSOServiceAccess();

                pCandidates = svcClient.Service.GetCandidates(svcClient.ZaldazoUserID, searchString);
                svcClient.Close();
            }

            return pCandidates;
        }
        public static string[][] GetZaldazoClients(string searchString)
        {
            string[][] pClients = null;
            if (!string.IsNullOrEmpty(searchString))
            {
                MSOServiceAccess svcClient = new MSOServiceAccess();

                pClients = svcClient.Service.GetClients(svcClient.ZaldazoUserID, searchString);
                svcClient.Close();
            }

            return pClients;
        }
        public static string[][] GetZaldazoHotLists(string searchString)
        {
            string[][] pHotLists = null;
            if (!string.IsNullOrEmpty(searchString))
            {
                MSOServiceAccess svcClient = new MSOServiceAccess();

                pHotLists = svcClient.Service.GetHotlists(svcClient.ZaldazoUserID, searchString);
                svcClient.Close();
            }

            return pHotLists;
        }
        public static string[][] GetZaldazoCandidateDocTypes()
        {
            string[][] pDocumentTypes = null;
            MSOServiceAccess svcClient = new MSOServiceAccess();

            pDocumentTypes = svcClient.Service.GetCandidateDocumentTypes(svcClient.ZaldazoUserID);
            svcClient.Close();

            return pDocumentTypes;
        }
        public static string[][] GetZaldazoJobDocTypes()
        {
            string[][] pDocumentTypes = null;
            MSOServiceAccess svcClient = new MSOServiceAccess();

            pDocumentTypes = svcClient.Service.GetJobDocumentTypes(svcClient.ZaldazoUserID);
            svcClient.Close();

            return pDocumentTypes;
        }
        public static string[][] GetZaldazoContactDocTypes()
        {
            string[][] pDocumentTypes = null;
            MSOServiceAccess svcClient = new MSOServiceAccess();

            pDocumentTypes = svcClient.Service.GetContactDocumentTypes(svcClient.ZaldazoUserID);
            svcClient.Close();

            return pDocumentTypes;
        }
        public static string[][] GetZaldazoMarketingSourceTypes()
        {
            string[][] pMarketingSources = null;
            MSOServiceAccess svcClient = new MSOServiceAccess();

            pMarketingSources = svcClient.Service.GetMarketingSources(svcClient.ZaldazoUserID);
            svcClient.Close();

            return pMarketingSources;
        }
        public static string[][] GetZaldazoEmploymentTypes()
        {
            string[][] pEmploymentTypes = null;
            MSOServiceAccess svcClient = new MSOServiceAccess();

            pEmploymentTypes = svcClient.Service.GetEmploymentTypes(svcClient.ZaldazoUserID);
            svcClient.Close();

            return pEmploymentTypes;
        }
        public static int CreateNewJobOrderMatchList(int joborderid)
        {
            int jml = 0;
            MSOServiceAccess svcClient = new MSOServiceAccess();
            var resultCreateList = svcClient.Service.CreateNewJobOrderMatchList(svcClient.ZaldazoUserID, joborderid);
            if (!string.IsNullOrEmpty(resultCreateList))
            {
                jml = Convert.ToInt32(resultCreateList);
            }
            return jml;
        }
        public static string GetCandidateNameFromID(int candid)
        {
            string resultCandidateName = "";
            MSOServiceAccess svcClient = new MSOServiceAccess();
            resultCandidateName = svcClient.Service.GetCandidateNameFromID(svcClient.ZaldazoUserID, candid);
            return resultCandidateName;
        }
        public static string GetContactNameFromID(int contactid)
        {
            string resultContactName = "";
            MSOServiceAccess svcClient = new MSOServiceAccess();
            resultContactName = svcClient.Service.GetContactNameFromID(svcClient.ZaldazoUserID, contactid);
            return resultContactName;
        }
        private static void GetSentEmailsFromZALDAZO()
        {
            MSOServiceAccess svcClient = new MSOServiceAccess();
            if (svcClient.SetupCompleted)
            {
                Redemption.RDOSession rdoSession = new Redemption.RDOSession();
                rdoSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;

                Redemption.RDOFolder rdoSentMail = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderSentMail);

                Redemption.RDOItems rdoMailItems = rdoSentMail.Items;

                Redemption.RDOAddressEntry rdoCurrentUser = rdoSession.CurrentUser;

                Redemption.RDOMail rdoNewMail = null;
                Redemption.RDORecipients rdoNewMailRecipients = null;
                Redemption.RDORecipient rdoMailRecipient = null;
                Redemption.RDORecipient rdoMailRecipientCC = null;
                Redemption.RDOAttachments rdoMailAttachments = null;
                Redemption.RDOAttachment rdoMailAttachment = null;
                Redemption.RDOUserProperties rdoMailUserProperties = null;
                Redemption.RDOUserProperty rdoMailUserProperty = null;

                for (int loopotherEmails = 0; loopotherEmails < 10; loopotherEmails++)
                {
                    var JSONCURASentEmails = svcClient.Service.GetZALDAZOSentEmails(svcClient.ZaldazoUserID);

                    if (!string.IsNullOrEmpty(JSONCURASentEmails) && JSONCURASentEmails != "0")
                    {
                        ZALDAZOMailItemList jmiResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALDAZOMailItemList>(JSONCURASentEmails);

                        if (jmiResult != null)
                        {
                            List<int> jmiMailItemIDs = new List<int>();


                            if (rdoSession.LoggedOn)
                            {
                                string tempPath = System.IO.Path.GetTempPath() + "\\";

                                foreach (var jmi in jmiResult.ZALDAZOMailItems)
                                {
                                    try
                                    {
                                        rdoNewMail = rdoMailItems.Add("IPM.Note");

                                        rdoNewMail.Subject = jmi.Subject;
                                        rdoNewMail.BodyFormat = (int)Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML;
                                        rdoNewMail.HTMLBody = jmi.Body;

                                        rdoNewMailRecipients = rdoNewMail.Recipients;
                                        rdoMailRecipient = rdoNewMailRecipients.Add(jmi.MailTo);
                                        rdoMailRecipient.Type = (int)Microsoft.Office.Interop.Outlook.OlMailRecipientType.olTo;
                                        rdoMailRecipient.Resolve();
                                        if (!string.IsNullOrEmpty(jmi.CC))
                                        {
                                            string[] ccAddress = jmi.CC.Split(',');
                                            foreach (var ccadd in ccAddress)
                                            {
                                                rdoMailRecipientCC = null;
                                                rdoMailRecipientCC = rdoNewMailRecipients.Add(ccadd);
                                                rdoMailRecipientCC.Type = (int)Microsoft.Office.Interop.Outlook.OlMailRecipientType.olCC;
                                                rdoMailRecipientCC.Resolve();

                                                if (rdoMailRecipientCC != null)
                                                {
                                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoMailRecipientCC);
                                                    rdoMailRecipientCC = null;
                                                }
                                            }
                                        }


                                        var localTimeZone = System.TimeZone.CurrentTimeZone;
                                        TimeSpan currentOffset = localTimeZone.GetUtcOffset(DateTime.Now);

                                        rdoNewMail.SentOn = jmi.ReceivedSentOn.Add(currentOffset);
                                        rdoNewMail.Sender = rdoCurrentUser;
                                        rdoNewMail.Sent = true;
                                        rdoNewMail.UnRead = false;

                                        if (jmi.Attachments != null && jmi.Attachments.Count > 0)
                                        {
                                            rdoMailAttachments = rdoNewMail.Attachments;
                                            foreach (var att in jmi.Attachments)
                                            {
                                                var fileBytes = Convert.FromBase64String(att.AttachmentBase64);

                                                rdoMailAttachment = null;
                                                rdoMailAttachment = rdoMailAttachments.Add(fileBytes, Redemption.rdoAttachmentType.olByValue, System.Type.Missing, att.AttachmentName);

                                                rdoMailAttachment.FileName = att.AttachmentName;
                                                rdoMailAttachment.DisplayName = att.AttachmentName;
                                                rdoMailAttachment.Save();

                                                if (rdoMailAttachment != null)
                                                {
                                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoMailAttachment);
                                                    rdoMailAttachment = null;
                                                }
                                            }
                                        }

                                        rdoMailUserProperties = rdoNewMail.UserProperties;
                                        rdoMailUserProperty = rdoMailUserProperties[svcClient.UniqueID];
                                        if (rdoMailUserProperty == null)
                                        {
                                            rdoMailUserProperty = rdoMailUserProperties.Add(svcClient.UniqueID, Redemption.rdoUserPropertyType.olText, true, System.Reflection.Missing.Value);
                                        }
                                        rdoMailUserProperty.Value = "1";
                                        if (rdoMailUserProperty != null)
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoMailUserProperty);
                                            rdoMailUserProperty = null;
                                        }

                                        rdoMailUserProperty = rdoMailUserProperties["MailItemID"];
                                        if (rdoMailUserProperty == null)
                                        {
                                            rdoMailUserProperty = rdoMailUserProperties.Add("MailItemID", Redemption.rdoUserPropertyType.olText, true, System.Reflection.Missing.Value);
                                        }
                                        rdoMailUserProperty.Value = jmi.MailItemID + ";" + svcClient.SentFolderID;
                                        if (rdoMailUserProperty != null)
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoMailUserProperty);
                                            rdoMailUserProperty = null;
                                        }

                                        rdoNewMail.Save();

                                        jmiMailItemIDs.Add(jmi.MailItemID);

                                    }
                                    catch (Exception e)
                                    {
                                        Debug.WriteLine(e.Message);
                                    }
                                    finally
                                    {
                                        if (rdoMailRecipient != null)
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoMailRecipient);
                                            rdoMailRecipient = null;
                                        }
                                        if (rdoMailRecipientCC != null)
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoMailRecipientCC);
                                            rdoMailRecipientCC = null;
                                        }
                                        if (rdoNewMailRecipients != null)
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoNewMailRecipients);
                                            rdoNewMailRecipients = null;
                                        }
                                        if (rdoMailUserProperty != null)
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoMailUserProperty);
                                            rdoMailUserProperty = null;
                                        }
                                        if (rdoMailUserProperties != null)
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoMailUserProperties);
                                            rdoMailUserProperties = null;
                                        }
                                        if (rdoMailAttachment != null)
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoMailAttachment);
                                            rdoMailAttachment = null;
                                        }
                                        if (rdoMailAttachments != null)
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoMailAttachments);
                                            rdoMailAttachments = null;
                                        }
                                        if (rdoNewMail != null)
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoNewMail);
                                            rdoNewMail = null;
                                        }
                                    }


                                }

                                svcClient.Service.UpdateZALDAZOSentEmails(jmiMailItemIDs.ToArray());
                            }

                            if (!jmiResult.AdditionalEmails)
                            {
                                loopotherEmails = 10;
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                if (rdoMailItems != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoMailItems);
                    rdoMailItems = null;
                }

                if (rdoSentMail != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoSentMail);
                    rdoSentMail = null;
                }
                if (rdoCurrentUser != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoCurrentUser);
                    rdoCurrentUser = null;
                }
                if (rdoSession != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoSession);
                    rdoSession = null;
                }
            }

            svcClient.Close();
        }

        public static void ConvertToRDORecurrencePattern(ZALDAZORecurrencePattern rec_pattern, ref RDORecurrencePattern empty_rdo_pattern)
        {
            try {
                //Start of requirement validation
                if(empty_rdo_pattern!=null)
                {
                    if(rec_pattern!=null)
                    {
                        if(rec_pattern.Recurrence)
                        {
                            //Start of setting recurrence type
                            if(rec_pattern.DailyRecurrence)
                            {
                                empty_rdo_pattern.RecurrenceType = rdoRecurrenceType.olRecursDaily;

                                if(rec_pattern.EveryWeekDay)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 62;
                                }
                                else
                                {
                                    empty_rdo_pattern.Interval = rec_pattern.IntervalDays;
                                }
                            }
                            else if(rec_pattern.WeeklyRecurrence)
                            {
                                empty_rdo_pattern.RecurrenceType = rdoRecurrenceType.olRecursWeekly;
                                empty_rdo_pattern.Interval = rec_pattern.IntervalWeeks;
                                
                                int val = 0;
                                if(rec_pattern.OnSaturday)
                                {
                                    val = val + 64;
                                }
                                if(rec_pattern.OnFriday)
                                {
                                    val = val + 32;
                                }
                                if(rec_pattern.OnThursday)
                                {
                                    val = val + 16;
                                }
                                if(rec_pattern.OnWednesday)
                                {
                                    val = val + 8;
                                }
                                if(rec_pattern.OnTuesday)
                                {
                                    val = val + 4;
                                }
                                if(rec_pattern.OnMonday)
                                {
                                    val = val + 2;
                                }
                                if(rec_pattern.OnSunday)
                                {
                                    val = val + 1;
                                }

                                empty_rdo_pattern.DayOfWeekMask = val;
                            }
                            else if(rec_pattern.MonthlyRecurrence && rec_pattern.BySpecificDay)
                            {
                                empty_rdo_pattern.RecurrenceType = rdoRecurrenceType.olRecursMonthly;
                                empty_rdo_pattern.Interval = rec_pattern.IntervalMonths;
                                empty_rdo_pattern.DayOfMonth = rec_pattern.OnWhichDay;
                            }
                            else if(rec_pattern.MonthlyRecurrence && rec_pattern.SequenceID > 0)
                            {
                                empty_rdo_pattern.RecurrenceType = rdoRecurrenceType.olRecursMonthNth;
                                empty_rdo_pattern.Interval = rec_pattern.IntervalMonths;
                                empty_rdo_pattern.Instance = rec_pattern.SequenceID;

                                if(rec_pattern.DayID==1)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 127;
                                }
                                if (rec_pattern.DayID == 2)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 62;
                                }
                                if (rec_pattern.DayID == 3)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 65;
                                }
                                if (rec_pattern.DayID == 4)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 2;
                                }
                                if (rec_pattern.DayID == 5)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 4;
                                }
                                if (rec_pattern.DayID == 6)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 8;
                                }
                                if (rec_pattern.DayID == 7)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 16;
                                }
                                if (rec_pattern.DayID == 8)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 32;
                                }
                                if (rec_pattern.DayID == 9)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 64;
                                }
                                if (rec_pattern.DayID == 10)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 1;
                                }
                            }
                            else if(rec_pattern.YearlyRecurrence && rec_pattern.BySpecificDay)
                            {
                                empty_rdo_pattern.RecurrenceType = rdoRecurrenceType.olRecursYearly;
                                empty_rdo_pattern.MonthOfYear = rec_pattern.MonthID;
                                empty_rdo_pattern.DayOfMonth = rec_pattern.OnWhichDay;
                            }
                            else if(rec_pattern.YearlyRecurrence && rec_pattern.SequenceID > 0)
                            {
                                empty_rdo_pattern.RecurrenceType = rdoRecurrenceType.olRecursYearNth;
                                empty_rdo_pattern.Instance = rec_pattern.SequenceID;

                                if (rec_pattern.DayID == 1)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 127;
                                }
                                if (rec_pattern.DayID == 2)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 62;
                                }
                                if (rec_pattern.DayID == 3)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 65;
                                }
                                if (rec_pattern.DayID == 4)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 2;
                                }
                                if (rec_pattern.DayID == 5)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 4;
                                }
                                if (rec_pattern.DayID == 6)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 8;
                                }
                                if (rec_pattern.DayID == 7)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 16;
                                }
                                if (rec_pattern.DayID == 8)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 32;
                                }
                                if (rec_pattern.DayID == 9)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 64;
                                }
                                if (rec_pattern.DayID == 10)
                                {
                                    empty_rdo_pattern.DayOfWeekMask = 1;
                                }

                                empty_rdo_pattern.MonthOfYear = rec_pattern.MonthID;
                            }
                            //End of setting recurrence type

                            //Start of setting number of occurrences
                            if(rec_pattern.NumberOfOccurrences > 0)
                            {
                                empty_rdo_pattern.PatternEndKind = rdoRecurrenceEndKind.rekEndAfterOccurrences;
                                empty_rdo_pattern.Occurrences = rec_pattern.NumberOfOccurrences;
                            }
                            else if(rec_pattern.EndByDate)
                            {
                                empty_rdo_pattern.PatternEndKind = rdoRecurrenceEndKind.rekEndByDate;
                            }
                            else if(rec_pattern.NoEndDate)
                            {
                                empty_rdo_pattern.PatternEndKind = rdoRecurrenceEndKind.rekNoEndDate;
                            }
                            //End of setting number of occurrences
                        }
                    }
                }
                //End of requirement validation
            }
            catch (System.Exception ex)
            {
                LogFileEntry log_file_entry = new LogFileEntry();
                log_file_entry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        log_file_entry.ExceptionName = ex.GetType().Name;
                    }
                    finally
                    {

                    }
                    log_file_entry.ExceptionMessage = ex.Message;
                    log_file_entry.StackTrace = ex.StackTrace;
                }
                else
                {
                    log_file_entry.ExceptionName = "Exception object is null";
                }
                log_file_entry.CustomMessage = "Caused during OutlookController.ConvertToRDORecurrencePattern";
                LogFile.WriteToLogFile(log_file_entry);
            }
        }

        public static ZALDAZORecurrencePattern ConvertToZALDAZORecurrencePattern(RDORecurrencePattern rec_pattern)
        {
            ZALDAZORecurrencePattern result = new ZALDAZORecurrencePattern();
            try
            {
                if (rec_pattern != null)
                {
                    result.Recurrence = true;

                    //Start of setting recurrence type
                    if (rec_pattern.RecurrenceType == rdoRecurrenceType.olRecursDaily)
                    {
                        result.DailyRecurrence = true;
                        if (rec_pattern.DayOfWeekMask == 62)
                        {
                            result.EveryWeekDay = true;
                        }
                        else
                        {
                            result.IntervalDays = rec_pattern.Interval;
                        }
                    }
                    else if (rec_pattern.RecurrenceType == rdoRecurrenceType.olRecursWeekly)
                    {
                        result.WeeklyRecurrence = true;
                        result.IntervalWeeks = rec_pattern.Interval;

                        /*
                         //Source on DayID
                         http://msdn.microsoft.com/en-us/library/office/microsoft.office.interop.outlook.recurrencestate(v=office.14).
                         aspx
                         */
                        int val = rec_pattern.DayOfWeekMask;
                        if (val >= 64)
                        {
                            result.OnSaturday = true;
                            val = val - 64;
                        }
                        if (val >= 32)
                        {
                            result.OnFriday = true;
                            val = val - 32;
                        }
                        if (val >= 16)
                        {
                            result.OnThursday = true;
                            val = val - 16;
                        }
                        if (val >= 8)
                        {
                            result.OnWednesday = true;
                            val = val - 8;
                        }
                        if (val >= 4)
                        {
                            result.OnTuesday = true;
                            val = val - 4;
                        }
                        if (val >= 2)
                        {
                            result.OnMonday = true;
                            val = val - 2;
                        }
                        if (val >= 1)
                        {
                            result.OnSunday = true;
                            val = val - 1;
                        }
                    }
                    else if (rec_pattern.RecurrenceType == rdoRecurrenceType.olRecursMonthly)
                    {
                        result.MonthlyRecurrence = true;
                        result.IntervalMonths = rec_pattern.Interval;
                        result.BySpecificDay = true;
                        result.OnWhichDay = rec_pattern.DayOfMonth;
                    }
                    else if (rec_pattern.RecurrenceType == rdoRecurrenceType.olRecursMonthNth)
                    {
                        result.MonthlyRecurrence = true;
                        result.IntervalMonths = rec_pattern.Interval;
                        if (rec_pattern.Instance > 0)
                        {
                            result.SequenceID = rec_pattern.Instance;

                            /*
                             //Source on DayID
                             http://msdn.microsoft.com/en-us/library/office/microsoft.office.interop.outlook.recurrencestate(v=office.14).
                             aspx
                             */
                            if (rec_pattern.DayOfWeekMask == 127)
                            {
                                result.DayID = 1;
                            }
                            else if (rec_pattern.DayOfWeekMask == 62)
                            {
                                result.DayID = 2;
                            }
                            else if (rec_pattern.DayOfWeekMask == 65)
                            {
                                result.DayID = 3;
                            }
                            else if (rec_pattern.DayOfWeekMask == 2)
                            {
                                result.DayID = 4;
                            }
                            else if (rec_pattern.DayOfWeekMask == 4)
                            {
                                result.DayID = 5;
                            }
                            else if (rec_pattern.DayOfWeekMask == 8)
                            {
                                result.DayID = 6;
                            }
                            else if (rec_pattern.DayOfWeekMask == 16)
                            {
                                result.DayID = 7;
                            }
                            else if (rec_pattern.DayOfWeekMask == 32)
                            {
                                result.DayID = 8;
                            }
                            else if (rec_pattern.DayOfWeekMask == 64)
                            {
                                result.DayID = 9;
                            }
                            else if (rec_pattern.DayOfWeekMask == 1)
                            {
                                result.DayID = 10;
                            }
                        }
                    }
                    else if (rec_pattern.RecurrenceType == rdoRecurrenceType.olRecursYearly)
                    {
                        result.YearlyRecurrence = true;
                        result.MonthID = rec_pattern.MonthOfYear;
                        result.BySpecificDay = true;
                        result.OnWhichDay = rec_pattern.DayOfMonth;
                    }
                    else if (rec_pattern.RecurrenceType == rdoRecurrenceType.olRecursYearNth)
                    {
                        result.YearlyRecurrence = true;
                        result.SequenceID = rec_pattern.Instance;

                        /*
                         //Source on DayID
                         http://msdn.microsoft.com/en-us/library/office/microsoft.office.interop.outlook.recurrencestate(v=office.14).
                         aspx
                         */
                        if (rec_pattern.DayOfWeekMask == 127)
                        {
                            result.DayID = 1;
                        }
                        else if (rec_pattern.DayOfWeekMask == 62)
                        {
                            result.DayID = 2;
                        }
                        else if (rec_pattern.DayOfWeekMask == 65)
                        {
                            result.DayID = 3;
                        }
                        else if (rec_pattern.DayOfWeekMask == 2)
                        {
                            result.DayID = 4;
                        }
                        else if (rec_pattern.DayOfWeekMask == 4)
                        {
                            result.DayID = 5;
                        }
                        else if (rec_pattern.DayOfWeekMask == 8)
                        {
                            result.DayID = 6;
                        }
                        else if (rec_pattern.DayOfWeekMask == 16)
                        {
                            result.DayID = 7;
                        }
                        else if (rec_pattern.DayOfWeekMask == 32)
                        {
                            result.DayID = 8;
                        }
                        else if (rec_pattern.DayOfWeekMask == 64)
                        {
                            result.DayID = 9;
                        }
                        else if (rec_pattern.DayOfWeekMask == 1)
                        {
                            result.DayID = 10;
                        }

                        result.MonthID = rec_pattern.MonthOfYear;
                    }
                    //End of setting recurrence type

                    //Start of setting number of occurrences
                    if (rec_pattern.PatternEndKind == rdoRecurrenceEndKind.rekEndAfterOccurrences)
                    {
                        result.NumberOfOccurrences = rec_pattern.Occurrences;
                    }
                    else if (rec_pattern.PatternEndKind == rdoRecurrenceEndKind.rekEndByDate)
                    {
                        result.EndByDate = true;
                    }
                    else if (rec_pattern.PatternEndKind == rdoRecurrenceEndKind.rekNoEndDate)
                    {
                        result.NoEndDate = true;
                    }
                    //End of setting number of occurrences
                }
            }
            catch (System.Exception ex)
            {
                LogFileEntry log_file_entry = new LogFileEntry();
                log_file_entry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        log_file_entry.ExceptionName = ex.GetType().Name;
                    }
                    finally
                    {

                    }
                    log_file_entry.ExceptionMessage = ex.Message;
                    log_file_entry.StackTrace = ex.StackTrace;
                }
                else
                {
                    log_file_entry.ExceptionName = "Exception object is null";
                }
                log_file_entry.CustomMessage = "Caused during OutlookController.ConvertToZALDAZORecurrencePattern";
                LogFile.WriteToLogFile(log_file_entry);
            }
            finally
            {

            }

            return result;
        }

        public static string GenerateOutlookScheduleHashCodeString(RDOAppointmentItem ra, MSOServiceAccess sa)
        {
            RDORecurrencePattern rec_pattern = null;
            RDORecipients recipients = null;
            string hash_code_string = "";

            if (ra != null)
            {
                try
                {
                    //Start of getting important details about the current schedule
                    recipients = ra.Recipients;
                    List<string> recipients_SMTP_addresses = RDOGetRecipientsSMTPAddresses(recipients);
                    ZALDAZORecurrencePattern zaldazo_recur_pattern = new ZALDAZORecurrencePattern();
                    string body = "";
                    string text_body = "";
                    int reminder = 0;
                    int busy_status = -1;
                    if (!String.IsNullOrEmpty(ra.Body))
                    {
                        if (!String.IsNullOrEmpty(ra.Body.Trim()))
                        {
                            body = ra.HTMLBody;
                            text_body = ra.Body;
                        }
                    }
                    if (ra.ReminderSet)
                    {
                        reminder = ra.ReminderMinutesBeforeStart;
                    }
                    busy_status = (int)ra.BusyStatus;
                    //End of getting important details about the current schedule

                    //Start of initialising ZALDAZO schedule object
                    ZALDAZOScheduleItem schedule_item = new ZALDAZOScheduleItem();
                    schedule_item.Subject = ra.Subject;
                    if (!String.IsNullOrEmpty(schedule_item.Subject))
                    {
                        if (schedule_item.Subject.Length >= 199)
                        {
                            schedule_item.Subject = schedule_item.Subject.Substring(0, 198);
                        }
                    }
                    schedule_item.Location = ra.Location;
                    if (!String.IsNullOrEmpty(schedule_item.Location))
                    {
                        if (schedule_item.Location.Length >= 199)
                        {
                            schedule_item.Location = schedule_item.Location.Substring(0, 198);
                        }
                    }
                    schedule_item.Body = body;
                    schedule_item.BodyText = text_body;
                    schedule_item.Reminder = reminder;
                    switch (busy_status)
                    {
                        case 0:
                            schedule_item.ShowAsID = 1;
                            break;
                        case 1:
                            schedule_item.ShowAsID = 4;
                            break;
                        case 2:
                            schedule_item.ShowAsID = 2;
                            break;
                        case 3:
                            schedule_item.ShowAsID = 3;
                            break;
                    }
                    //End of initialising ZALDAZO schedule object

                    foreach (string e in recipients_SMTP_addresses[0].Split(','))
                    {
                        if(!String.IsNullOrEmpty(e.Trim()))
                        {
                            if(schedule_item.Recipients.Any(x=>x.EmailAddress==e.Trim()) == false)
                            {
                                ZALDAZOScheduleRecipient sr = new ZALDAZOScheduleRecipient();
                                sr.EmailAddress = e.Trim();
                                sr.Name = "";
                                schedule_item.Recipients.Add(sr);
                            }
                        }
                    }

                    foreach (string e in recipients_SMTP_addresses[1].Split(','))
                    {
                        if(!String.IsNullOrEmpty(e.Trim()))
                        {
                            if(schedule_item.Recipients.Any(x=>x.EmailAddress==e.Trim()) == false)
                            {
                                ZALDAZOScheduleRecipient sr = new ZALDAZOScheduleRecipient();
                                sr.EmailAddress = e.Trim();
                                sr.Name = "";
                                schedule_item.Recipients.Add(sr);
                            }
                        }
                    }

                    foreach (string e in recipients_SMTP_addresses[2].Split(','))
                    {
                        if (!String.IsNullOrEmpty(e.Trim()))
                        {
                            if (schedule_item.Recipients.Any(x => x.EmailAddress == e.Trim()) == false)
                            {
                                ZALDAZOScheduleRecipient sr = new ZALDAZOScheduleRecipient();
                                sr.EmailAddress = e.Trim();
                                sr.Name = "";
                                schedule_item.Recipients.Add(sr);
                            }
                        }
                    }

                    if (schedule_item.Recipients.Count == 0 || schedule_item.Recipients.Any(x => x.EmailAddress == sa.ZaldazoUsername.Trim()) == false)
                    {
                        ZALDAZOScheduleRecipient sr = new ZALDAZOScheduleRecipient();
                        sr.EmailAddress = sa.ZaldazoUsername.Trim();
                        sr.Name = "";
                        schedule_item.Recipients.Add(sr);
                    }

                    schedule_item.AllDayEvent = ra.AllDayEvent;
                    if (ra.IsRecurring)
                    {
                        /*
                         * Outlook does not have precise start and end datetime
                         * values because it is a recurring schedule since PatternStartDate and PatternEndDate are left out 
                         * for the calculations.
                         * 
                         * The end result of the code below will produce a more precise datetime values after taking into account
                         * the PatternStartDate and PatternEndDate from RDORecurrencePattern class
                        */

                        rec_pattern = ra.GetRecurrencePattern();
                        zaldazo_recur_pattern = ConvertToZALDAZORecurrencePattern(rec_pattern);
                        DateTime end = new DateTime(rec_pattern.PatternEndDate.Year, rec_pattern.PatternEndDate.Month,
                        rec_pattern.PatternEndDate.Day, ra.End.Hour,
                        ra.End.Minute, ra.End.Second);
                        DateTime start = new DateTime(rec_pattern.PatternStartDate.Year,
                            rec_pattern.PatternStartDate.Month, rec_pattern.PatternStartDate.Day, ra.Start.Hour,
                            ra.Start.Minute, ra.Start.Second);
                        schedule_item.StartDate = start;
                        schedule_item.EndDate = end;
                        schedule_item.StartTime = start;
                        schedule_item.EndTime = end;
                        schedule_item.RecurrencePattern = zaldazo_recur_pattern;
                        string schedule_json = JsonConvert.SerializeObject(schedule_item);
                        hash_code_string =
                            sa.Service.GenerateScheduleHashCodeStringOutlook(sa.ZaldazoUserID, schedule_json);
                    }
                    else
                    {
                        schedule_item.StartDate = ra.Start;
                        schedule_item.EndDate = ra.End;
                        schedule_item.StartTime = ra.Start;
                        schedule_item.EndTime = ra.End;
                        string schedule_json = JsonConvert.SerializeObject(schedule_item);
                        hash_code_string =
                            sa.Service.GenerateScheduleHashCodeStringOutlook(sa.ZaldazoUserID, schedule_json);
                    }
                }
                finally
                {
                    if (recipients != null)
                    {
                        Marshal.ReleaseComObject(recipients);
                        recipients = null;
                    }
                    if (rec_pattern != null)
                    {
                        Marshal.ReleaseComObject(rec_pattern);
                        rec_pattern = null;
                    }
                }
            }

            return hash_code_string;
        }

        private static void GetFolders(Outlook.Folder folder, Outlook.Folder root, ref List<string> folderList, ref List<string> skipFolderList)
        {
            if (!skipFolderList.Contains(folder.EntryID))
            {
                if (folder.Folders.Count == 0 && folder.EntryID != root.EntryID)
                {
                    folderList.Add(folder.EntryID);
                    return;
                }
                else
                {
                    if (folder.EntryID != root.EntryID)
                    {
                        folderList.Add(folder.EntryID);
                    }

                    foreach (Outlook.Folder f in folder.Folders)
                    {
                        GetFolders(f, root, ref folderList, ref skipFolderList);
                    }
                }
            }
        }

        private static void RDOGetFolders(RDOFolder folder, RDOFolder root, ref List<string> folderList, ref List<string> skipFolderList)
        {
            if (!skipFolderList.Contains(folder.EntryID))
            {
                if (folder.Folders.Count == 0 && folder.EntryID != root.EntryID)
                {
                    folderList.Add(folder.EntryID);
                    return;
                }
                else
                {
                    if (folder.EntryID != root.EntryID)
                    {
                        folderList.Add(folder.EntryID);
                    }

                    RDOFolders folders = folder.Folders;
                    for (int i = 1; i <= folders.Count; i++)
                    {
                        RDOFolder f = folders[i];
                        RDOGetFolders(f, root, ref folderList, ref skipFolderList);
                        if (f != null)
                        {
                            Marshal.ReleaseComObject(f);
                            f = null;
                        }
                    }
                    if (folders != null)
                    {
                        Marshal.ReleaseComObject(folders);
                        folders = null;
                    }
                }
            }
        }

        /// <summary>
        /// Syncronizes an RDO Outlook appointment item with ZALDAZO. 
        /// This method is called when a new appointment is detected in the Outlook Calendar
        /// and when an appointment item is saved. This avoids all the unnecessary checking
        /// in the OutlookSyncCalendar method.
        /// -------------------------------------------
        /// Return codes 
        /// ------------------------
        /// "0" - Ignored
        /// "1" - Added
        /// "2" - No Change
        /// "3" - Updated
        /// "4" - Deleted
        /// "5" - ZALDAZOChange
        /// "6" - No Synch Change
        /// </summary>
        public static string RDOSyncAppointment(RDOAppointmentItem ra, bool update = false, bool delete = false)
        {
            string returncode = "0";

            if (ra != null)
            {
                RDOUserProperties rdoUserProperties = null;
                RDOUserProperty userPropSCHID = null;
                RDORecurrencePattern objPattern = null;
                RDOUserProperty propOriginalOutlookSchedule = null;
                RDOUserProperty propLastModTime = null;

                try
                {
                    MSOServiceAccess sa = new MSOServiceAccess();

                    rdoUserProperties = ra.UserProperties;

                    userPropSCHID = rdoUserProperties["ZALDAZOScheduleID"];

                    if ((userPropSCHID == null) && (!delete))
                    {
                        // SCHEDULE ITEM IS NOT IN SYNCH 
                        // ADD SCHEDULE ITEM TO ZALDAZO AND UPDATE RDO USER PROPERTIES

                        List<string> emailaddress = RDOGetRecipientsSMTPAddresses(ra.Recipients);
                        string curaprimaryemail = (string)ra["http://schemas.microsoft.com/mapi/proptag/0x1035001F"];

                        ZALDAZORecurrencePattern CURAschedRecurr = new ZALDAZORecurrencePattern();

                        string repjsonresult = "";

                        string description = "";
                        string textdescription = "";
                        int reminderMins = 0;
                        int busyStatus = -1;
                        bool isSchedMeeting = false;

                        if (!string.IsNullOrEmpty(ra.Body))
                        {
                            if (!string.IsNullOrEmpty(ra.Body.Trim()))
                            {
                                description = ra.HTMLBody;
                                textdescription = ra.Body;
                            }
                        }

                        if (ra.ReminderSet)
                        {
                            reminderMins = ra.ReminderMinutesBeforeStart;
                        }

                        busyStatus = (int)ra.BusyStatus;
                        if (ra.MeetingStatus == rdoMeetingStatus.olMeeting)
                        {
                            isSchedMeeting = true;
                        }

                        ZALDAZOScheduleItem CURAschedItemDetails = new ZALDAZOScheduleItem();

                        CURAschedItemDetails.Subject = ra.Subject;
                        if (!string.IsNullOrEmpty(CURAschedItemDetails.Subject) && CURAschedItemDetails.Subject.Length >= 199)
                        {
                            CURAschedItemDetails.Subject = CURAschedItemDetails.Subject.Substring(0, 198);
                        }

                        CURAschedItemDetails.Location = ra.Location;
                        if (!string.IsNullOrEmpty(CURAschedItemDetails.Location) && CURAschedItemDetails.Location.Length >= 199)
                        {
                            CURAschedItemDetails.Location = CURAschedItemDetails.Location.Substring(0, 198);
                        }

                        CURAschedItemDetails.Body = description;
                        CURAschedItemDetails.BodyText = textdescription;
                        CURAschedItemDetails.Reminder = reminderMins;

                        switch (busyStatus)
                        {
                            case 0:
                                CURAschedItemDetails.ShowAsID = 1;
                                break;

                            case 1:
                                CURAschedItemDetails.ShowAsID = 4;
                                break;

                            case 2:
                                CURAschedItemDetails.ShowAsID = 2;
                                break;

                            case 3:
                                CURAschedItemDetails.ShowAsID = 3;
                                break;
                        }

                        string[] tostr = emailaddress[0].Split(',');

                        foreach (string to in tostr)
                        {
                            if ((!string.IsNullOrEmpty(to.Trim())) && !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == to.Trim().ToLower()))
                            {
                                ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                                rep.EmailAddress = to.Trim();
                                rep.Name = "";

                                CURAschedItemDetails.Recipients.Add(rep);
                            }
                        }

                        string[] cctostr = emailaddress[1].Split(',');
                        foreach (string cc in cctostr)
                        {
                            if ((!string.IsNullOrEmpty(cc.Trim())) && !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == cc.Trim().ToLower()))
                            {
                                ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                                rep.EmailAddress = cc.Trim();
                                rep.Name = "";

                                CURAschedItemDetails.Recipients.Add(rep);
                            }
                        }

                        string[] bccstr = emailaddress[2].Split(',');
                        foreach (string bcc in bccstr)
                        {
                            if ((!string.IsNullOrEmpty(bcc.Trim())) && !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == bcc.Trim().ToLower()))
                            {
                                ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                                rep.EmailAddress = bcc.Trim();
                                rep.Name = "";

                                CURAschedItemDetails.Recipients.Add(rep);
                            }
                        }
                        if (CURAschedItemDetails.Recipients.Count == 0 || !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == sa.ZaldazoUsername.ToLower()))
                        {
                            ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                            rep.EmailAddress = sa.ZaldazoUsername.Trim();
                            rep.Name = "";

                            CURAschedItemDetails.Recipients.Add(rep);
                        }

                        CURAschedItemDetails.AllDayEvent = ra.AllDayEvent;

                        if (ra.IsRecurring)
                        {
                            //Schedule is recurring

                            objPattern = ra.GetRecurrencePattern();
                            CURAschedRecurr = ConvertToZALDAZORecurrencePattern(objPattern);
                            var recPatternEndTime = new DateTime(objPattern.PatternEndDate.Year, objPattern.PatternEndDate.Month, objPattern.PatternEndDate.Day, ra.End.Hour, ra.End.Minute, ra.End.Second);
                            var recPatternStartTime = new DateTime(objPattern.PatternStartDate.Year, objPattern.PatternStartDate.Month, objPattern.PatternStartDate.Day, ra.Start.Hour, ra.Start.Minute, ra.Start.Second);
                            CURAschedItemDetails.StartDate = recPatternStartTime;
                            CURAschedItemDetails.EndDate = recPatternEndTime;
                            CURAschedItemDetails.StartTime = recPatternStartTime;
                            CURAschedItemDetails.EndTime = recPatternEndTime;
                            CURAschedItemDetails.RecurrencePattern = CURAschedRecurr;

                            if (CURAschedItemDetails.StartDate.Date < DateTime.Now.Date)
                            {
                                CURAschedItemDetails.Reminder = 0;
                            }
                            string jsontosend = JsonConvert.SerializeObject(CURAschedItemDetails);
                            repjsonresult = sa.Service.SyncCalendarItem(sa.ZaldazoUserID, isSchedMeeting, curaprimaryemail, jsontosend);
                        }
                        else
                        {
                            CURAschedItemDetails.StartDate = ra.Start;
                            CURAschedItemDetails.EndDate = ra.End;
                            CURAschedItemDetails.StartTime = ra.Start;
                            CURAschedItemDetails.EndTime = ra.End;
                            if (CURAschedItemDetails.StartDate < DateTime.Now)
                            {
                                CURAschedItemDetails.Reminder = 0;
                            }
                            string jsontosend = JsonConvert.SerializeObject(CURAschedItemDetails);
                            repjsonresult = sa.Service.SyncCalendarItem(sa.ZaldazoUserID, isSchedMeeting, curaprimaryemail, jsontosend);
                        }


                        if (!string.IsNullOrEmpty(repjsonresult))
                        {
                            returncode = "1";

                            CalendarSyncResponse sresp = JsonConvert.DeserializeObject
                            <CalendarSyncResponse>(repjsonresult);

                            userPropSCHID = rdoUserProperties.Add("ZALDAZOScheduleID", rdoUserPropertyType.olText, true, System.Reflection.Missing.Value);
                            userPropSCHID.Value = sresp.ScheduleID.ToString();

                            propOriginalOutlookSchedule = rdoUserProperties.Add("ZALDAZOOriginalOutlookSchedule", rdoUserPropertyType.olText, true, System.Reflection.Missing.Value);
                            propOriginalOutlookSchedule.Value = "1";

                            propLastModTime = rdoUserProperties.Add("ZALDAZOModifiedTime", rdoUserPropertyType.olDateTime, true, System.Reflection.Missing.Value);
                            propLastModTime.Value = sresp.ZALDAZOLastModificationDate;

                            returncode = returncode + ';' + sresp.HashCodeString;

                            ra.Save();

                            System.Diagnostics.Debug.WriteLine("Added new calendar in ZALDAZO. SID: {0}, Subject: {1}", repjsonresult.ToString(), ra.Subject);
                        }
                    }
                    else if ((userPropSCHID != null) && (update != false) && (!delete))
                    {
                        List<string> emailaddress = RDOGetRecipientsSMTPAddresses(ra.Recipients);

                        if (!string.IsNullOrEmpty(userPropSCHID.Value))
                        {
                            string CURAscheduleid = (string)userPropSCHID.Value;

                            ZALDAZORecurrencePattern CURAschedRecurr = new ZALDAZORecurrencePattern();
                            string repjsonresult = "";
                            string description = "";
                            string textdescription = "";
                            int reminderMins = 0;
                            int busyStatus = -1;
                            bool isSchedMeeting = false;

                            if (!string.IsNullOrEmpty(ra.Body))
                            {
                                if (!string.IsNullOrEmpty(ra.Body.Trim()))
                                {
                                    description = ra.HTMLBody;
                                    textdescription = ra.Body;
                                }
                            }

                            if (ra.ReminderSet)
                            {
                                reminderMins = ra.ReminderMinutesBeforeStart;
                            }

                            busyStatus = (int)ra.BusyStatus;

                            propOriginalOutlookSchedule = rdoUserProperties["ZALDAZOOriginalOutlookSchedule"];

                            if (propOriginalOutlookSchedule != null && !string.IsNullOrEmpty(propOriginalOutlookSchedule.Value))
                            {
                                if (ra.MeetingStatus == rdoMeetingStatus.olMeeting)
                                {
                                    isSchedMeeting = true;
                                }
                            }

                            propLastModTime = rdoUserProperties["ZALDAZOModifiedTime"];

                            System.Diagnostics.Debug.WriteLine("ScheduleID: " + CURAscheduleid + " -- LastModTime: " + ra.LastModificationTime.ToUniversalTime().ToString());

                            ZALDAZOScheduleItem CURAschedItemDetails = new ZALDAZOScheduleItem();

                            CURAschedItemDetails.Subject = ra.Subject;
                            if (!string.IsNullOrEmpty(CURAschedItemDetails.Subject) && CURAschedItemDetails.Subject.Length >= 199)
                            {
                                CURAschedItemDetails.Subject = CURAschedItemDetails.Subject.Substring(0, 198);
                            }

                            CURAschedItemDetails.Location = ra.Location;
                            if (!string.IsNullOrEmpty(CURAschedItemDetails.Location) && CURAschedItemDetails.Location.Length >= 199)
                            {
                                CURAschedItemDetails.Location = CURAschedItemDetails.Location.Substring(0, 198);
                            }

                            CURAschedItemDetails.Body = description;
                            CURAschedItemDetails.BodyText = textdescription;
                            CURAschedItemDetails.Reminder = reminderMins;
                            CURAschedItemDetails.ScheduleID = Convert.ToInt32(CURAscheduleid);

                            switch (busyStatus)
                            {
                                case 0:
                                    CURAschedItemDetails.ShowAsID = 1;
                                    break;

                                case 1:
                                    CURAschedItemDetails.ShowAsID = 4;
                                    break;

                                case 2:
                                    CURAschedItemDetails.ShowAsID = 2;
                                    break;

                                case 3:
                                    CURAschedItemDetails.ShowAsID = 3;
                                    break;
                            }

                            string[] tostr = emailaddress[0].Split(',');
                            foreach (string to in tostr)
                            {
                                if ((!string.IsNullOrEmpty(to.Trim())) && !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == to.Trim().ToLower()))
                                {
                                    ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                                    rep.EmailAddress = to.Trim();
                                    rep.Name = "";

                                    CURAschedItemDetails.Recipients.Add(rep);
                                }
                            }

                            string[] cctostr = emailaddress[1].Split(',');
                            foreach (string cc in cctostr)
                            {
                                if ((!string.IsNullOrEmpty(cc.Trim())) && !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == cc.Trim().ToLower()))
                                {
                                    ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                                    rep.EmailAddress = cc.Trim();
                                    rep.Name = "";

                                    CURAschedItemDetails.Recipients.Add(rep);
                                }
                            }

                            string[] bccstr = emailaddress[2].Split(',');
                            foreach (string bcc in bccstr)
                            {
                                if ((!string.IsNullOrEmpty(bcc.Trim())) && !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == bcc.Trim().ToLower()))
                                {
                                    ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                                    rep.EmailAddress = bcc.Trim();
                                    rep.Name = "";

                                    CURAschedItemDetails.Recipients.Add(rep);
                                }
                            }

                            if (CURAschedItemDetails.Recipients.Count == 0 || !CURAschedItemDetails.Recipients.Any(att => att.EmailAddress.ToLower() == sa.ZaldazoUsername.ToLower()))
                            {
                                ZALDAZOScheduleRecipient rep = new ZALDAZOScheduleRecipient();
                                rep.EmailAddress = sa.ZaldazoUsername.Trim();
                                rep.Name = "";

                                CURAschedItemDetails.Recipients.Add(rep);
                            }

                            CURAschedItemDetails.AllDayEvent = ra.AllDayEvent;
                            CURAschedItemDetails.OutlookLastModificationDate = ra.LastModificationTime.ToUniversalTime();
                            CURAschedItemDetails.ConflictResolution = ((int)sa.ConflictResolution).ToString();

                            if (propLastModTime != null)
                            {
                                CURAschedItemDetails.ZALDAZOLastModificationDate = propLastModTime.Value;

                                if (ra.IsRecurring)
                                {
                                    objPattern = ra.GetRecurrencePattern();
                                    CURAschedRecurr = ConvertToZALDAZORecurrencePattern(objPattern);

                                    string jsonschedrecurr = JsonConvert.SerializeObject(CURAschedRecurr);
                                    var recPatternEndTime = new DateTime(objPattern.PatternEndDate.Year,
                                        objPattern.PatternEndDate.Month, objPattern.PatternEndDate.Day, ra.End.Hour, ra.End.Minute,
                                        ra.End.Second);
                                    var recPatternStartTime = new DateTime(objPattern.PatternStartDate.Year,
                                        objPattern.PatternStartDate.Month, objPattern.PatternStartDate.Day, ra.Start.Hour,
                                        ra.Start.Minute, ra.Start.Second);
                                    CURAschedItemDetails.StartDate = recPatternStartTime;
                                    CURAschedItemDetails.EndDate = recPatternEndTime;
                                    CURAschedItemDetails.StartTime = recPatternStartTime;
                                    CURAschedItemDetails.EndTime = recPatternEndTime;
                                    CURAschedItemDetails.RecurrencePattern = CURAschedRecurr;

                                    string jsontosend = JsonConvert.SerializeObject(CURAschedItemDetails);
                                    repjsonresult = sa.Service.UpdateCalendarItem(sa.ZaldazoUserID, isSchedMeeting, jsontosend);
                                }
                                else
                                {
                                    CURAschedItemDetails.StartDate = ra.Start;
                                    CURAschedItemDetails.EndDate = ra.End;
                                    CURAschedItemDetails.StartTime = ra.Start;
                                    CURAschedItemDetails.EndTime = ra.End;
                                    string jsontosend = JsonConvert.SerializeObject(CURAschedItemDetails);
                                    repjsonresult = sa.Service.UpdateCalendarItem(sa.ZaldazoUserID, isSchedMeeting, jsontosend);
                                }

                                if ((!string.IsNullOrEmpty(repjsonresult)) && (repjsonresult == "Error"))
                                {
                                    ra.Save();
                                }
                                else if ((!string.IsNullOrEmpty(repjsonresult)) && (repjsonresult == "NoChange"))
                                {
                                    returncode = "2";
                                }
                                else if ((!string.IsNullOrEmpty(repjsonresult)) && (repjsonresult == "NoSync"))
                                {
                                    returncode = "6";
                                }
                                else if ((!string.IsNullOrEmpty(repjsonresult)) && (repjsonresult == "ZaldazoChange"))
                                {
                                    returncode = "5";
                                }
                                else if (!string.IsNullOrEmpty(repjsonresult))
                                {
                                    returncode = "3";

                                    CalendarSyncResponse sresp = JsonConvert.DeserializeObject
                                <CalendarSyncResponse>(repjsonresult);

                                    propLastModTime.Value = sresp.ZALDAZOLastModificationDate;
                                    returncode = returncode + ';' + sresp.HashCodeString;

                                    ra.Save();
                                    System.Diagnostics.Debug.WriteLine("Updated calendar in ZALDAZO. SID: {0}, Subject: {1}", repjsonresult.ToString(), ra.Subject);
                                }
                            }
                        }
                    }
                    else if ((userPropSCHID != null) && (delete))
                    {
                        string repjsonresult = sa.Service.DeleteCalendarItem(sa.ZaldazoUserID, userPropSCHID.Value);

                        if (repjsonresult == "1")
                        {
                            returncode = "4";
                            userPropSCHID.Delete();

                            propOriginalOutlookSchedule = rdoUserProperties.Add("ZALDAZODeletedSchedule", rdoUserPropertyType.olText,
                                true, System.Reflection.Missing.Value);

                            if (propOriginalOutlookSchedule != null)
                            {
                                propOriginalOutlookSchedule.Value = "1";
                            }

                            ra.Save();

                            System.Diagnostics.Debug.WriteLine("Deleted calendar in ZALDAZO. SID: {0}, Subject: {1}", repjsonresult.ToString(), ra.Subject);
                        }

                    }
                    else
                    {
                        returncode = "2";
                    }

                    sa.Close();
                }
                catch (Exception ex)
                {
                    LogFileEntry lfe = new LogFileEntry();
                    lfe.Date = DateTime.Now;

                    if (ex != null)
                    {
                        try 
                        { 
                            lfe.ExceptionName = ex.GetType().Name;
                        }
                        finally { }

                        lfe.ExceptionMessage = ex.Message;
                        lfe.StackTrace = ex.StackTrace;
                    }
                    else 
                    { 
                        lfe.ExceptionName = "Exception object is null"; 
                    }

                    lfe.CustomMessage = "Caused during OutlookController.RDOSyncAppointment";

                    LogFile.WriteToLogFile(lfe);
                }
                finally
                {
                    if (userPropSCHID != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(userPropSCHID);
                        userPropSCHID = null;
                    }

                    if (propOriginalOutlookSchedule != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(propOriginalOutlookSchedule);
                        propOriginalOutlookSchedule = null;
                    }

                    if (propLastModTime != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(propLastModTime);
                        propLastModTime = null;
                    }

                    if (objPattern != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objPattern);
                        objPattern = null;
                    }

                    if (rdoUserProperties != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoUserProperties);
                        rdoUserProperties = null;
                    }
                }
            }

            return returncode;
        }

        #region API Method: Redemption RDOGetAppointmentsFromZALDAZO
        public static void RDOGetAppointmentsFromZALDAZO(DateTime lastSyncDate)
        {
            MSOServiceAccess msoSvcAccess = new MSOServiceAccess();

            RDOSession rdoSession = null;
            RDOFolder rdoCalFolder = null;
            RDOItems rdoCalItems = null;

            RDOMail rdoMailItem = null;
            RDOAppointmentItem rdoAppointmentItem = null;
            RDORecurrencePattern rdoRecurrencePattern = null;
            RDORecipients rdoRecipients = null;
            RDORecipient rdoRecipient = null;
            RDOAddressBook rdoOutlookAddressBook = null;
            RDOUserProperties rdoUserProperties = null;
            RDOUserProperty rdoUserProperty = null;

            RDOUserProperty rdoModifiedProp = null;
            
            try
            {
                
                rdoSession = new RDOSession();
                rdoSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;
                rdoCalFolder = rdoSession.GetDefaultFolder(rdoDefaultFolders.olFolderCalendar);                
                rdoCalItems = rdoCalFolder.Items;

                rdoOutlookAddressBook = rdoSession.AddressBook;

                for(int i = 0; i < 50; i++) //For at most 50 iterations
                {
                    string jsonData = msoSvcAccess.Service.GetZALDAZOCalendarItems(msoSvcAccess.ZaldazoUserID, lastSyncDate.ToUniversalTime());
                    
                    if (!String.IsNullOrEmpty(jsonData) && jsonData != "0")
                    {

                        ZALDAZOScheduleItemList zaldazoScheduleItemList = JsonConvert.DeserializeObject<ZALDAZOScheduleItemList>(jsonData);

                        if (zaldazoScheduleItemList != null)
                        {
                            foreach (ZALDAZOScheduleItem zaldazoSchedule in zaldazoScheduleItemList.ZALDAZOScheduleItems)
                            {
                                try
                                {
                                    rdoMailItem = null;
                                    rdoAppointmentItem = null;
                                    rdoRecurrencePattern = null;
                                    rdoRecipients = null;
                                    rdoRecipient = null;
                                    rdoUserProperties = null;
                                    rdoUserProperty = null;
                                    rdoModifiedProp = null;

                                    if (zaldazoSchedule.UpdateItem == 1 || zaldazoSchedule.UpdateItem == 0) //Add || Edit
                                    {
                                        string filter = "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZOScheduleID\" like '@scheduleid' ";
                                        filter = filter.Replace("@scheduleid", zaldazoSchedule.ScheduleID.ToString());
                                        rdoMailItem = rdoCalItems.Find(filter);
                                        if (rdoMailItem != null)
                                        {
                                            rdoAppointmentItem = rdoMailItem as RDOAppointmentItem;

                                            rdoUserProperties = rdoAppointmentItem.UserProperties;
                                            rdoModifiedProp = rdoUserProperties["ZALDAZOModifiedTime"];
                                            if (rdoModifiedProp != null)
                                            {
                                                DateTime existingLastModifyDate = rdoModifiedProp.Value;
                                                double lastModDateDiff = (rdoAppointmentItem.LastModificationTime.ToUniversalTime() - zaldazoSchedule.OutlookLastModificationDate).TotalSeconds;
                                                double zaldazoLastModDateDiff = (zaldazoSchedule.ZALDAZOLastModificationDate - existingLastModifyDate).TotalSeconds;

                                                bool IsCurrentUpdate = false;
                                                bool IsOutlookUpdateOnly = false;
                                                if (zaldazoLastModDateDiff > lastModDateDiff && lastModDateDiff == 0)
                                                {
                                                    IsCurrentUpdate = true;
                                                }
                                                else
                                                {
                                                    // For conflict resolution. Either ZALDAZO or Outlook needs to be prioritized over the other, considering both have changed.
                                                    // For this we will first get the summary hash strings from both systems.
                                                    bool IsZaldazoUpdated = false;
                                                    bool IsOutlookUpdated = false;

                                                    string zaldazoHashStr = zaldazoSchedule.HashCodeString;
                                                    string outlookHashStr = GenerateOutlookScheduleHashCodeString(rdoAppointmentItem, msoSvcAccess);
                                                    string masterHashStr = zaldazoSchedule.MasterHashCodeString;

                                                    if (!zaldazoHashStr.Equals(masterHashStr))
                                                    {
                                                        IsZaldazoUpdated = true;
                                                    }

                                                    if (!outlookHashStr.Equals(masterHashStr))
                                                    {
                                                        IsOutlookUpdated = true;
                                                    }

                                                    if (IsZaldazoUpdated && !IsOutlookUpdated)
                                                    {
                                                        // CASE 3
                                                        IsCurrentUpdate = true;
                                                    }
                                                    else if ((IsZaldazoUpdated && IsOutlookUpdated) && msoSvcAccess.ConflictResolution == MSOServiceAccess.ConflictResolutionMode.PriortizeZALDAZO)
                                                    {
                                                        // CASE 4.1: ZALDAZO Updated, Outlook Updated, Prioritize ZALDAZO.
                                                        IsCurrentUpdate = true;
                                                    }
                                                    else if ((IsZaldazoUpdated && IsOutlookUpdated) && msoSvcAccess.ConflictResolution == MSOServiceAccess.ConflictResolutionMode.PriortizeOutlook)
                                                    {
                                                        // CASE 4.2: ZALDAZO Updated, Outlook Updated, Prioritize Outlook.
                                                        IsCurrentUpdate = false;
                                                        IsOutlookUpdateOnly = true;
                                                    }
                                                }

                                                if (IsCurrentUpdate)
                                                {

                                                    //Update content
                                                    try
                                                    {
                                                        //Start
                                                        rdoAppointmentItem.Start = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.StartTime.Hour, zaldazoSchedule.StartTime.Minute, zaldazoSchedule.StartTime.Second);

                                                        //Subject
                                                        rdoAppointmentItem.Subject = zaldazoSchedule.Subject;

                                                        //Location
                                                        rdoAppointmentItem.Location = zaldazoSchedule.Location;

                                                        //Body
                                                        rdoAppointmentItem.BodyFormat = (int)Outlook.OlBodyFormat.olFormatHTML;
                                                        rdoAppointmentItem.HTMLBody = zaldazoSchedule.Body;

                                                        //Show As
                                                        switch (zaldazoSchedule.ShowAsID)
                                                        {
                                                            case 1: //Free
                                                                rdoAppointmentItem.BusyStatus = rdoBusyStatus.olFree;
                                                                break;
                                                            case 2: // Busy
                                                                rdoAppointmentItem.BusyStatus = rdoBusyStatus.olBusy;
                                                                break;
                                                            case 3: //Out of office
                                                                rdoAppointmentItem.BusyStatus = rdoBusyStatus.olOutOfOffice;
                                                                break;
                                                            case 4: //Tentative
                                                                rdoAppointmentItem.BusyStatus = rdoBusyStatus.olTentative;
                                                                break;
                                                        }

                                                        // Recipients
                                                        rdoRecipients = rdoAppointmentItem.Recipients;

                                                        //Keep the recipients that are not ZALDAZO users, then clear and re-add.
                                                        List<string> recipientList = new List<string>();
                                                        for (int recipientIndex = rdoRecipients.Count; recipientIndex > 0; recipientIndex--)
                                                        {
                                                            rdoRecipient = null;
                                                            string recipientEmailAddress = "";

                                                            try
                                                            {
                                                                rdoRecipient = rdoRecipients[recipientIndex];
                                                                if (rdoRecipient != null)
                                                                {
                                                                    recipientEmailAddress = RDOGetRecipientSMTPAddress(rdoRecipient);

                                                                    if (!String.IsNullOrEmpty(recipientEmailAddress))
                                                                    {
                                                                        //Check if user is part of the organization.
                                                                        if (!msoSvcAccess.Service.CheckIfEmailExistsInZaldazo(msoSvcAccess.ZaldazoUserID, recipientEmailAddress))
                                                                        {
                                                                            //Not a ZALDAZO user - keep it
                                                                            recipientList.Add(recipientEmailAddress);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            finally
                                                            {
                                                                if (rdoRecipient != null)
                                                                {
                                                                    Marshal.ReleaseComObject(rdoRecipient);
                                                                    rdoRecipient = null;
                                                                }
                                                            }
                                                        }

                                                        //Now clear recipients.
                                                        rdoRecipients.Clear();

                                                        foreach (ZALDAZOScheduleRecipient recipient in zaldazoSchedule.Recipients)
                                                        {
                                                            recipientList.Add(recipient.EmailAddress);
                                                        }

                                                        //Now re-add recipients
                                                        foreach (string recipientEmail in recipientList)
                                                        {
                                                            rdoRecipient = null;

                                                            rdoRecipient = rdoRecipients.Add(recipientEmail);
                                                            rdoRecipient.Type = (int)Outlook.OlMeetingRecipientType.olRequired;
                                                            rdoRecipient.Resolve(System.Reflection.Missing.Value, System.Reflection.Missing.Value);

                                                            if (rdoRecipient != null)
                                                            {
                                                                Marshal.ReleaseComObject(rdoRecipient);
                                                                rdoRecipient = null;
                                                            }
                                                        }

                                                        // Meeting settings
                                                        if (zaldazoSchedule.Recipients.Count > 1)
                                                        {
                                                            rdoAppointmentItem.MeetingStatus = rdoMeetingStatus.olMeeting;
                                                        }

                                                        //Recurrence
                                                        if (zaldazoSchedule.RecurrencePattern.Recurrence)
                                                        {
                                                            rdoAppointmentItem.ClearRecurrencePattern();
                                                            rdoRecurrencePattern = rdoAppointmentItem.GetRecurrencePattern();

                                                            rdoAppointmentItem.End = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.EndTime.Hour, zaldazoSchedule.EndTime.Minute, zaldazoSchedule.EndTime.Second);

                                                            if (zaldazoSchedule.RecurrencePattern.EndByDate)
                                                            {
                                                                rdoRecurrencePattern.PatternEndDate = zaldazoSchedule.EndDate;
                                                                rdoRecurrencePattern.EndTime = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.EndTime.Hour, zaldazoSchedule.EndTime.Minute, zaldazoSchedule.EndTime.Second);
                                                            }

                                                            rdoRecurrencePattern.PatternStartDate = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.StartTime.Hour, zaldazoSchedule.StartTime.Minute, zaldazoSchedule.StartTime.Second);
                                                            rdoRecurrencePattern.StartTime = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.StartTime.Hour, zaldazoSchedule.StartTime.Minute, zaldazoSchedule.StartTime.Second);

                                                            ConvertToRDORecurrencePattern(zaldazoSchedule.RecurrencePattern, ref rdoRecurrencePattern);
                                                        }
                                                        else
                                                        {
                                                            rdoAppointmentItem.ClearRecurrencePattern();

                                                            //End
                                                            rdoAppointmentItem.End = new DateTime(zaldazoSchedule.EndDate.Year, zaldazoSchedule.EndDate.Month, zaldazoSchedule.EndDate.Day, zaldazoSchedule.EndTime.Hour, zaldazoSchedule.EndTime.Minute, zaldazoSchedule.EndTime.Second);
                                                        }

                                                        //Update the last updated date in schedule.
                                                        rdoModifiedProp.Value = zaldazoSchedule.ZALDAZOLastModificationDate;

                                                        Debug.WriteLine("Updated calendar in Outlook. SID: {0}, Subject: {1}, ZALDAZO LMD: {2}, Outlook LMD {3}", new object[4] { zaldazoSchedule.ScheduleID.ToString(), zaldazoSchedule.Subject, zaldazoSchedule.ModifiedDate.ToString(), rdoAppointmentItem.LastModificationTime.ToUniversalTime().ToString() });

                                                        rdoAppointmentItem.Save();

                                                        List<CalendarSyncResponse> responses = new List<CalendarSyncResponse>();
                                                        CalendarSyncResponse resp = new CalendarSyncResponse();
                                                        resp.ScheduleID = zaldazoSchedule.ScheduleID;
                                                        resp.OutlookLastModificationDate = rdoAppointmentItem.LastModificationTime.ToUniversalTime();
                                                        resp.ZALDAZOLastModificationDate = zaldazoSchedule.ZALDAZOLastModificationDate;
                                                        resp.UserID = msoSvcAccess.ZaldazoUserID;
                                                        resp.IsNew = false;
                                                        resp.HashCodeString = zaldazoSchedule.HashCodeString;
                                                        responses.Add(resp);

                                                        string responseJSON = JsonConvert.SerializeObject(responses);
                                                        msoSvcAccess.Service.UpdateZALDAZOCalendarOnExchange(responseJSON);
                                                    }
                                                    catch (Exception ex)
                                                    {

                                                        List<CalendarSyncResponse> responses = new List<CalendarSyncResponse>();
                                                        CalendarSyncResponse resp = new CalendarSyncResponse();
                                                        resp.ScheduleID = zaldazoSchedule.ScheduleID;
                                                        resp.IsNew = false;
                                                        resp.HasFailed = true;
                                                        resp.FailureMessage = ex.Message;
                                                        resp.UserID = msoSvcAccess.ZaldazoUserID;
                                                        responses.Add(resp);
                                                        string responseJSON = JsonConvert.SerializeObject(responses);
                                                        msoSvcAccess.Service.UpdateZALDAZOCalendarOnExchange(responseJSON);
                                                    }
                                                }
                                                else if (IsOutlookUpdateOnly)  // Outlook update superseding ZALDAZO. CASE 4.2
                                                {
                                                    string[] jsonScheduleResults = RDOSyncAppointment(rdoAppointmentItem, true, false).Split(';');
                                                    if (jsonScheduleResults.Length == 2)
                                                    {
                                                        if (jsonScheduleResults[0] == "3")
                                                        {
                                                            rdoUserProperties = rdoAppointmentItem.UserProperties;

                                                            rdoUserProperty = rdoUserProperties["ZALDAZOScheduleID"];
                                                            rdoModifiedProp = rdoUserProperties["ZALDAZOModifiedTime"];
                                                            if (rdoUserProperty != null && rdoModifiedProp != null)
                                                            {
                                                                List<CalendarSyncResponse> responses = new List<CalendarSyncResponse>();
                                                                CalendarSyncResponse resp = new CalendarSyncResponse();
                                                                resp.ScheduleID = Convert.ToInt32(rdoUserProperty.Value);
                                                                resp.OutlookLastModificationDate = rdoAppointmentItem.LastModificationTime.ToUniversalTime();
                                                                resp.ZALDAZOLastModificationDate = rdoModifiedProp.Value;
                                                                resp.IsNew = false;
                                                                resp.UserID = msoSvcAccess.ZaldazoUserID;
                                                                resp.HashCodeString = jsonScheduleResults[1];

                                                                responses.Add(resp);

                                                                string responseJSON = JsonConvert.SerializeObject(responses);
                                                                msoSvcAccess.Service.UpdateZALDAZOCalendarOnExchange(responseJSON);
                                                            }


                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    //Outlook update superseding ZALDAZO update. CASE 5.

                                                    List<CalendarSyncResponse> responses = new List<CalendarSyncResponse>();
                                                    CalendarSyncResponse resp = new CalendarSyncResponse();
                                                    resp.ScheduleID = zaldazoSchedule.ScheduleID;
                                                    resp.IsNew = false;
                                                    resp.UserID = msoSvcAccess.ZaldazoUserID;
                                                    resp.UpdateProcessingOnly = true;

                                                    responses.Add(resp);

                                                    string responseJSON = JsonConvert.SerializeObject(responses);
                                                    msoSvcAccess.Service.UpdateZALDAZOCalendarOnExchange(responseJSON);
                                                }

                                            }
                                            else
                                            {
                                                rdoModifiedProp = rdoUserProperties.Add("ZALDAZOModifiedTime", rdoUserPropertyType.olDateTime, true);
                                                rdoModifiedProp.Value = zaldazoSchedule.ZALDAZOLastModificationDate;

                                                DateTime outlookItemLastModifyDate = rdoAppointmentItem.LastModificationTime.ToUniversalTime();
                                                rdoAppointmentItem.Save();

                                                List<CalendarSyncResponse> responses = new List<CalendarSyncResponse>();
                                                CalendarSyncResponse resp = new CalendarSyncResponse();
                                                resp.ScheduleID = zaldazoSchedule.ScheduleID;
                                                resp.OutlookLastModificationDate = outlookItemLastModifyDate;
                                                resp.ZALDAZOLastModificationDate = zaldazoSchedule.ZALDAZOLastModificationDate;
                                                resp.UserID = msoSvcAccess.ZaldazoUserID;
                                                resp.IsNew = true;
                                                resp.HashCodeString = "0";
                                                responses.Add(resp);

                                                string responseJSON = JsonConvert.SerializeObject(responses);
                                                msoSvcAccess.Service.UpdateZALDAZOCalendarOnExchange(responseJSON);
                                            }
                                        }
                                        else
                                        {
                                            //No matching found....add
                                            rdoMailItem = rdoCalItems.Add();

                                            rdoAppointmentItem = rdoMailItem as RDOAppointmentItem;



                                            //Start
                                            rdoAppointmentItem.Start = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.StartTime.Hour, zaldazoSchedule.StartTime.Minute, zaldazoSchedule.StartTime.Second);

                                            //Subject
                                            rdoAppointmentItem.Subject = zaldazoSchedule.Subject;

                                            //Location
                                            rdoAppointmentItem.Location = zaldazoSchedule.Location;

                                            //Body
                                            rdoAppointmentItem.BodyFormat = (int)Outlook.OlBodyFormat.olFormatHTML;
                                            rdoAppointmentItem.HTMLBody = zaldazoSchedule.Body;

                                            //Reminder
                                            if (zaldazoSchedule.Reminder > 0 && (zaldazoSchedule.StartDate >= DateTime.Now.Date.AddDays(-1)))
                                            {
                                                rdoAppointmentItem.ReminderSet = true;
                                                rdoAppointmentItem.ReminderMinutesBeforeStart = zaldazoSchedule.Reminder;
                                            }
                                            else if (!zaldazoSchedule.RecurrencePattern.Recurrence)
                                            {
                                                rdoAppointmentItem.ReminderSet = false;
                                            }


                                            //Show As
                                            switch (zaldazoSchedule.ShowAsID)
                                            {
                                                case 1: //Free
                                                    rdoAppointmentItem.BusyStatus = rdoBusyStatus.olFree;
                                                    break;
                                                case 2: // Busy
                                                    rdoAppointmentItem.BusyStatus = rdoBusyStatus.olBusy;
                                                    break;
                                                case 3: //Out of office
                                                    rdoAppointmentItem.BusyStatus = rdoBusyStatus.olOutOfOffice;
                                                    break;
                                                case 4: //Tentative
                                                    rdoAppointmentItem.BusyStatus = rdoBusyStatus.olTentative;
                                                    break;
                                            }


                                            //Sender
                                            string xEntryId = rdoOutlookAddressBook.CreateOneOffEntryID(zaldazoSchedule.SenderName, "SMTP", zaldazoSchedule.SenderEmail, false, true);
                                            rdoAppointmentItem.Sender = rdoSession.GetAddressEntryFromID(xEntryId);
                                            rdoAppointmentItem.Sent = true;
                                            rdoAppointmentItem.SentOn = zaldazoSchedule.EnteredDate;

                                            // Recipients
                                            rdoRecipients = rdoAppointmentItem.Recipients;
                                            foreach (ZALDAZOScheduleRecipient recipient in zaldazoSchedule.Recipients)
                                            {
                                                rdoRecipient = null;

                                                rdoRecipient = rdoRecipients.Add(recipient.EmailAddress);
                                                rdoRecipient.Type = (int)Outlook.OlMeetingRecipientType.olRequired;
                                                rdoRecipient.Resolve(System.Reflection.Missing.Value, System.Reflection.Missing.Value);

                                                if (rdoRecipient != null)
                                                {
                                                    Marshal.ReleaseComObject(rdoRecipient);
                                                    rdoRecipient = null;
                                                }
                                            }

                                            // Meeting settings
                                            if (zaldazoSchedule.Recipients.Count > 1)
                                            {
                                                rdoAppointmentItem.MeetingStatus = rdoMeetingStatus.olMeeting;
                                            }



                                            //Recurrence
                                            if (zaldazoSchedule.RecurrencePattern.Recurrence)
                                            {
                                                rdoRecurrencePattern = rdoAppointmentItem.GetRecurrencePattern();

                                                rdoAppointmentItem.End = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.EndTime.Hour, zaldazoSchedule.EndTime.Minute, zaldazoSchedule.EndTime.Second);

                                                if (zaldazoSchedule.RecurrencePattern.EndByDate)
                                                {
                                                    rdoRecurrencePattern.PatternEndDate = zaldazoSchedule.EndDate;
                                                    rdoRecurrencePattern.EndTime = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.EndTime.Hour, zaldazoSchedule.EndTime.Minute, zaldazoSchedule.EndTime.Second);
                                                }

                                                rdoRecurrencePattern.PatternStartDate = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.StartTime.Hour, zaldazoSchedule.StartTime.Minute, zaldazoSchedule.StartTime.Second);
                                                rdoRecurrencePattern.StartTime = new DateTime(zaldazoSchedule.StartDate.Year, zaldazoSchedule.StartDate.Month, zaldazoSchedule.StartDate.Day, zaldazoSchedule.StartTime.Hour, zaldazoSchedule.StartTime.Minute, zaldazoSchedule.StartTime.Second);

                                                ConvertToRDORecurrencePattern(zaldazoSchedule.RecurrencePattern, ref rdoRecurrencePattern);
                                            }
                                            else
                                            {
                                                //End
                                                rdoAppointmentItem.End = new DateTime(zaldazoSchedule.EndDate.Year, zaldazoSchedule.EndDate.Month, zaldazoSchedule.EndDate.Day, zaldazoSchedule.EndTime.Hour, zaldazoSchedule.EndTime.Minute, zaldazoSchedule.EndTime.Second);
                                            }


                                            //Register states
                                            rdoUserProperties = rdoAppointmentItem.UserProperties;
                                            rdoUserProperty = rdoUserProperties.Add("ZALDAZOScheduleID", rdoUserPropertyType.olText, true);
                                            rdoUserProperty.Value = zaldazoSchedule.ScheduleID.ToString();

                                            rdoModifiedProp = rdoUserProperties.Add("ZALDAZOModifiedTime", rdoUserPropertyType.olDateTime, true);
                                            rdoModifiedProp.Value = zaldazoSchedule.ZALDAZOLastModificationDate;

                                            //Save changes
                                            rdoAppointmentItem.Save();

                                            List<CalendarSyncResponse> responses = new List<CalendarSyncResponse>();
                                            CalendarSyncResponse resp = new CalendarSyncResponse();
                                            resp.ScheduleID = zaldazoSchedule.ScheduleID;
                                            resp.OutlookLastModificationDate = rdoAppointmentItem.LastModificationTime.ToUniversalTime();
                                            resp.ZALDAZOLastModificationDate = zaldazoSchedule.ZALDAZOLastModificationDate;
                                            resp.UserID = msoSvcAccess.ZaldazoUserID;
                                            resp.IsNew = true;
                                            resp.HashCodeString = zaldazoSchedule.HashCodeString;
                                            responses.Add(resp);

                                            string responseJSON = JsonConvert.SerializeObject(responses);
                                            msoSvcAccess.Service.UpdateZALDAZOCalendarOnExchange(responseJSON);

                                            Debug.WriteLine("Added calendar in Outlook. SID: {0}, Subject: {1}, ZALDAZO LMD: {2}, Outlook LMD {3}", new object[4] { zaldazoSchedule.ScheduleID.ToString(), zaldazoSchedule.Subject, zaldazoSchedule.ModifiedDate.ToString(), rdoAppointmentItem.LastModificationTime.ToUniversalTime().ToString() });

                                        }
                                    }
                                    else if (zaldazoSchedule.UpdateItem == 2) // Cancel
                                    {
                                        string filter = "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZOScheduleID\" like '@scheduleid' ";
                                        filter = filter.Replace("@scheduleid", zaldazoSchedule.ScheduleID.ToString());
                                        rdoMailItem = rdoCalItems.Find(filter);
                                        if (rdoMailItem != null)
                                        {
                                            rdoAppointmentItem = rdoMailItem as RDOAppointmentItem;
                                            rdoUserProperties = rdoAppointmentItem.UserProperties;
                                            rdoUserProperty = rdoUserProperties["ZALDAZOScheduleID"];
                                            rdoUserProperty.Delete();


                                            Debug.WriteLine("Deleted calendar in Outlook. SID: {0}, Subject: {1}, ZALDAZO LMD: {2}, Outlook LMD {3}", new object[4] { zaldazoSchedule.ScheduleID.ToString(), zaldazoSchedule.Subject, zaldazoSchedule.ModifiedDate.ToString(), rdoAppointmentItem.LastModificationTime.ToUniversalTime().ToString() });

                                            rdoAppointmentItem.Save();
                                            DateTime outlookItemLastModifyDate = rdoAppointmentItem.LastModificationTime.ToUniversalTime();
                                            rdoAppointmentItem.Delete();

                                            List<CalendarSyncResponse> responses = new List<CalendarSyncResponse>();
                                            CalendarSyncResponse resp = new CalendarSyncResponse();
                                            resp.ScheduleID = zaldazoSchedule.ScheduleID;
                                            resp.OutlookLastModificationDate = outlookItemLastModifyDate;
                                            resp.ZALDAZOLastModificationDate = zaldazoSchedule.ZALDAZOLastModificationDate;
                                            resp.UserID = msoSvcAccess.ZaldazoUserID;
                                            resp.IsNew = false;
                                            resp.IsDelete = true;
                                            resp.HashCodeString = zaldazoSchedule.HashCodeString;
                                            responses.Add(resp);

                                            string responseJSON = JsonConvert.SerializeObject(responses);
                                            msoSvcAccess.Service.UpdateZALDAZOCalendarOnExchange(responseJSON);
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                    LogFileEntry logFileEntry = new LogFileEntry();
                                    logFileEntry.Date = DateTime.Now;
                                    if (ex != null)
                                    {
                                        try
                                        {
                                            logFileEntry.ExceptionName = ex.GetType().Name;
                                        }
                                        finally { }
                                        logFileEntry.ExceptionMessage = ex.Message;
                                        logFileEntry.StackTrace = ex.StackTrace;
                                    }
                                    else
                                    {
                                        logFileEntry.ExceptionName = "Exception object is null";
                                    }
                                    logFileEntry.CustomMessage = String.Format("Caused during OutlookController.RDOGetAppointmentsFromZALDAZO. ScheduleID: {0}, Subject: {1}", zaldazoSchedule.ScheduleID, zaldazoSchedule.Subject);

                                    LogFile.WriteToLogFile(logFileEntry);
                                }
                                finally
                                {
                                    if (rdoUserProperty != null)
                                    {
                                        Marshal.ReleaseComObject(rdoUserProperty);
                                        rdoUserProperty = null;
                                    }

                                    if (rdoModifiedProp != null)
                                    {
                                        Marshal.ReleaseComObject(rdoModifiedProp);
                                        rdoModifiedProp = null;
                                    }

                                    if (rdoUserProperties != null)
                                    {
                                        Marshal.ReleaseComObject(rdoUserProperties);
                                        rdoUserProperties = null;
                                    }

                                    if (rdoRecipient != null)
                                    {
                                        Marshal.ReleaseComObject(rdoRecipient);
                                        rdoRecipient = null;
                                    }

                                    if (rdoRecipients != null)
                                    {
                                        Marshal.ReleaseComObject(rdoRecipients);
                                        rdoRecipients = null;
                                    }

                                    if (rdoRecurrencePattern != null)
                                    {
                                        Marshal.ReleaseComObject(rdoRecurrencePattern);
                                        rdoRecurrencePattern = null;
                                    }

                                    if (rdoAppointmentItem != null)
                                    {
                                        Marshal.ReleaseComObject(rdoAppointmentItem);
                                        rdoAppointmentItem = null;
                                    }

                                    if (rdoMailItem != null)
                                    {
                                        Marshal.ReleaseComObject(rdoMailItem);
                                        rdoMailItem = null;
                                    }
                                }
                            }
                        }

                        // Checks to see if there is more than 1 page
                        if (!zaldazoScheduleItemList.AdditionalSchedules)
                        {
                            i = 50; //Lets break the loop here. No more schedules exist.
                        }
                    }
                    else
                    {
                        break;
                    }

                }



            }
            catch (Exception ex)
            {
                LogFileEntry logFileEntry = new LogFileEntry();
                logFileEntry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        logFileEntry.ExceptionName = ex.GetType().Name;
                    }
                    finally { }
                    logFileEntry.ExceptionMessage = ex.Message;
                    logFileEntry.StackTrace = ex.StackTrace;
                }
                else
                {
                    logFileEntry.ExceptionName = "Exception object is null";
                }
                logFileEntry.CustomMessage = "Caused during OutlookController.RDOGetAppointmentsFromZALDAZO";
                LogFile.WriteToLogFile(logFileEntry);

            }
            finally
            {
                if (rdoOutlookAddressBook != null)
                {
                    Marshal.ReleaseComObject(rdoOutlookAddressBook);
                    rdoOutlookAddressBook = null;
                }


                if (rdoCalItems != null)
                {
                    Marshal.ReleaseComObject(rdoCalItems);
                    rdoCalItems = null;
                }

                if (rdoCalFolder != null)
                {
                    Marshal.ReleaseComObject(rdoCalFolder);
                    rdoCalFolder = null;
                }

                if (rdoSession != null)
                {
                    Marshal.ReleaseComObject(rdoSession);
                    rdoSession = null;
                }
            }
        }
        #endregion

        public static void RDOSyncUpdatedAppointments(DateTime lastModificationTime)
        { 

            // Initialize the gateway for redemption.
            RDOSession mapi1 = new RDOSession();
            mapi1.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;

            RDOFolder rdoCalendarFolder = null; 
            RDOItems rdoCalendarItems = null;
            RDOItems rdoCalendarFilteredItems = null;

            RDOFolder rdoDeletedFolder = null; 
            RDOItems rdoDeletedItems = null;
            RDOItems rdoDeletedFilteredItems = null;

            MSOServiceAccess service = new MSOServiceAccess();

            try
            {

                rdoCalendarFolder = mapi1.GetDefaultFolder(
                           rdoDefaultFolders.olFolderCalendar);

                if(rdoCalendarFolder != null)
                {

                    rdoCalendarItems = rdoCalendarFolder.Items;

                    string condition = "LastModificationTime > '" + lastModificationTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";

                    rdoCalendarFilteredItems = rdoCalendarItems.Restrict(condition);

                    int rdoCalendarItemsCount = rdoCalendarFilteredItems.Count;

                    // only for unit test IT
                    if (ZaldazoCalendar.Environment == 3) Debug.WriteLine("Total Updates Outlook > ZALDAZO: " + rdoCalendarItemsCount.ToString());

                    for (int rdoCalendarItemCounter = rdoCalendarItemsCount; rdoCalendarItemCounter >= 1; rdoCalendarItemCounter--)
                    {

                        // Process only appointments.
                        if (rdoCalendarFilteredItems[rdoCalendarItemCounter] is Redemption.RDOAppointmentItem)
                        {

                            RDOAppointmentItem appointment = null;
                            RDOUserProperties userProperties = null;
                            RDOUserProperty scheduleIdProperty = null, modifiedTimeProperty = null;

                            try
                            {
                                // Accesing the read appointment item.
                                appointment = rdoCalendarFilteredItems[rdoCalendarItemCounter] as RDOAppointmentItem;

                                string response = RDOSyncAppointment(appointment, true, false);

                                string[] responseArray = response.Split(';');
                                //# update ZALDAZO when only sync was successful, call after API is done
                                if (responseArray.Length == 2 && responseArray[0] == "3")
                                {

                                    userProperties = appointment.UserProperties;
                                    scheduleIdProperty = userProperties["ZALDAZOScheduleID"];
                                    modifiedTimeProperty = userProperties["ZALDAZOModifiedTime"];

                                    if (scheduleIdProperty != null && modifiedTimeProperty != null)
                                    {
                                        //# Call ZALDAZO API
                                        List<CalendarSyncResponse> syncResponse = new List<CalendarSyncResponse>();

                                        CalendarSyncResponse syncResponseItem = new CalendarSyncResponse();
                                        syncResponseItem.ScheduleID = Convert.ToInt32(scheduleIdProperty.Value);
                                        syncResponseItem.OutlookLastModificationDate = appointment.LastModificationTime.ToUniversalTime();
                                        syncResponseItem.ZALDAZOLastModificationDate = modifiedTimeProperty.Value;
                                        syncResponseItem.IsNew = false;
                                        syncResponseItem.UserID = service.ZaldazoUserID;
                                        syncResponseItem.HashCodeString = responseArray[1];

                                        syncResponse.Add(syncResponseItem);

                                        String jsonString = JsonConvert.SerializeObject(syncResponse);
                                        service.Service.UpdateZALDAZOCalendarOnExchange(jsonString);
                                    }

                                }
                            }
                            finally
                            {
                                if (scheduleIdProperty != null)
                                {
                                    Marshal.ReleaseComObject(scheduleIdProperty);
                                    scheduleIdProperty = null;
                                }
                                if (modifiedTimeProperty != null)
                                {
                                    Marshal.ReleaseComObject(modifiedTimeProperty);
                                    modifiedTimeProperty = null;
                                }
                                if (userProperties != null)
                                {
                                    Marshal.ReleaseComObject(userProperties);
                                    userProperties = null;
                                }
                                if (appointment != null)
                                {
                                    Marshal.ReleaseComObject(appointment);
                                    appointment = null;
                                }
                            }
                        }
                    } // for

                }



                // DELETED ITEMS
                rdoDeletedFolder = mapi1.GetDefaultFolder(    
                            rdoDefaultFolders.olFolderDeletedItems);

                if (rdoDeletedFolder != null)
                {

                    rdoDeletedItems = rdoDeletedFolder.Items;
                    string condition = "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZOScheduleID\" is not null and \"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZODeletedSchedule\" is null ";

                    rdoDeletedFilteredItems = rdoDeletedItems.Restrict(condition);

                    int rdoDeletedItemsCount = rdoDeletedFilteredItems.Count;

                    // only for unit test IT
                    if (ZaldazoCalendar.Environment == 3) Debug.WriteLine("Total Deletes Outlook > ZALDAZO: " + rdoDeletedItemsCount.ToString());

                    for (int rdoDeletedItemCounter = rdoDeletedItemsCount; rdoDeletedItemCounter >= 1; rdoDeletedItemCounter--)
                    {

                        // Process only appointments.
                        if (rdoDeletedFilteredItems[rdoDeletedItemCounter] is Redemption.RDOAppointmentItem)
                        {

                            RDOAppointmentItem appointment = null;

                            try
                            {
                                // Accesing the read appointment item.
                                appointment = rdoDeletedFilteredItems[rdoDeletedItemCounter] as RDOAppointmentItem;

                                RDOSyncAppointment(appointment, false, true);

                            }
                            finally
                            {
                                if (appointment != null)
                                {
                                    Marshal.ReleaseComObject(appointment);
                                    appointment = null;
                                }
                            }
                        }
                    } // for





                }

            }
            catch (Exception ex)
            {
                LogFileEntry entry = new LogFileEntry();
                entry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        entry.ExceptionName = ex.GetType().Name;
                    }
                    finally { }

                    entry.ExceptionMessage = ex.Message;
                    entry.StackTrace = ex.StackTrace;
                }
                else
                {
                    entry.ExceptionName = "Exception object is null";
                }

                entry.CustomMessage = "Caused during OutlookController.RDOSyncUpdatedAppointments";
                // we have no idea if this will work, so we skip exception here
                LogFile.WriteToLogFile(entry);
            }
            finally
            {
                if (rdoCalendarFilteredItems != null)
                {
                    Marshal.ReleaseComObject(rdoCalendarFilteredItems);
                    rdoCalendarFilteredItems = null;
                }
                if (rdoCalendarItems != null)
                {
                    Marshal.ReleaseComObject(rdoCalendarItems);
                    rdoCalendarItems = null;
                }
                if (rdoCalendarFolder != null)
                {
                    Marshal.ReleaseComObject(rdoCalendarFolder);
                    rdoCalendarFolder = null;
                }

                if (rdoDeletedFilteredItems != null)
                {
                    Marshal.ReleaseComObject(rdoDeletedFilteredItems);
                    rdoDeletedFilteredItems = null;
                }
                if (rdoDeletedItems != null)
                {
                    Marshal.ReleaseComObject(rdoDeletedItems);
                    rdoDeletedItems = null;
                }
                if (rdoDeletedFolder != null)
                {
                    Marshal.ReleaseComObject(rdoDeletedFolder);
                    rdoDeletedFolder = null;
                }
                if (mapi1 != null)
                {
                    Marshal.ReleaseComObject(mapi1);
                    mapi1 = null;
                }

                service.Close();
            }
        }

        public static void RDOSyncNewAppointments()
        {
            if (ZaldazoCalendar.Environment == 3) Debug.WriteLine("Processing new appointments");

            // Initialize the gateway for redemption.
            RDOSession mapi1 = new RDOSession();
            mapi1.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;

            RDOFolder rdoCalendarFolder = null;
            RDOItems rdoCalendarItems = null;
            RDOItems rdoCalendarFilteredItems = null;

            MSOServiceAccess service = new MSOServiceAccess();

            try
            {

                rdoCalendarFolder = mapi1.GetDefaultFolder(
                           rdoDefaultFolders.olFolderCalendar);

                if (rdoCalendarFolder != null)
                {

                    rdoCalendarItems = rdoCalendarFolder.Items;

                    string condition = "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZOScheduleID\" IS NULL";

                    rdoCalendarFilteredItems = rdoCalendarItems.Restrict(condition);

                    int rdoCalendarItemsCount = rdoCalendarFilteredItems.Count;

                    for (int rdoCalendarItemCounter = rdoCalendarItemsCount; rdoCalendarItemCounter >= 1; rdoCalendarItemCounter--)
                    {

                        if (ZaldazoCalendar.Environment == 3) Debug.WriteLine("Schedule " + rdoCalendarItemCounter.ToString() + "/" + rdoCalendarFilteredItems.Count.ToString() 
                        + " (TOTAL: " + rdoCalendarItemsCount+ ")");

                        // Process only appointments.
                        if (rdoCalendarFilteredItems[rdoCalendarItemCounter] is Redemption.RDOAppointmentItem)
                        {

                            RDOAppointmentItem appointment = null;
                            RDOUserProperties userProperties = null;
                            RDOUserProperty scheduleIdProperty = null, modifiedTimeProperty = null;

                            try
                            {
                                // Accesing the read appointment item.
                                appointment = rdoCalendarFilteredItems[rdoCalendarItemCounter] as RDOAppointmentItem;

                                string response = RDOSyncAppointment(appointment, false, false);

                                string[] responseArray = response.Split(';');
                                //# update ZALDAZO when only sync was successful, call after API is done
                                if (responseArray.Length == 2 && responseArray[0] == "1")
                                {

                                    userProperties = appointment.UserProperties;
                                    scheduleIdProperty = userProperties["ZALDAZOScheduleID"];
                                    modifiedTimeProperty = userProperties["ZALDAZOModifiedTime"];

                                    if (scheduleIdProperty != null && modifiedTimeProperty != null)
                                    {
                                        //# Call ZALDAZO API
                                        List<CalendarSyncResponse> syncResponse = new List<CalendarSyncResponse>();

                                        CalendarSyncResponse syncResponseItem = new CalendarSyncResponse();
                                        syncResponseItem.ScheduleID = Convert.ToInt32(scheduleIdProperty.Value);
                                        syncResponseItem.OutlookLastModificationDate = appointment.LastModificationTime.ToUniversalTime();
                                        syncResponseItem.ZALDAZOLastModificationDate = modifiedTimeProperty.Value;
                                        syncResponseItem.IsNew = true;
                                        syncResponseItem.UserID = service.ZaldazoUserID;
                                        syncResponseItem.HashCodeString = responseArray[1];

                                        syncResponse.Add(syncResponseItem);

                                        String jsonString = JsonConvert.SerializeObject(syncResponse);
                                        service.Service.UpdateZALDAZOCalendarOnExchange(jsonString);
                                    }

                                }
                            }
                            finally
                            {
                                if (scheduleIdProperty != null)
                                {
                                    Marshal.ReleaseComObject(scheduleIdProperty);
                                    scheduleIdProperty = null;
                                }
                                if (modifiedTimeProperty != null)
                                {
                                    Marshal.ReleaseComObject(modifiedTimeProperty);
                                    modifiedTimeProperty = null;
                                }
                                if (userProperties != null)
                                {
                                    Marshal.ReleaseComObject(userProperties);
                                    userProperties = null;
                                }
                                if (appointment != null)
                                {
                                    Marshal.ReleaseComObject(appointment);
                                    appointment = null;
                                }
                            }
                        }
                    } // for

                }

            }
            catch (Exception ex)
            {
                LogFileEntry entry = new LogFileEntry();
                entry.Date = DateTime.Now;
                if (ex != null)
                {
                    try
                    {
                        entry.ExceptionName = ex.GetType().Name;
                    }
                    finally { }

                    entry.ExceptionMessage = ex.Message;
                    entry.StackTrace = ex.StackTrace;
                }
                else
                {
                    entry.ExceptionName = "Exception object is null";
                }

                entry.CustomMessage = "Caused during OutlookController.RDOSyncNewAppointments";
                // we have no idea if this will work, so we skip exception here
                LogFile.WriteToLogFile(entry);
            }
            finally
            {
                if (rdoCalendarFilteredItems != null)
                {
                    Marshal.ReleaseComObject(rdoCalendarFilteredItems);
                    rdoCalendarFilteredItems = null;
                }
                if (rdoCalendarItems != null)
                {
                    Marshal.ReleaseComObject(rdoCalendarItems);
                    rdoCalendarItems = null;
                }
                if (rdoCalendarFolder != null)
                {
                    Marshal.ReleaseComObject(rdoCalendarFolder);
                    rdoCalendarFolder = null;
                }
                if (mapi1 != null)
                {
                    Marshal.ReleaseComObject(mapi1);
                    mapi1 = null;
                }
                service.Close();
            }
        }

        public static void RDOGetAppointmentsFromZALDAZOToSendViaOutlook()
        {
            MSOServiceAccess serviceAccessInstance = new MSOServiceAccess();
             RDOSession objSession = null;
            RDOFolder objFolder = null;
            RDOItems objCalendarItems = null;
            RDOMail objRDOMail = null;
            RDOAppointmentItem objRDOAppointmentItem = null;
            RDORecurrencePattern objRecurrencePattern = null;
            RDORecipients objRecipients = null;
            RDORecipient objRecipient = null;
            RDOAddressBook objAddressBook = null;
            RDOUserProperties objUserProperties = null;
            RDOUserProperty objUserProperty = null;
            RDOUserProperty objModifiedTimeProperty = null;

            try
            {
                int iteration = 0;

               
                objSession = new RDOSession();
                objSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;
                objFolder = objSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderCalendar);
                objCalendarItems = objFolder.Items;
                
                objAddressBook = objSession.AddressBook;
                
                for (; iteration < 10; iteration++)
                {
                    string returnValue = serviceAccessInstance.Service.GetZALDAZOMeetingRequestsToSendViaOutlook(serviceAccessInstance.ZaldazoUserID);
                    if (!string.IsNullOrEmpty(returnValue) && returnValue != "0")
                    {
                        ZALDAZOScheduleItemList arrangedScheduleItems = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALDAZOScheduleItemList>(returnValue);

                        if (arrangedScheduleItems != null)
                        {

                            foreach (ZALDAZOScheduleItem scheduleItem in arrangedScheduleItems.ZALDAZOScheduleItems)
                            {
                                try
                                {
                                    objRDOMail = null;
                                    objRDOAppointmentItem = null;
                                    objRecurrencePattern = null;
                                    objRecipients = null;
                                    objRecipient = null;
                                    objUserProperties = null;
                                    objUserProperty = null;
                                    objModifiedTimeProperty = null;
                                    if (scheduleItem.UpdateItem == 1 || scheduleItem.UpdateItem == 0)
                                    {
                                        string strFilter = "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZOScheduleID\" like '@scheduleid' ";
                                        strFilter = strFilter.Replace("@scheduleid", scheduleItem.ScheduleID.ToString());
                                        objRDOMail = objCalendarItems.Find(strFilter);

                                        // if schedule item exists then update otherwise add a new one
                                        if (objRDOMail != null)
                                        {
                                            objRDOAppointmentItem = objRDOMail as RDOAppointmentItem;
                                            objUserProperties = objRDOAppointmentItem.UserProperties;
                                            objModifiedTimeProperty = objUserProperties["ZALDAZOModifiedTime"];

                                            if (objModifiedTimeProperty != null)
                                            {
                                                // Update an existing calendar item
                                                objRDOAppointmentItem.Start = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.StartTime.Hour, scheduleItem.StartTime.Minute, scheduleItem.StartTime.Second);
                                                objRDOAppointmentItem.Subject = scheduleItem.Subject;
                                                objRDOAppointmentItem.Location = scheduleItem.Location;


                                                objRDOAppointmentItem.BodyFormat = (int)rdoBodyFormat.olFormatHTML;
                                                objRDOAppointmentItem.HTMLBody = scheduleItem.Body;

                                                switch (scheduleItem.ShowAsID)
                                                {
                                                    case 1:
                                                        objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olFree;
                                                        break;
                                                    case 2:
                                                        objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olBusy;
                                                        break;
                                                    case 3:
                                                        objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olOutOfOffice;
                                                        break;
                                                    case 4:
                                                        objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olTentative;
                                                        break;
                                                }


                                                objRecipients = objRDOAppointmentItem.Recipients;

                                                List<string> recipientEmailList = new List<string>();

                                                for (int reciIndex = objRecipients.Count; reciIndex > 0; reciIndex--)
                                                {
                                                    objRecipient = null;
                                                    string emailAddress = "";

                                                    try
                                                    {

                                                        objRecipient = objRecipients[reciIndex];
                                                        if (objRecipient != null)
                                                        {
                                                            emailAddress = RDOGetRecipientSMTPAddress(objRecipient);

                                                            if (!string.IsNullOrEmpty(emailAddress))
                                                            {
                                                                if (!serviceAccessInstance.Service.CheckIfEmailExistsInZaldazo(serviceAccessInstance.ZaldazoUserID, emailAddress))
                                                                {
                                                                    recipientEmailList.Add(emailAddress);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        if (objRecipient != null)
                                                        {
                                                            Marshal.ReleaseComObject(objRecipient);
                                                            objRecipient = null;
                                                        }
                                                    }
                                                }
                                                objRecipients.Clear();

                                                foreach (ZALDAZOScheduleRecipient scheduleRecipient in scheduleItem.Recipients)
                                                {

                                                    recipientEmailList.Add(scheduleRecipient.EmailAddress);
                                                }

                                                foreach (string emailAdd in recipientEmailList)
                                                {
                                                    objRecipient = null;

                                                    objRecipient = objRecipients.Add(emailAdd);
                                                    objRecipient.Type = (int)rdoRecipientType.olTo;
                                                    objRecipient.Resolve();

                                                    if (objRecipient != null)
                                                    {
                                                        Marshal.ReleaseComObject(objRecipient);
                                                        objRecipient = null;
                                                    }
                                                }

                                                objRDOAppointmentItem.MeetingStatus = Redemption.rdoMeetingStatus.olMeeting;

                                                if (scheduleItem.RecurrencePattern.Recurrence)
                                                {
                                                    objRDOAppointmentItem.ClearRecurrencePattern();
                                                    objRecurrencePattern = objRDOAppointmentItem.GetRecurrencePattern();

                                                    objRDOAppointmentItem.End = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.EndTime.Hour, scheduleItem.EndTime.Minute, scheduleItem.EndTime.Second);

                                                    if (scheduleItem.RecurrencePattern.EndByDate)
                                                    {
                                                        objRecurrencePattern.PatternEndDate = scheduleItem.EndDate;
                                                        objRecurrencePattern.EndTime = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.EndTime.Hour, scheduleItem.EndTime.Minute, scheduleItem.EndTime.Second);
                                                    }

                                                    objRecurrencePattern.PatternStartDate = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.StartTime.Hour, scheduleItem.StartTime.Minute, scheduleItem.StartTime.Second);
                                                    objRecurrencePattern.StartTime = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.StartTime.Hour, scheduleItem.StartTime.Minute, scheduleItem.StartTime.Second);

                                                    ConvertToRDORecurrencePattern(scheduleItem.RecurrencePattern, ref objRecurrencePattern);
                                                }
                                                else
                                                {
                                                    objRDOAppointmentItem.ClearRecurrencePattern();
                                                    objRDOAppointmentItem.End = new DateTime(scheduleItem.EndDate.Year, scheduleItem.EndDate.Month, scheduleItem.EndDate.Day, scheduleItem.EndTime.Hour, scheduleItem.EndTime.Minute, scheduleItem.EndTime.Second);
                                                }

                                                // update modification date to match with the scheduleitem value
                                                objModifiedTimeProperty.Value = scheduleItem.ZALDAZOLastModificationDate;

                                                string logString = "Updated calendar in Outlook. SID: {0}, Subject: {1}, ZALDAZO LMD: {2}, Outlook LMD {3}";
                                                object[] logParms = { scheduleItem.ScheduleID.ToString(), scheduleItem.Subject, scheduleItem.ModifiedDate.ToString(), objRDOAppointmentItem.LastModificationTime.ToUniversalTime().ToString() };
                                                Debug.WriteLine(logString, logParms);

                                                objRDOAppointmentItem.Send();

                                                
                                                List<CalendarSyncResponse> serverResponseList = new List<CalendarSyncResponse>();
                                                CalendarSyncResponse response = new CalendarSyncResponse();
                                                response.ScheduleID = scheduleItem.ScheduleID;
                                                response.OutlookLastModificationDate = objRDOAppointmentItem.LastModificationTime.ToUniversalTime();
                                                response.ZALDAZOLastModificationDate = scheduleItem.ZALDAZOLastModificationDate;
                                                response.UserID = serviceAccessInstance.ZaldazoUserID;
                                                response.IsNew = false;
                                                response.HashCodeString = scheduleItem.HashCodeString;

                                                serverResponseList.Add(response);

                                                string serializeResponse = Newtonsoft.Json.JsonConvert.SerializeObject(serverResponseList);

                                                serviceAccessInstance.Service.UpdateOutlookSentOnZALDAZOMeetingRequests(serializeResponse);

                                            }
                                            else
                                            {

                                                objModifiedTimeProperty = objUserProperties.Add("ZALDAZOModifiedTime", Redemption.rdoUserPropertyType.olDateTime);
                                                objModifiedTimeProperty.Value = scheduleItem.ZALDAZOLastModificationDate;

                                                // OutlookLastModificationDateTime must be noted before we send, as on send it is updated to last modification date
                                                DateTime modificationDate = objRDOAppointmentItem.LastModificationTime.ToUniversalTime();

                                                objRDOAppointmentItem.Send();

                                                List<CalendarSyncResponse> serverResponseList = new List<CalendarSyncResponse>();
                                                CalendarSyncResponse response = new CalendarSyncResponse();
                                                response.ScheduleID = scheduleItem.ScheduleID;
                                                response.OutlookLastModificationDate = modificationDate;
                                                response.ZALDAZOLastModificationDate = scheduleItem.ZALDAZOLastModificationDate;
                                                response.UserID = serviceAccessInstance.ZaldazoUserID;
                                                response.IsNew = true;
                                                response.HashCodeString = "0";

                                                serverResponseList.Add(response);

                                                string serializeResponse = Newtonsoft.Json.JsonConvert.SerializeObject(serverResponseList);

                                                serviceAccessInstance.Service.UpdateOutlookSentOnZALDAZOMeetingRequests(serializeResponse);

                                            }
                                        }
                                        else
                                        {
                                            // Add new calendar item
                                            objRDOMail = objCalendarItems.Add("IPM.Appointment");
                                            objRDOAppointmentItem = objRDOMail as RDOAppointmentItem;
                                            objRDOAppointmentItem.Start = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.StartTime.Hour, scheduleItem.StartTime.Minute, scheduleItem.StartTime.Second);

                                            objRDOAppointmentItem.Subject = scheduleItem.Subject;
                                            objRDOAppointmentItem.Location = scheduleItem.Location;

                                            objRDOAppointmentItem.BodyFormat = (int)rdoBodyFormat.olFormatHTML;
                                            objRDOAppointmentItem.HTMLBody = scheduleItem.Body;

                                            // Only Add reminder if scheudle hasn't passed
                                            if (scheduleItem.Reminder > 0 && scheduleItem.StartDate >= DateTime.Now.Date.AddDays(-1))
                                            {
                                                objRDOAppointmentItem.ReminderSet = true;
                                                objRDOAppointmentItem.ReminderMinutesBeforeStart = scheduleItem.Reminder;
                                            }
                                                       
                                            else if(!scheduleItem.RecurrencePattern.Recurrence)
                                            {
                                                objRDOAppointmentItem.ReminderSet = false;
                                            }

                                            switch (scheduleItem.ShowAsID)
                                            {
                                                case 1:
                                                    objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olFree;
                                                    break;
                                                case 2:
                                                    objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olBusy;
                                                    break;
                                                case 3:
                                                    objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olOutOfOffice;
                                                    break;
                                                case 4:
                                                    objRDOAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olTentative;
                                                    break;
                                            }

                                            objRecipients = objRDOAppointmentItem.Recipients;
                                            foreach (ZALDAZOScheduleRecipient scheduleRecipient in scheduleItem.Recipients)
                                            {

                                                objRecipient = null;
                                                objRecipient = objRecipients.Add(scheduleRecipient.EmailAddress);
                                                objRecipient.Type = (int)rdoRecipientType.olTo;
                                                objRecipient.Resolve();
                                                if (objRecipient != null)
                                                {
                                                    Marshal.ReleaseComObject(objRecipient);
                                                    objRecipient = null;
                                                }
                                            }
                                            
                                            objRDOAppointmentItem.MeetingStatus = Redemption.rdoMeetingStatus.olMeeting;

                                            if (scheduleItem.RecurrencePattern.Recurrence)
                                            {
                                                objRecurrencePattern = objRDOAppointmentItem.GetRecurrencePattern();
                                                objRDOAppointmentItem.End = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.EndTime.Hour, scheduleItem.EndTime.Minute, scheduleItem.EndTime.Second);

                                                if (scheduleItem.RecurrencePattern.EndByDate)
                                                {
                                                    objRecurrencePattern.PatternEndDate = scheduleItem.EndDate;
                                                    objRecurrencePattern.EndTime = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.EndTime.Hour, scheduleItem.EndTime.Minute, scheduleItem.EndTime.Second);
                                                }

                                                objRecurrencePattern.PatternStartDate = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.StartTime.Hour, scheduleItem.StartTime.Minute, scheduleItem.StartTime.Second);
                                                objRecurrencePattern.StartTime = new DateTime(scheduleItem.StartDate.Year, scheduleItem.StartDate.Month, scheduleItem.StartDate.Day, scheduleItem.StartTime.Hour, scheduleItem.StartTime.Minute, scheduleItem.StartTime.Second);
                                             
                                                ConvertToRDORecurrencePattern(scheduleItem.RecurrencePattern, ref objRecurrencePattern);
                                            }
                                            else
                                            {
                                                objRDOAppointmentItem.End = new DateTime(scheduleItem.EndDate.Year, scheduleItem.EndDate.Month, scheduleItem.EndDate.Day, scheduleItem.EndTime.Hour, scheduleItem.EndTime.Minute, scheduleItem.EndTime.Second);
                                            }                                           

                                            objUserProperties = objRDOAppointmentItem.UserProperties;
                                            objUserProperty = objUserProperties.Add("ZALDAZOScheduleID", Redemption.rdoUserPropertyType.olText);
                                            objUserProperty.Value = scheduleItem.ScheduleID.ToString();
                                            objModifiedTimeProperty = objUserProperties.Add("ZALDAZOModifiedTime", Redemption.rdoUserPropertyType.olDateTime);
                                            objModifiedTimeProperty.Value = scheduleItem.ZALDAZOLastModificationDate;

                                            objRDOAppointmentItem.Send();

                                            List<CalendarSyncResponse> serverResponseList = new List<CalendarSyncResponse>();
                                            CalendarSyncResponse response = new CalendarSyncResponse();
                                            response.ScheduleID = scheduleItem.ScheduleID;
                                            response.OutlookLastModificationDate = objRDOAppointmentItem.LastModificationTime.ToUniversalTime();
                                            response.ZALDAZOLastModificationDate = scheduleItem.ZALDAZOLastModificationDate;
                                            response.UserID = serviceAccessInstance.ZaldazoUserID;
                                            response.IsNew = true;
                                            response.HashCodeString = scheduleItem.HashCodeString;

                                            serverResponseList.Add(response);

                                            string serializeResponse = Newtonsoft.Json.JsonConvert.SerializeObject(serverResponseList);

                                            serviceAccessInstance.Service.UpdateOutlookSentOnZALDAZOMeetingRequests(serializeResponse);

                                            string logString = "Added calendar in Outlook. SID: {0}, Subject: {1}, ZALDAZO LMD: {2}, Outlook LMD {3}";
                                            object[] logParms = { scheduleItem.ScheduleID.ToString(), scheduleItem.Subject, scheduleItem.ModifiedDate.ToString(), objRDOAppointmentItem.LastModificationTime.ToUniversalTime().ToString() };
                                            Debug.WriteLine(logString, logParms);
                                        }
                                    }
                                }
                                catch (System.Exception exp)
                                {
                                    LogFileEntry entryLog = new LogFileEntry();
                                    entryLog.Date = System.DateTime.Now;
                                    if (exp != null)
                                    {
                                        try
                                        {
                                        entryLog.ExceptionName = exp.GetType().Name;
                                        }
                                        finally { }
                                        entryLog.ExceptionMessage = exp.Message;
                                        entryLog.StackTrace = exp.StackTrace;
                                    }
                                    else
                                    {
                                        entryLog.ExceptionName = "Exception object is null";
                                    }
                                    entryLog.CustomMessage = "Caused during OutlookController.RDOGetAppointmentsFromZALDAZO";
                                    LogFile.WriteToLogFile(entryLog);
                                }
                                finally
                                {
                                    if (objUserProperty != null)
                                    {
                                        Marshal.ReleaseComObject(objUserProperty);
                                        objUserProperty = null;
                                    }

                                    if (objModifiedTimeProperty != null)
                                    {
                                        Marshal.ReleaseComObject(objModifiedTimeProperty);
                                        objModifiedTimeProperty = null;
                                    }
                                    if (objUserProperties != null)
                                    {
                                        Marshal.ReleaseComObject(objUserProperties);
                                        objUserProperties = null;
                                    }
                                    if (objRecipient != null)
                                    {
                                        Marshal.ReleaseComObject(objRecipient);
                                        objRecipient = null;
                                    }
                                    if (objRecipients != null)
                                    {
                                        Marshal.ReleaseComObject(objRecipients);
                                        objRecipients = null;
                                    }
                                    if (objRecurrencePattern != null)
                                    {
                                        Marshal.ReleaseComObject(objRecurrencePattern);
                                        objRecurrencePattern = null;
                                    }

                                    if (objRDOAppointmentItem != null)
                                    {
                                        Marshal.ReleaseComObject(objRDOAppointmentItem);
                                        objRDOAppointmentItem = null;
                                    }

                                    if (objRDOMail != null)
                                    {
                                        Marshal.ReleaseComObject(objRDOMail);
                                        objRDOMail = null;
                                    }
                                }
                            }
                        }

                        if(!arrangedScheduleItems.AdditionalSchedules)
                        {
                            iteration = 10;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (System.Exception exp)
            {
                LogFileEntry entryLog = new LogFileEntry();
                entryLog.Date = System.DateTime.Now;
                if (exp != null)
                {
                    try
                    {
                    entryLog.ExceptionName = exp.GetType().Name;
                    }
                    finally { }
                    entryLog.ExceptionMessage = exp.Message;
                    entryLog.StackTrace = exp.StackTrace;
                }
                else
                {
                    entryLog.ExceptionName = "Exception object is null";
                }
                entryLog.CustomMessage = "Caused during OutlookController.RDOGetAppointmentsFromZALDAZO";
                LogFile.WriteToLogFile(entryLog);
            }
            finally
            {
                if (objAddressBook != null)
                {
                    Marshal.ReleaseComObject(objAddressBook);
                    objAddressBook = null;
                }

                if (objCalendarItems != null)
                {
                    Marshal.ReleaseComObject(objCalendarItems);
                    objCalendarItems = null;
                }

                if (objFolder != null)
                {
                    Marshal.ReleaseComObject(objFolder);
                    objFolder = null;
                }
                if (objSession != null)
                {
                    Marshal.ReleaseComObject(objSession);
                    objSession = null;
                }
            }

        }

        public static string RDOGetEmailsFromZALDAZOToSendViaOutlook()
        {
            string returnMessage = "0";

            MSOServiceAccess serviceAccessInstance = new MSOServiceAccess();

            if (serviceAccessInstance.SetupCompleted)
            {
                RDOSession objSession = new RDOSession();
                objSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;
                RDOFolder objOutboxFolder = objSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderOutbox);
                RDOItems objOutboxItems = objOutboxFolder.Items;
                RDOAddressEntry objCurrentUser = objSession.CurrentUser;

                RDOMail objRDOMail = null;
                RDORecipients objRecipients = null;
                RDORecipient objRecipient = null, objCCRecipient = null;
                RDOAttachments objRDOAttachments = null;
                RDOAttachment objRDOAttachment = null;
                RDOUserProperties objUserProperties = null;
                RDOUserProperty objUserProperty = null;

                for (int i = 0; i < 10; i++)
                {
                    string returnValue = serviceAccessInstance.Service.GetZALDAZOEmailsToSendViaOutlook(serviceAccessInstance.ZaldazoUserID);
                    if (returnValue == "-1")
                    {
                        returnMessage = "-1";
                    }
                    else if (!string.IsNullOrEmpty(returnValue) && returnValue != "0")
                    {
                        ZALDAZOMailItemList arrangedMailItems = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALDAZOMailItemList>(returnValue);

                        if (arrangedMailItems != null)
                        {

                            List<int> outlookSentMailItems = new List<int>();

                            if (objSession.LoggedOn)
                            {
                                string tempFolder = Path.GetTempPath() + "\\";                                    

                                    foreach (ZALDAZOMailItem mailItem in arrangedMailItems.ZALDAZOMailItems)
                                {
                                    try
                                    {
                                        objRDOMail = null;
                                        objRDOMail = objOutboxItems.Add("IPM.Note");

                                        objRDOMail.BodyFormat = (int)Redemption.rdoBodyFormat.olFormatHTML;
                                        objRDOMail.Subject = mailItem.Subject;
                                        objRDOMail.HTMLBody = mailItem.Body;

                                        objRecipients = objRDOMail.Recipients;
                                        objRecipient = objRecipients.Add(mailItem.MailTo);
                                        objRecipient.Type = (int)rdoRecipientType.olTo;
                                        objRecipient.Resolve();

                                        if (!string.IsNullOrEmpty(mailItem.CC))
                                        {
                                            string[] ccList = mailItem.CC.Split(',');

                                            foreach (string ccItem in ccList)
                                            {
                                                objCCRecipient = null;
                                                objCCRecipient = objRecipients.Add(ccItem);
                                                objCCRecipient.Type = (int)rdoRecipientType.olCC;
                                                objCCRecipient.Resolve();

                                                if (objCCRecipient != null)
                                                {
                                                    Marshal.ReleaseComObject(objCCRecipient);
                                                    objCCRecipient = null;
                                                }
                                            }
                                        }
                                        

                                        if (mailItem.Attachments != null && mailItem.Attachments.Count > 0)
                                        {
                                            objRDOAttachments = objRDOMail.Attachments;

                                            foreach (ZALDAZOMailAttachment attachmentItem in mailItem.Attachments)
                                            {

                                                byte[] fileBytes = Convert.FromBase64String(attachmentItem.AttachmentBase64);

                                                objRDOAttachment = null;
                                                if (attachmentItem.Embedded)
                                                {
                                                    objRDOAttachment = objRDOAttachments.Add(fileBytes);
                                                    objRDOAttachment.ContentID = attachmentItem.AttachmentName;
                                                    objRDOAttachment.Save();
                                                }
                                                else
                                                {
                                                    objRDOAttachment = objRDOAttachments.Add(fileBytes, Redemption.rdoAttachmentType.olByValue, Type.Missing, attachmentItem.AttachmentName);
                                                    objRDOAttachment.FileName = attachmentItem.AttachmentName;
                                                    objRDOAttachment.DisplayName = attachmentItem.AttachmentName;
                                                    objRDOAttachment.Save();
                                                }
                                                if (objRDOAttachment != null)
                                                {
                                                    Marshal.ReleaseComObject(objRDOAttachment);
                                                    objRDOAttachment = null;
                                                }
                                            }
                                        
                                        }

                                        objUserProperties = objRDOMail.UserProperties;
                                        objUserProperty = objUserProperties[serviceAccessInstance.UniqueID];

                                        if (objUserProperty == null)
                                        {
                                            objUserProperty = objUserProperties.Add(serviceAccessInstance.UniqueID, rdoUserPropertyType.olText);
                                        }
                                        objUserProperty.Value = "1";
                                        if (objUserProperty != null)
                                        {
                                            Marshal.ReleaseComObject(objUserProperty);
                                            objUserProperty = null;
                                        }

                                        objUserProperty = objUserProperties["MailItemID"];

                                        if (objUserProperty == null)
                                        {
                                            objUserProperty = objUserProperties.Add("MailItemID", rdoUserPropertyType.olText);
                                        }

                                        objUserProperty.Value = mailItem.MailItemID + ";" + serviceAccessInstance.SentFolderID;

                                        if (objUserProperty != null)
                                        {
                                            Marshal.ReleaseComObject(objUserProperty);
                                            objUserProperty = null;
                                        }
                                        
                                        objRDOMail.Send();
                                        outlookSentMailItems.Add(mailItem.MailItemID);
                                    }
                                    catch (System.Exception exp)
                                    {
                                        LogFileEntry entryLog = new LogFileEntry();
                                        entryLog.Date = System.DateTime.Now;
                                        entryLog.ExceptionName = exp.GetType().Name;
                                        entryLog.ExceptionMessage = exp.Message;
                                        entryLog.StackTrace = exp.StackTrace;
                                        entryLog.CustomMessage = "Caused during OutlookController.RDOGetEmailsFromZALDAZOToSendViaOutlook";
                                        LogFile.WriteToLogFile(entryLog);
                                    }
                                    finally
                                    {
                                        if (objRecipient != null)
                                        {
                                            Marshal.ReleaseComObject(objRecipient);
                                            objRecipient = null;
                                        }
                                        if (objCCRecipient != null)
                                        {
                                            Marshal.ReleaseComObject(objCCRecipient);
                                            objCCRecipient = null;
                                        }
                                        if (objRecipients != null)
                                        {
                                            Marshal.ReleaseComObject(objRecipients);
                                            objRecipients = null;
                                        }
                                        if (objUserProperty != null)
                                        {
                                            Marshal.ReleaseComObject(objUserProperty);
                                            objUserProperty = null;
                                        }
                                        if (objUserProperties != null)
                                        {
                                            Marshal.ReleaseComObject(objUserProperties);
                                            objUserProperties = null;
                                        }
                                        if (objRDOAttachment != null)
                                        {
                                            Marshal.ReleaseComObject(objRDOAttachment);
                                            objRDOAttachment = null;
                                        }
                                        if (objRDOAttachments != null)
                                        {
                                            Marshal.ReleaseComObject(objRDOAttachments);
                                            objRDOAttachments = null;
                                        }

                                        if (objRDOMail != null)
                                        {
                                            Marshal.ReleaseComObject(objRDOMail);
                                            objRDOMail = null;
                                        }

                                    }
                                }

                                serviceAccessInstance.Service.UpdateOutlookSentOnZALDAZOEmails(outlookSentMailItems.ToArray());
                            }

                            if (!arrangedMailItems.AdditionalEmails)
                            {
                               i = 10;
                            }
                        }

                    }
                    else
                    {
                        break;
                    }
                }


                if (objOutboxItems != null)
                {
                    Marshal.ReleaseComObject(objOutboxItems);
                    objOutboxItems = null;
                }

                if (objOutboxFolder != null)
                {
                    Marshal.ReleaseComObject(objOutboxFolder);
                    objOutboxFolder = null;
                }

                if (objCurrentUser != null)
                {
                    Marshal.ReleaseComObject(objCurrentUser);
                    objCurrentUser = null;
                }

                if (objSession != null)
                {
                    Marshal.ReleaseComObject(objSession);
                    objSession = null;
                }
                
                
                
            }

            serviceAccessInstance.Close();
            return returnMessage;
        }
        


        public static void RDOSendEmailTest()
        {
            RDOSession objSession = new RDOSession();
            objSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;
            RDOMail objMail = null;
            RDOFolder objFolder;


            objFolder = objSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderOutbox);


            objMail = objFolder.Items.Add();

            objMail.Recipients.Add("test.recipient@mail.example").Type = (int)rdoRecipientType.olTo;
            objMail.Subject = "Test email sent via Redemption";
            objMail.Body = "Test email body";

            objMail.Send();

            if (objMail != null)
            {
                Marshal.ReleaseComObject(objMail);
                objMail = null;
            }

            if (objFolder != null)
            {
                Marshal.ReleaseComObject(objFolder);
                objFolder = null;
            }

            if (objSession != null)
            {
                Marshal.ReleaseComObject(objSession);
                objSession = null;
            }
        }


        public static string GetSenderSMTPAddress(MailItem mail)
        {
            string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";

            if (mail == null)
            {
                throw new System.ArgumentNullException();
            }

            if (mail.SenderEmailType == "EX")
            {
                AddressEntry sender = mail.Sender;
                if (sender != null)
                {
                    if (sender.AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry || sender.AddressEntryUserType == OlAddressEntryUserType.olExchangeRemoteUserAddressEntry)
                    {
                        //Use the ExchangeUser object PrimarySMTPAddress
                        ExchangeUser exchUser = sender.GetExchangeUser();
                        if (exchUser != null)
                        {
                            return exchUser.PrimarySmtpAddress;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return sender.PropertyAccessor.GetProperty(PR_SMTP_ADDRESS) as string;
                    }
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return mail.SenderEmailAddress;
            }
        }

        /// <summary>
        /// Calls Redemption util to categorize emails based on senders and internal MSO calls
        /// </summary> 
        public static void RDOCategorizeEmail(Redemption.RDOMail mail)
        {
            if (mail != null)
            {
                Redemption.RDOSession rdoSession = null;
                RDOUserProperty prop = null;
                RDOUserProperties userProperties = null;

                try
                {

                    rdoSession = new Redemption.RDOSession()
                    {
                        MAPIOBJECT = Globals.ThisAddIn.MAPIObject
                    };
                    MSOServiceAccess serv = new MSOServiceAccess();

                    string recipients = "";

                    if (string.IsNullOrEmpty(mail.ReceivedByEntryID) && string.IsNullOrEmpty(mail.ReceivedByName))
                    {
                        List<string> recipientAddresses = RDOGetRecipientsSMTPAddresses(mail.Recipients);
                        recipients = recipientAddresses[0];
                        if ((!string.IsNullOrEmpty(recipients)) && (!string.IsNullOrEmpty(recipientAddresses[1])))
                        {
                            recipients += ",";
                            recipients += recipientAddresses[1];
                        }
                        else
                        {
                            recipients += recipientAddresses[1];
                        }
                    }
                    else
                    {
                        recipients += RDOGetSenderSMTPAddress(mail);
                    }

                    if (!string.IsNullOrEmpty(recipients))
                    {
                        string sendersCategory = serv.Service.GetCategoryForSender(serv.ZaldazoUserID, recipients);

                        if (!string.IsNullOrEmpty(sendersCategory))
                        {
                            string[] SenderCategoryPairs = sendersCategory.Split(Convert.ToChar(";"));
                            int candidateIDCount = 0;
                            int contactIDCount = 0;
                            foreach (string pair in SenderCategoryPairs)
                            {
                                string[] item = pair.Split(Convert.ToChar(","));
                                string ctgy = item[0];
                                string id = item[1];

                                if (ctgy == "Candidate")
                                {
                                    if (string.IsNullOrEmpty(mail.Categories))
                                    {
                                        mail.Categories = "Rentarel Candidate";
                                    }
                                    else if (!mail.Categories.Contains("Rentarel Candidate"))
                                    {
                                        mail.Categories += ",Rentarel Candidate";
                                    }

                                    prop = null;
                                    prop = mail.UserProperties["ZALDAZO.CandidateID"];
                                    if (prop == null)
                                    {
                                        userProperties = null;
                                        userProperties = mail.UserProperties;

                                        prop = userProperties.Add("ZALDAZO.CandidateID", Redemption.rdoUserPropertyType.olText, true);
                                    }

                                    if (candidateIDCount == 0)
                                    {
                                        prop.Value = id;
                                    }
                                    else
                                    {
                                        prop.Value = prop.Value + "," + id;
                                    }

                                    if (prop != null)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                                        prop = null;
                                    }
                                    if (userProperties != null)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(userProperties);
                                        userProperties = null;
                                    }

                                    candidateIDCount++;
                                }
                                else if (ctgy == "Contact")
                                {
                                    if (string.IsNullOrEmpty(mail.Categories))
                                    {
                                        mail.Categories = "Rentarel Client Contact";
                                    }
                                    else if (!mail.Categories.Contains("Rentarel Client Contact"))
                                    {
                                        mail.Categories += ",Rentarel Client Contact";
                                    }

                                    prop = null;
                                    prop = mail.UserProperties["ZALDAZO.ContactID"];
                                    if (prop == null)
                                    {
                                        userProperties = null;
                                        userProperties = mail.UserProperties;

                                        prop = userProperties.Add("ZALDAZO.ContactID", Redemption.rdoUserPropertyType.olText, true);
                                    }

                                    if (contactIDCount == 0)
                                    {
                                        prop.Value = id;
                                    }
                                    else
                                    {
                                        prop.Value = prop.Value + "," + id;
                                    }

                                    if (prop != null)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                                        prop = null;
                                    }
                                    if (userProperties != null)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(userProperties);
                                        userProperties = null;
                                    }

                                    contactIDCount++;
                                }
                            }
                        }
                    }

                    prop = null;
                    prop = mail.UserProperties["ZALDAZOEmailCategorized"];
                    if (prop == null)
                    {
                        userProperties = null;
                        userProperties = mail.UserProperties;

                        prop = userProperties.Add("ZALDAZOEmailCategorized", Redemption.rdoUserPropertyType.olText, true);
                        prop.Value = "1";
                    }
                    else
                    {
                        prop.Value = "1";
                    }

                    mail.Save();
                }
                catch (Exception ex)
                {
                    LogFileEntry loggger = new LogFileEntry() { Date = DateTime.Now };
                    if (ex != null)
                    {
                        try { loggger.ExceptionName = ex.GetType().Name; }
                        catch { }
                        loggger.ExceptionMessage = ex.Message;
                        loggger.StackTrace = ex.StackTrace;
                    }
                    else
                    {
                        loggger.ExceptionName = "Exception object is null";
                    }
                    loggger.CustomMessage = "Caused during OutlookController.RDOCategorizeEmail";
                    LogFile.WriteToLogFile(loggger);
                }
                finally
                {
                    if (userProperties != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(userProperties);
                        userProperties = null;
                    }

                    if (prop != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                        prop = null;
                    }

                    if (rdoSession != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoSession);
                        rdoSession = null;
                    }
                }
            }
        }

        /// <summary>
        /// Calls Redemption util to categorize emails based on senders, internal MSO API calls, and syncs email to server
        /// </summary> 
        public static void RDOCategorizeAndSyncEmailSet(Redemption.RDOItems items, int startIndex, int endIndex)
        {
            try
            {
                if (items.Count > 0)
                {
                    MSOServiceAccess serv = new MSOServiceAccess();
                    List<string> recipientAddressesAndIndexs = new List<string>();

                    for (int i = startIndex; i < endIndex; i++)
                    {
                        var rdooItem = items[i];
                        if (rdooItem != null)
                        {
                            Redemption.RDOMail mail = items[i];

                            string recipients = "";

                            if (string.IsNullOrEmpty(mail.ReceivedByEntryID) && string.IsNullOrEmpty(mail.ReceivedByName))
                            {
                                List<string> recipientAddresses = RDOGetRecipientsSMTPAddresses(mail.Recipients);
                                recipients = recipientAddresses[0];
                                if ((!string.IsNullOrEmpty(recipients)) && (!string.IsNullOrEmpty(recipientAddresses[1])))
                                {
                                    recipients += ",";
                                    recipients += recipientAddresses[1];
                                }
                                else
                                {
                                    recipients += recipientAddresses[1];
                                }
                            }
                            else
                            {
                                recipients += RDOGetSenderSMTPAddress(mail);
                            }

                            if (!string.IsNullOrEmpty(recipients))
                            {
                                recipientAddressesAndIndexs.Add(recipients + ";" + i.ToString());
                            }

                            var props = mail.UserProperties;
                            var prop = props["ZALDAZOEmailCategorized"];
                            if (prop == null)
                            {
                                prop = props.Add("ZALDAZOEmailCategorized", Redemption.rdoUserPropertyType.olText, true);
                            }
                            prop.Value = "1";

                            mail.Save();

                            if (prop != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                                prop = null;
                            }

                            if (props != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(props);
                                props = null;
                            }

                            if (mail != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(mail);
                                mail = null;
                            }
                        }
                    }

                    try
                    {
                        string[] sendersCategory = serv.Service.GetCategoryForSenders(serv.ZaldazoUserID, recipientAddressesAndIndexs.ToArray());

                        if (sendersCategory.Length > 0)
                        {

                            List<int> candidateItemIndexs = new List<int>();
                            List<int> contactItemIndexs = new List<int>();

                            for (int j = 0; j < sendersCategory.Length; j++)
                            {
                                if (!string.IsNullOrEmpty(sendersCategory[j]))
                                {
                                    string[] SenderCategoryPairsAndIndex = sendersCategory[j].Split(Convert.ToChar(";"));

                                    foreach (string pairAndIndex in SenderCategoryPairsAndIndex)
                                    {
                                        string[] item = pairAndIndex.Split(Convert.ToChar(","));
                                        string ctgy = item[0];
                                        string id = item[1];
                                        int index = Convert.ToInt32(item[2]);

                                        Redemption.RDOMail mail = items[index];

                                        if (ctgy == "Candidate")
                                        {
                                            if (string.IsNullOrEmpty(mail.Categories))
                                            {
                                                mail.Categories = "Rentarel Candidate";
                                            }
                                            else if (!mail.Categories.Contains("Rentarel Candidate"))
                                            {
                                                mail.Categories += ",Rentarel Candidate";
                                            }

                                            var props = mail.UserProperties;
                                            var prop = props["ZALDAZO.CandidateID"];
                                            if (prop == null)
                                            {
                                                prop = props.Add("ZALDAZO.CandidateID", Redemption.rdoUserPropertyType.olText, true);
                                            }

                                            if (string.IsNullOrEmpty(mail.ReceivedByEntryID) && string.IsNullOrEmpty(mail.ReceivedByName))
                                            {
                                                if (candidateItemIndexs.Contains(index))
                                                {
                                                    if (string.IsNullOrEmpty(prop.Value))
                                                    {
                                                        prop.Value = id;
                                                    }
                                                    else
                                                    {
                                                        prop.Value = prop.Value + "," + id;
                                                    }
                                                }
                                                else
                                                {
                                                    prop.Value = id;
                                                    candidateItemIndexs.Add(index);
                                                }
                                            }
                                            else
                                            {
                                                prop.Value = id;
                                            }

                                            if (prop != null)
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                                                prop = null;
                                            }
                                            if (props != null)
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(props);
                                                props = null;
                                            }
                                        }
                                        else if (ctgy == "Contact")
                                        {
                                            if (string.IsNullOrEmpty(mail.Categories))
                                            {
                                                mail.Categories = "Rentarel Client Contact";
                                            }
                                            else if (!mail.Categories.Contains("Rentarel Client Contact"))
                                            {
                                                mail.Categories += ",Rentarel Client Contact";
                                            }

                                            var props = mail.UserProperties;
                                            var prop = props["ZALDAZO.ContactID"];
                                            if (prop == null)
                                            {
                                                prop = props.Add("ZALDAZO.ContactID", Redemption.rdoUserPropertyType.olText, true);
                                            }

                                            if (string.IsNullOrEmpty(mail.ReceivedByEntryID) && string.IsNullOrEmpty(mail.ReceivedByName))
                                            {
                                                if (contactItemIndexs.Contains(index))
                                                {
                                                    if (string.IsNullOrEmpty(prop.Value))
                                                    {
                                                        prop.Value = id;
                                                    }
                                                    else
                                                    {
                                                        prop.Value = prop.Value + "," + id;
                                                    }
                                                }
                                                else
                                                {
                                                    prop.Value = id;
                                                    contactItemIndexs.Add(index);
                                                }
                                            }
                                            else
                                            {
                                                prop.Value = id;
                                            }

                                            if (prop != null)
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                                                prop = null;
                                            }
                                            if (props != null)
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(props);
                                                props = null;
                                            }
                                        }

                                        mail.Save();

                                        if (mail != null)
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(mail);
                                            mail = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogFileEntry loggger = new LogFileEntry() { Date = DateTime.Now };
                        if (ex != null)
                        {
                            try { loggger.ExceptionName = ex.GetType().Name; }
                            catch { }
                            loggger.ExceptionMessage = ex.Message;
                            loggger.StackTrace = ex.StackTrace;
                        }
                        else
                        {
                            loggger.ExceptionName = "Exception object is null";
                        }
                        loggger.CustomMessage = "Caused during OutlookController.RDOCategorizeAndSyncEmailSet categorization";
                        LogFile.WriteToLogFile(loggger);
                        return;
                    }

                    for (int i = startIndex; i < endIndex; i++)
                    {
                        var rdooItem = items[i];
                        if (rdooItem != null)
                        {
                            Redemption.RDOMail mail = items[i];

                            if (RDOIsMailCategorized(mail) && (serv.SyncPrivateEmails || mail.Sensitivity != (int)Microsoft.Office.Interop.Outlook.OlSensitivity.olPrivate))
                            {

                                string resultSyncEmail = RDOSyncEmail(mail, false);

                                if (resultSyncEmail == "1" || resultSyncEmail == "2")
                                {
                                    var props = mail.UserProperties;
                                    var prop = props[serv.UniqueID];
                                    if (prop == null)
                                    {
                                        prop = props.Add(serv.UniqueID, Redemption.rdoUserPropertyType.olText, true);
                                    }
                                    prop.Value = "1";

                                    if (prop != null)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                                        prop = null;
                                    }

                                    if (props != null)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(props);
                                        props = null;
                                    }
                                }
                            }
                            else
                            {
                                var props = mail.UserProperties;
                                var prop = props[serv.UniqueID];
                                if (prop == null)
                                {
                                    prop = props.Add(serv.UniqueID, Redemption.rdoUserPropertyType.olText, true);
                                }
                                prop.Value = "1";

                                if (prop != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                                    prop = null;
                                }

                                if (props != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(props);
                                    props = null;
                                }
                            }

                            mail.Save();

                            if (mail != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(mail);
                                mail = null;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileEntry loggger = new LogFileEntry() { Date = DateTime.Now };
                if (ex != null)
                {
                    try { loggger.ExceptionName = ex.GetType().Name; }
                    catch { }
                    loggger.ExceptionMessage = ex.Message;
                    loggger.StackTrace = ex.StackTrace;
                }
                else
                {
                    loggger.ExceptionName = "Exception object is null";
                }
                loggger.CustomMessage = "Caused during OutlookController.RDOCategorizeAndSyncEmailSet";
                LogFile.WriteToLogFile(loggger);
            }
        }

        private const int PrivateSensitivity = 2;

        private static String GetAttachmentSavePath(String folder, String fileName)
        {
            String root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            String path = Path.GetFullPath(Path.Combine(root, Path.GetFileName(fileName ?? "")));
            if (!path.StartsWith(root, StringComparison.OrdinalIgnoreCase) || path.Length == root.Length)
            {
                throw new IOException("Attachment file name is not valid: " + fileName);
            }
            return path;
        }

        public static void RDOCategorizeAndSyncNewEmails()
        {
            Debug.WriteLine("Processing new emails");
            try
            {
                MSOServiceAccess svc = new MSOServiceAccess();
                List<String> foldersToCheck = svc.GetOutlookFolders();

                if (foldersToCheck.Count > 0)
                {
                    // Create redemption object
                    RDOSession rdoSession = (RDOSession)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("29AB7A12-B531-450E-8F7A-EA94C2F3C05F")));

                    rdoSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;

                    // Create folder object
                    RDOFolder rdoFolder = null;
                    RDOItems rdoItems = null;
                    RDOItems rdoUnprocessedItems = null;
                    RDOMail rdoMail = null;
                    RDOUserProperties rdoMailUserProperties = null;
                    RDOUserProperty rdoMailUserProperty = null;
                    foreach (String id in foldersToCheck)
                    {
                        try
                        {
                            rdoFolder = rdoSession.GetFolderFromID(id, Type.Missing, Type.Missing);
                            rdoItems = rdoFolder.Items;

                            if (rdoFolder != null && rdoItems.Count > 0)
                            {
                                // Get all items that has not been processed
                                // Catches items that has been processed or are semi-processed
                                rdoUnprocessedItems = RDOGetUnprocessedItems(rdoItems, svc.UniqueID);

                                if (rdoUnprocessedItems != null && rdoUnprocessedItems.Count > 0)
                                {
                                    int itemCnt = rdoUnprocessedItems.Count;
                                    for (int x = itemCnt; x > 0; x--)
                                    {
                                        if (rdoUnprocessedItems[x] != null) // rdoMail
                                        {
                                            // Clear recip and rdoMail prior to assigning new values
                                            rdoMail = null;
                                            rdoMail = rdoUnprocessedItems[x];
                                            Debug.WriteLine(rdoMail.Subject);
                                            Debug.WriteLine(rdoMail.MessageClass);

                                            // Categorize rdomail
                                            RDOCategorizeEmail(rdoMail);

                                            // Check categorization before syncing
                                            rdoMailUserProperties = rdoMail.UserProperties;
                                            if (RDOIsMailCategorized(rdoMail) && (svc.SyncPrivateEmails || rdoMail.Sensitivity != PrivateSensitivity))
                                            {
                                                // Sync email to ZALDAZO
                                                String syncReturnObj = RDOSyncEmail(rdoMail, false);

                                                // If successful, tag it that it has been synced
                                                // 1 = sync success only, 2 = succcessful plus a route
                                                if (syncReturnObj == "1" || syncReturnObj == "2")
                                                {
                                                    rdoMailUserProperty = null;
                                                    rdoMailUserProperty = rdoMailUserProperties[svc.UniqueID];
                                                    if (rdoMailUserProperty == null)
                                                    {
                                                        rdoMailUserProperty = rdoMailUserProperties.Add(svc.UniqueID, rdoUserPropertyType.olText, true, Type.Missing);
                                                    }
                                                    rdoMailUserProperty.Value = "1"; // Synced and Categorized
                                                }

                                                rdoMail.Save();
                                                if (rdoMailUserProperty != null)
                                                {
                                                    Marshal.ReleaseComObject(rdoMailUserProperty);
                                                    rdoMailUserProperty = null;
                                                }
                                            }
                                            else
                                            {
                                                rdoMailUserProperty = null;
                                                rdoMailUserProperty = rdoMailUserProperties[svc.UniqueID];
                                                if (rdoMailUserProperty == null)
                                                {
                                                    rdoMailUserProperty = rdoMailUserProperties.Add(svc.UniqueID, rdoUserPropertyType.olText, true, Type.Missing);
                                                }
                                                rdoMailUserProperty.Value = "1"; // Categorized but not synced

                                                rdoMail.Save();
                                                if (rdoMailUserProperty != null)
                                                {
                                                    Marshal.ReleaseComObject(rdoMailUserProperty);
                                                    rdoMailUserProperty = null;
                                                }
                                            }
                                        }

                                        if (rdoMailUserProperties != null)
                                        {
                                            Marshal.ReleaseComObject(rdoMailUserProperties);
                                            rdoMailUserProperties = null;
                                        }

                                        if (rdoMail != null)
                                        {
                                            Marshal.ReleaseComObject(rdoMail);
                                            rdoMail = null;
                                        }
                                    }
                                }
                                else
                                {
                                    // Do nothing as there are no unprocessed items
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogFileEntry lfe = new LogFileEntry();
                            lfe.Date = DateTime.Now;
                            if (ex != null)
                            {
                                try { lfe.ExceptionName = ex.GetType().Name; }
                                finally { }
                                lfe.ExceptionMessage = ex.Message;
                                lfe.StackTrace = ex.StackTrace;
                            }
                            else { lfe.ExceptionName = "Exception object is null"; }
                            lfe.CustomMessage = "Caused during OutlookController.RDOCategorizeAndSyncNewEmails loop";
                            LogFile.WriteToLogFile(lfe);
                        }
                        finally
                        {
                            if (rdoMail != null)
                            {
                                Marshal.ReleaseComObject(rdoMail);
                                rdoMail = null;
                            }

                            if (rdoItems != null)
                            {
                                Marshal.ReleaseComObject(rdoItems);
                                rdoItems = null;
                            }

                            if (rdoUnprocessedItems != null)
                            {
                                Marshal.ReleaseComObject(rdoUnprocessedItems);
                                rdoUnprocessedItems = null;
                            }

                            if (rdoFolder != null)
                            {
                                Marshal.ReleaseComObject(rdoFolder);
                                rdoFolder = null;
                            }
                        }
                    }

                    Marshal.ReleaseComObject(rdoSession);
                    rdoSession = null;
                }

                svc.Close();
            }
            catch (Exception ex)
            {
                LogFileEntry lfe = new LogFileEntry();
                lfe.Date = DateTime.Now;
                if (ex != null)
                {
                    try { lfe.ExceptionName = ex.GetType().Name; }
                    finally { }
                    lfe.ExceptionMessage = ex.Message;
                    lfe.StackTrace = ex.StackTrace;
                }
                else { lfe.ExceptionName = "Exception object is null"; }
                lfe.CustomMessage = "Caused during OutlookController.RDOCategorizeAndSyncNewEmails";
                LogFile.WriteToLogFile(lfe);
            }
        }

        public static void RDOCategorizeSentEmails()
        {
            Debug.WriteLine("Categorizing routed emails");
            try
            {
                MSOServiceAccess svc = new MSOServiceAccess();

                // Create redemption object
                RDOSession rdoSession = (RDOSession)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("29AB7A12-B531-450E-8F7A-EA94C2F3C05F")));

                rdoSession.MAPIOBJECT = Globals.ThisAddIn.MAPIObject;

                // Create folder object
                RDOFolder rdoFolder = null;
                RDOItems rdoItems = null;
                RDOItems rdoUnprocessedItems = null;
                RDOMail rdoMail = null;

                try
                {
                    rdoFolder = rdoSession.GetDefaultFolder(rdoDefaultFolders.olFolderSentMail);
                    rdoItems = rdoFolder.Items;

                    if (rdoFolder != null && rdoItems.Count > 0)
                    {
                        // Get all items that has not been processed
                        // Catches items that has been processed or are semi-processed
                        // Override unique key as sent items do not have the same processing
                        rdoUnprocessedItems = RDOGetUnprocessedItems(rdoItems, "ZALDAZOEmailCategorized");

                        if (rdoUnprocessedItems != null && rdoUnprocessedItems.Count > 0)
                        {
                            int itemCnt = rdoUnprocessedItems.Count;
                            for (int x = itemCnt; x > 0; x--)
                            {
                                if (rdoUnprocessedItems[x] != null)
                                {
                                    // Clear recip and rdoMail prior to assigning new values
                                    rdoMail = null;
                                    rdoMail = rdoUnprocessedItems[x];
                                    Debug.WriteLine(rdoMail.Subject);
                                    Debug.WriteLine(rdoMail.MessageClass);

                                    // Categorize rdomail
                                    RDOCategorizeEmail(rdoMail);
                                }

                                if (rdoMail != null)
                                {
                                    Marshal.ReleaseComObject(rdoMail);
                                    rdoMail = null;
                                }
                            }
                        }
                        else
                        {
                            // Do nothing as there are no unprocessed items
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogFileEntry lfe = new LogFileEntry();
                    lfe.Date = DateTime.Now;
                    if (ex != null)
                    {
                        try { lfe.ExceptionName = ex.GetType().Name; }
                        finally { }
                        lfe.ExceptionMessage = ex.Message;
                        lfe.StackTrace = ex.StackTrace;
                    }
                    else { lfe.ExceptionName = "Exception object is null"; }
                    lfe.CustomMessage = "Caused during OutlookController.RDOCategorizeRoutedEmails loop";
                    LogFile.WriteToLogFile(lfe);
                }
                finally
                {
                    if (rdoMail != null)
                    {
                        Marshal.ReleaseComObject(rdoMail);
                        rdoMail = null;
                    }

                    if (rdoItems != null)
                    {
                        Marshal.ReleaseComObject(rdoItems);
                        rdoItems = null;
                    }

                    if (rdoUnprocessedItems != null)
                    {
                        Marshal.ReleaseComObject(rdoUnprocessedItems);
                        rdoUnprocessedItems = null;
                    }

                    if (rdoFolder != null)
                    {
                        Marshal.ReleaseComObject(rdoFolder);
                        rdoFolder = null;
                    }
                }

                Marshal.ReleaseComObject(rdoSession);
                rdoSession = null;

                svc.Close();
            }
            catch (Exception ex)
            {
                LogFileEntry lfe = new LogFileEntry();
                lfe.Date = DateTime.Now;
                if (ex != null)
                {
                    try { lfe.ExceptionName = ex.GetType().Name; }
                    finally { }
                    lfe.ExceptionMessage = ex.Message;
                    lfe.StackTrace = ex.StackTrace;
                }
                else { lfe.ExceptionName = "Exception object is null"; }
                lfe.CustomMessage = "Caused during OutlookController.RDOCategorizeRoutedEmails";
                LogFile.WriteToLogFile(lfe);
            }
        }

        public static String RDOParseAttachment(RDOAttachment attachment, int attachToJobOrderID, int attachToHotListID, int attachToJobOrderMatchListID, int marketingSourceID)
        {
            String retVal = "";
            try
            {
                if (attachment != null)
                {
                    String attachmentPath = GetAttachmentSavePath(Path.GetTempPath(), attachment.FileName);
                    attachment.SaveAsFile(attachmentPath);

                    byte[] fileBytes = File.ReadAllBytes(attachmentPath);
                    String extension = Path.GetExtension(attachmentPath);

                    MSOServiceAccess svc = new MSOServiceAccess();
                    retVal = svc.Service.ParseResumeDaxtra(fileBytes, extension, attachment.FileName
                        , svc.ZaldazoUserID.ToString(), attachToJobOrderID, attachToHotListID, attachToJobOrderMatchListID, marketingSourceID);

                    File.Delete(attachmentPath);
                }
            }
            catch (Exception ex)
            {
                LogFileEntry lfe = new LogFileEntry();
                lfe.Date = DateTime.Now;
                if (ex != null)
                {
                    try { lfe.ExceptionName = ex.GetType().Name; }
                    finally { }
                    lfe.ExceptionMessage = ex.Message;
                    lfe.StackTrace = ex.StackTrace;
                }
                else { lfe.ExceptionName = "Exception object is null"; }
                lfe.CustomMessage = "Caused during OutlookController.RDOParseAttachment";
                LogFile.WriteToLogFile(lfe);
            }
            return retVal;
        }

        public static String RDOParseAttachmentJob(RDOAttachment attachment, String csvContactList, int clientID, int employmentTypeID)
        {
            String retVal = "";
            try
            {
                if (attachment != null)
                {
                    String attachmentPath = GetAttachmentSavePath(Path.GetTempPath(), attachment.FileName);
                    attachment.SaveAsFile(attachmentPath);

                    byte[] fileBytes = File.ReadAllBytes(attachmentPath);
                    String extension = Path.GetExtension(attachmentPath);

                    MSOServiceAccess svc = new MSOServiceAccess();
                    retVal = svc.Service.ParseJobDaxtra(fileBytes, extension, attachment.FileName
                        , svc.ZaldazoUserID.ToString(), csvContactList, clientID, employmentTypeID);

                    File.Delete(attachmentPath);
                }
            }
            catch (Exception ex)
            {
                LogFileEntry lfe = new LogFileEntry();
                lfe.Date = DateTime.Now;
                if (ex != null)
                {
                    try { lfe.ExceptionName = ex.GetType().Name; }
                    finally { }
                    lfe.ExceptionMessage = ex.Message;
                    lfe.StackTrace = ex.StackTrace;
                }
                else { lfe.ExceptionName = "Exception object is null"; }
                lfe.CustomMessage = "Caused during OutlookController.RDOParseAttachment";
                LogFile.WriteToLogFile(lfe);
            }
            return retVal;
        }

        public static String RDOUploadAttachmentToCandidate(RDOAttachment attachment, int documenttypeid, String candidateid, String filename)
        {
            String retVal = "";
            try
            {
                if (attachment != null)
                {
                    String attachmentPath = GetAttachmentSavePath(Path.GetTempPath(), attachment.FileName);
                    attachment.SaveAsFile(attachmentPath);

                    byte[] fileBytes = File.ReadAllBytes(attachmentPath);
                    String extension = Path.GetExtension(attachmentPath);

                    MSOServiceAccess svc = new MSOServiceAccess();
                    if(string.IsNullOrEmpty(filename))
                    {
                        filename = attachment.FileName;
                    }
                    else
                    {
                        filename += extension;
                    }
                    retVal = svc.Service.UploadDocument(svc.ZaldazoUserID, candidateid, "", "", documenttypeid.ToString(), fileBytes, extension, filename);

                    File.Delete(attachmentPath);
                }
            }
            catch (Exception ex)
            {
                LogFileEntry lfe = new LogFileEntry();
                lfe.Date = DateTime.Now;
                if (ex != null)
                {
                    try { lfe.ExceptionName = ex.GetType().Name; }
                    finally { }
                    lfe.ExceptionMessage = ex.Message;
                    lfe.StackTrace = ex.StackTrace;
                }
                else { lfe.ExceptionName = "Exception object is null"; }
                lfe.CustomMessage = "Caused during OutlookController.RDOUploadAttachmentToCandidate";
                LogFile.WriteToLogFile(lfe);
            }
            return retVal;
        }

        public static String RDOUploadAttachmentToContact(RDOAttachment attachment, int documenttypeid, String contactid, String filename)
        {
            String retVal = "";
            try
            {
                if (attachment != null)
                {
                    String attachmentPath = GetAttachmentSavePath(Path.GetTempPath(), attachment.FileName);
                    attachment.SaveAsFile(attachmentPath);

                    byte[] fileBytes = File.ReadAllBytes(attachmentPath);
                    String extension = Path.GetExtension(attachmentPath);

                    MSOServiceAccess svc = new MSOServiceAccess();
                    if (string.IsNullOrEmpty(filename))
                    {
                        filename = attachment.FileName;
                    }
                    else
                    {
                        filename += extension;
                    }
                    retVal = svc.Service.UploadDocument(svc.ZaldazoUserID, "", contactid, "", documenttypeid.ToString(), fileBytes, extension, filename);

                    File.Delete(attachmentPath);
                }
            }
            catch (Exception ex)
            {
                LogFileEntry lfe = new LogFileEntry();
                lfe.Date = DateTime.Now;
                if (ex != null)
                {
                    try { lfe.ExceptionName = ex.GetType().Name; }
                    finally { }
                    lfe.ExceptionMessage = ex.Message;
                    lfe.StackTrace = ex.StackTrace;
                }
                else { lfe.ExceptionName = "Exception object is null"; }
                lfe.CustomMessage = "Caused during OutlookController.RDOUploadAttachmentToContact";
                LogFile.WriteToLogFile(lfe);
            }
            return retVal;
        }

        public static String RDOUploadAttachmentToJobOrder(RDOAttachment attachment, int documenttypeid, String jobid, String filename)
        {
            String retVal = "";
            try
            {
                if (attachment != null)
                {
                    String attachmentPath = GetAttachmentSavePath(Path.GetTempPath(), attachment.FileName);
                    attachment.SaveAsFile(attachmentPath);

                    byte[] fileBytes = File.ReadAllBytes(attachmentPath);
                    String extension = Path.GetExtension(attachmentPath);

                    MSOServiceAccess svc = new MSOServiceAccess();
                    if (string.IsNullOrEmpty(filename))
                    {
                        filename = attachment.FileName;
                    }
                    else
                    {
                        filename += extension;
                    }
                    retVal = svc.Service.UploadDocument(svc.ZaldazoUserID, "", "", jobid, documenttypeid.ToString(), fileBytes, extension, filename);

                    File.Delete(attachmentPath);
                }
            }
            catch (Exception ex)
            {
                LogFileEntry lfe = new LogFileEntry();
                lfe.Date = DateTime.Now;
                if (ex != null)
                {
                    try { lfe.ExceptionName = ex.GetType().Name; }
                    finally { }
                    lfe.ExceptionMessage = ex.Message;
                    lfe.StackTrace = ex.StackTrace;
                }
                else { lfe.ExceptionName = "Exception object is null"; }
                lfe.CustomMessage = "Caused during OutlookController.RDOUploadAttachmentToContact";
                LogFile.WriteToLogFile(lfe);
            }
            return retVal;
        }

        public static String RDOSyncEmail(RDOMail mail, bool syncAttachments)
        {
            String retVal = "";
            int[] emptyIntArr = { };
            retVal = RDOSyncEmail(mail, syncAttachments, emptyIntArr, emptyIntArr);
            return retVal;
        }

        public static String RDOSyncEmail(RDOMail mail, bool syncAttachments, int[] addToCandidateIDs, int[] addToContactIDs)
        {
            String retVal = "";
            String emailID = "";
            Boolean isMail = false;
            RDOUserProperties userProperties = null;
            RDOUserProperty userProperty = null;
            RDOUserProperty userPropertyAttachmentSynced = null;
            RDORecipients recip = null;
            RDOAttachments mailAttachments = null;

            if (mail != null)
            {
                try
                {
                    MSOServiceAccess svc = new MSOServiceAccess();

                    // Get email properties
                    userProperties = mail.UserProperties;

                    userProperty = userProperties["MailItemID"]; // EIid;ParentEIid;DesiredMatchEIid

                    String messageClass = mail.MessageClass;
                    if (String.IsNullOrEmpty(messageClass))
                    {
                        messageClass = "";
                    }

                    if (userProperty != null && !String.IsNullOrEmpty(userProperty.Value as String))
                    {
                        String parsedProp = userProperty.Value as String;
                        String[] parsedPropList = parsedProp.Split(';');

                        if (parsedPropList.Length >= 2)
                        {
                            if (String.Compare(parsedPropList[1].Trim(), svc.InboxFolderID) == 0 || String.Compare(parsedPropList[1].Trim(), svc.SentFolderID) == 0)
                            {
                                retVal = "2";
                            }
                            else
                            {
                                // Is an email :)
                                isMail = true;
                            }
                        }
                        else
                        {
                            retVal = "2";
                        }

                        Marshal.ReleaseComObject(userProperty);
                        userProperty = null;
                    }
                    else if (messageClass.ToLower().IndexOf("schedule.meeting") == -1)
                    {
                        isMail = true;
                    }
                    else
                    {
                        retVal = "2";
                    }

                    if (isMail)
                    {
                        //ReceivedByID will be blank if the email is from your SentItems
                        Boolean isSent = false;
                        if (string.IsNullOrEmpty(mail.ReceivedByEntryID) && string.IsNullOrEmpty(mail.ReceivedByName))
                        {
                            isSent = true;
                        }

                        // Get email address of sender, get email addresses of each recipients, date recieved
                        String senderAddress = RDOGetSenderSMTPAddress(mail);

                        recip = mail.Recipients;

                        List<String> recipientAddresses = RDOGetRecipientsSMTPAddresses(recip);

                        DateTime sentOn = mail.ReceivedTime.ToUniversalTime();

                        String messageHTML = mail.HTMLBody;
                        String subject = mail.Subject;

                        String outlookID = mail["http://schemas.microsoft.com/mapi/proptag/0x1035001F"];

                        // Add to sync with all state flag
                        emailID = svc.Service.SyncEmail(svc.ZaldazoUserID, isSent, sentOn, senderAddress, recipientAddresses[0], recipientAddresses[1], recipientAddresses[2], messageHTML, subject, addToCandidateIDs, addToContactIDs, outlookID);

                        retVal = emailID;
                        if (!String.IsNullOrEmpty(emailID))
                        {
                            retVal = "1";

                            userProperty = null;
                            userProperty = userProperties["MailItemID"];
                            if (userProperty == null)
                            {
                                userProperty = userProperties.Add("MailItemID", rdoUserPropertyType.olText, true, Type.Missing);
                            }

                            if (isSent)
                            {
                                userProperty.Value = emailID + ";" + svc.SentFolderID;
                            }
                            else
                            {
                                userProperty.Value = emailID + ";" + svc.InboxFolderID;
                            }
                            mail.Save();

                            if (userProperty != null)
                            {
                                Marshal.ReleaseComObject(userProperty);
                                userProperty = null;
                            }
                        }
                        else
                        {
                            retVal = "0";
                        }
                    }

                    // Check if already run to sync attachments
                    userPropertyAttachmentSynced = userProperties["AttachmentsSynced"];
                    if (syncAttachments && (retVal == "1" || retVal == "2") && userPropertyAttachmentSynced == null)
                    {
                        if (retVal == "2")
                        {
                            userProperty = null;
                            userProperty = userProperties["MailItemID"];
                            String parsedProp = userProperty.Value as String;
                            String[] parsedPropList = parsedProp.Split(';');
                            if (parsedPropList.Length >= 2)
                            {
                                emailID = parsedPropList[0];
                            }
                            if (userProperty != null)
                            {
                                Marshal.ReleaseComObject(userProperty);
                                userProperty = null;
                            }
                        }
                        if (!string.IsNullOrEmpty(emailID))
                        {
                            String attDir = Path.GetTempPath() + "\\" + emailID;
                            DirectoryInfo attDirInfo = Directory.CreateDirectory(Path.GetTempPath() + "\\" + emailID);
                            if (attDirInfo.Exists)
                            {
                                String attPath = "";

                                // Process attachments
                                mailAttachments = mail.Attachments;

                                // Send to service
                                for (int x = 1; x <= mailAttachments.Count; x++)
                                {
                                    RDOAttachment att = null;
                                    try
                                    {
                                        att = mailAttachments[x];

                                        // Save attachments to file
                                        attPath = GetAttachmentSavePath(attDir, att.FileName);
                                        att.SaveAsFile(attPath);

                                        // Read bytes
                                        Byte[] attBytes = File.ReadAllBytes(attPath);

                                        String importResumeRetVal = svc.Service.ParseEmailAttachment(svc.ZaldazoUserID, Convert.ToInt32(emailID), attBytes, att.FileName);
                                    }
                                    finally
                                    {
                                        if (att != null)
                                        {
                                            Marshal.ReleaseComObject(att);
                                            att = null;
                                        }
                                    }
                                }

                                userPropertyAttachmentSynced = userProperties.Add("AttachmentsSynced", rdoUserPropertyType.olText, true, Type.Missing);
                                userPropertyAttachmentSynced.Value = "1"; // Attachments synced
                                if (retVal == "2")
                                {
                                    retVal = "3";
                                }
                                mail.Save();

                                if (userPropertyAttachmentSynced != null)
                                {
                                    Marshal.ReleaseComObject(userPropertyAttachmentSynced);
                                    userPropertyAttachmentSynced = null;
                                }

                                attDirInfo.Delete(true);
                            }
                        }
                    }

                    svc.Close();
                }
                catch (Exception ex)
                {
                    LogFileEntry lfe = new LogFileEntry();
                    lfe.Date = DateTime.Now;
                    if (ex != null)
                    {
                        try { lfe.ExceptionName = ex.GetType().Name; }
                        finally { }
                        lfe.ExceptionMessage = ex.Message;
                        lfe.StackTrace = ex.StackTrace;
                    }
                    else { lfe.ExceptionName = "Exception object is null"; }
                    lfe.CustomMessage = "Caused during OutlookController.RDOSyncEmail";
                    LogFile.WriteToLogFile(lfe);
                }
                finally
                {
                    if (userProperty != null)
                    {
                        Marshal.ReleaseComObject(userProperty);
                        userProperty = null;
                    }

                    if (userPropertyAttachmentSynced != null)
                    {
                        Marshal.ReleaseComObject(userPropertyAttachmentSynced);
                        userPropertyAttachmentSynced = null;
                    }

                    if (userProperties != null)
                    {
                        Marshal.ReleaseComObject(userProperties);
                        userProperties = null;
                    }

                    if (recip != null)
                    {
                        Marshal.ReleaseComObject(recip);
                        recip = null;
                    }

                    if (mailAttachments != null)
                    {
                        Marshal.ReleaseComObject(mailAttachments);
                        mailAttachments = null;
                    }
                }
            }
            return retVal;
        }

        public static async Task<string> AuthorizeZALDAZOUserAsync(string username, string password, string appUrl, string servUrl)
        {
            var task = Task.Factory.StartNew<string>(() => { return AuthorizeZALDAZOUser(username, password, appUrl, servUrl); });

            return await task;
        }

        public static async void CategorizeEmailAsync(Microsoft.Office.Interop.Outlook.MailItem mail)
        {
            Task.Factory.StartNew(() => { CategorizeEmail(mail); });
        }

        public static async void CategorizeEmailSetAsync(Microsoft.Office.Interop.Outlook.Items items, int startIndex, int endIndex)
        {
            Task.Factory.StartNew(() => { CategorizeAndSyncEmailSet(items, startIndex, endIndex); });
        }




        #region RDO Object Methods


        public static async Task<string> RDOSyncEmailAsync(Redemption.RDOMail mail, bool syncAttachments, List<int> addToCandidateIDs, List<int> addToContactIDs)
        {
            var task = Task.Factory.StartNew<string>(() => { return RDOSyncEmail(mail, syncAttachments, addToCandidateIDs.ToArray(), addToContactIDs.ToArray()); });
            return await task;
        }

        public static async Task<string> RDOUploadAttachmentToCandidateAsync(Redemption.RDOAttachment attachment, int documenttypeid, string candidateid, string filename)
        {
            var task = Task.Factory.StartNew<string>(() => { return RDOUploadAttachmentToCandidate(attachment, documenttypeid, candidateid, filename); });
            return await task;
        }

        public static async Task<string> RDOUploadAttachmentToContactAsync(Redemption.RDOAttachment attachment, int documenttypeid, string contactid, string filename)
        {
            var task = Task.Factory.StartNew<string>(() => { return RDOUploadAttachmentToContact(attachment, documenttypeid, contactid, filename); });
            return await task;
        }

        public static async Task<string> RDOUploadAttachmentToJobOrderAsync(Redemption.RDOAttachment attachment, int documenttypeid, string jobid, string filename)
        {
            var task = Task.Factory.StartNew<string>(() => { return RDOUploadAttachmentToJobOrder(attachment, documenttypeid, jobid, filename); });
            return await task;
        }

        public static async Task<string> RDOSyncAppointmentAsync(Redemption.RDOAppointmentItem ra, bool update = false)
        {
            var task = Task.Factory.StartNew<string>(() => { return RDOSyncAppointment(ra, update); });
            return await task;
        }

        public static async Task<string> RDOGetEmailsFromZALDAZOToSendViaOutlookAsync()
        {
            var task = Task.Factory.StartNew<string>(() => { return RDOGetEmailsFromZALDAZOToSendViaOutlook(); });
            return await task;
        }

        #endregion RDO Object Methods

        public static string AuthorizeZALDAZOUser(string username, string password, string appUrl, string servUrl)
        {
            MSOutlookService753 service = new MSOutlookService753();
            service.Url = servUrl;
            service.Timeout = 60000;

            try
            {
                MSOServiceAccess access = new MSOServiceAccess();
                string[] result = service.AuthorizeUser(username, password, "2.0.0.0", !access.DisableCalendarAutosync).Split(new char[] { ';' });

                if (result[0] == "Success" && result.Length >= 6)
                {
                    access.ApplicationURL = appUrl;
                    access.ServiceURL = servUrl;
                    access.ZaldazoUsername = username;
                    access.ZaldazoPassword = password;
                    access.ZaldazoUserID = Convert.ToInt32(result[1]);
                    access.InboxFolderID = result[2];
                    access.SentFolderID = result[3];
                    if (result[4].IndexOf("_") > -1)
                    {
                        result[4] = result[4].Replace("_", "");
                    }
                    access.UniqueID = result[4];
                    access.SaveChanges();
                    access.Close();
                    return "1";
                }

                if (result[0] == "Success" && result.Length < 6)
                {
                    return "3";
                }

                if (result[0] == "Error" && result[1].IndexOf("Version") > -1)
                {
                    return "3";
                }

                return "2";
            }
            catch (Exception)
            {
                return "0";
            }
        }

        public static void CategorizeEmail(Microsoft.Office.Interop.Outlook.MailItem mail)
        {
            if (mail != null)
            {
                MSOServiceAccess access = new MSOServiceAccess();
                string senderAddress = GetSenderSMTPAddress(mail);

                if (!string.IsNullOrEmpty(senderAddress))
                {
                    string categoryResult = access.Service.GetCategoryForSender(access.ZaldazoUserID, senderAddress);
                    if (!string.IsNullOrEmpty(categoryResult))
                    {
                        string[] categories = categoryResult.Split(new char[] { ';' });
                        foreach (string category in categories)
                        {
                            string[] parts = category.Split(new char[] { ',' });
                            string categoryType = parts[0];
                            string recordID = parts[1];

                            if (categoryType == "Candidate")
                            {
                                if (string.IsNullOrEmpty(mail.Categories))
                                {
                                    mail.Categories = "Rentarel Candidate";
                                }
                                else if (!mail.Categories.Contains("Rentarel Candidate"))
                                {
                                    mail.Categories += ",Rentarel Candidate";
                                }

                                Outlook.UserProperty candidateProperty = mail.UserProperties["ZALDAZO.CandidateID"];
                                if (candidateProperty == null)
                                {
                                    mail.UserProperties.Add("ZALDAZO.CandidateID", Outlook.OlUserPropertyType.olText, true, System.Reflection.Missing.Value);
                                }
                                mail.UserProperties["ZALDAZO.CandidateID"].Value = recordID;
                            }
                            else if (categoryType == "Contact")
                            {
                                if (string.IsNullOrEmpty(mail.Categories))
                                {
                                    mail.Categories = "Rentarel Client Contact";
                                }
                                else if (!mail.Categories.Contains("Rentarel Client Contact"))
                                {
                                    mail.Categories += ",Rentarel Client Contact";
                                }

                                Outlook.UserProperty contactProperty = mail.UserProperties["ZALDAZO.ContactID"];
                                if (contactProperty == null)
                                {
                                    mail.UserProperties.Add("ZALDAZO.ContactID", Outlook.OlUserPropertyType.olText, true, System.Reflection.Missing.Value);
                                }
                                mail.UserProperties["ZALDAZO.ContactID"].Value = recordID;
                            }
                        }
                    }
                }

                Outlook.UserProperty categorizedProperty = mail.UserProperties["ZALDAZOEmailCategorized"];
                if (categorizedProperty == null)
                {
                    mail.UserProperties.Add("ZALDAZOEmailCategorized", Outlook.OlUserPropertyType.olText, true, System.Reflection.Missing.Value);
                }
                mail.UserProperties["ZALDAZOEmailCategorized"].Value = "1";
                mail.Save();
            }
        }

        private static System.Action RequestAttachmentParse;
        private static System.Action RequestDocumentUpload;
        private static System.Action ParseAttachmentsComplete;
        private static System.Action UploadDocumentsComplete;
        private static Func<string> GetAuthenticationToken;

        #region " Upload Attachment to ... "
        /// <summary>
        /// Uploads a given Outlook email attachment (Microsoft Interop) to a ZALDAZO candidate
        /// </summary>
        /// <param name="attachment">An Outlook email attachment (Microsoft Interop)</param>
        /// <param name="documenttypeid">The associated document type ID to attach the email to in ZALDAZO</param>
        /// <param name="candidateid">The ZALDAZO candidate ID to attach the email to</param>
        /// <returns>The ID of the uploaded document from the associated ZALDAZO server</returns>
        public static async Task<string> UploadAttachmentToCandidateAsync(Attachment attachment, int documenttypeid, string candidateid)
        {
            // Upload the attachment to the candidate using the ZALDAZO web service (asychronously)
            string resourceid = await Task.Run(() => UploadAttachmentToCandidate(attachment, documenttypeid, candidateid));

            // Now return the newly generated resource ID back to the caller
            return resourceid;
        }
        #endregion

        #region " Upload Attachment to ... "
        /// <summary>
        /// Uploads a given Outlook email attachment (Microsoft Interop) to a ZALDAZO contact
        /// </summary>
        /// <param name="attachment">An Outlook email attachment (Microsoft Interop)</param>
        /// <param name="documenttypeid">The associated document type ID to attach the email to in ZALDAZO</param>
        /// <param name="contactid">The ZALDAZO contact ID to attach the email to</param>
        /// <returns>The ID of the uploaded document from the associated ZALDAZO server</returns>
        public static async Task<string> UploadAttachmentToContactAsync(Attachment attachment, int documenttypeid, string contactid)
        {
            // Upload the attachment to the contact using the ZALDAZO web service (asychronously)
            string resourceid = await Task.Run(() => UploadAttachmentToContact(attachment, documenttypeid, contactid));

            // Now return the newly generated resource ID back to the caller
            return resourceid;
        }
        #endregion

        #region " Upload Attachment to ... "
        /// <summary>
        /// Uploads a given Outlook email attachment (Microsoft Interop) to a ZALDAZO job order
        /// </summary>
        /// <param name="attachment">An Outlook email attachment (Microsoft Interop)</param>
        /// <param name="documenttypeid">The associated document type ID to attach the email to in ZALDAZO</param>
        /// <param name="jobid">The ZALDAZO job order ID to attach the email to</param>
        /// <returns>The ID of the uploaded document from the associated ZALDAZO server</returns>
        public static async Task<string> UploadAttachmentToJobOrderAsync(Attachment attachment, int documenttypeid, string jobid)
        {
            // Upload the attachment to the job order using the ZALDAZO web service (asychronously)
            string resourceid = await Task.Run(() => UploadAttachmentToJobOrder(attachment, documenttypeid, jobid));

            // Now return the newly generated resource ID back to the caller
            return resourceid;
        }
        #endregion

        #region " GetSentEmailsFromZALDAZO "
        /// <summary>
        /// Retrieves the sent emails from ZALDAZO (asynchronously)
        /// </summary>
        public static async Task GetSentEmailsFromZALDAZOAsync()
        {
            // Get the sent emails from ZALDAZO (asynchronously)
            await Task.Run(() => GetSentEmailsFromZALDAZO());
        }
        #endregion

        #region " RDOCategorizeAndSyncNewEmails "
        /// <summary>
        /// Categorizes a newly arrived email from ZALDAZO data using tagging methodology (asynchronously)
        /// </summary>
        /// <param name="mail">The newly arrived Redemption email</param>
        public static async void RDOCategorizeEmailAsync(RDOMail mail)
        {
            // Check if the mail item is valid
            if (mail != null)
            {
                // Categorize the email appropriately (asychronously)
                await Task.Run(() => RDOCategorizeEmail(mail));
            }
        }

        /// <summary>
        /// Categorizes emails (set asynchronously) from ZALDAZO data using tagging methodology 
        /// </summary>
        /// <param name="items">A collection of Redemption email items</param>
        /// <param name="startIndex">The starting index to process from (default is 1)</param>
        /// <param name="endIndex">The ending index to process to (default is 0)</param>
        public static async void RDOCategorizeEmailSetAsync(RDOItems items, int startIndex = 1, int endIndex = 0)
        {
            // Check to ensure that emails exist
            if (items.Count > 0)
            {
                // Categorize the emails appropriately (asychronously)
                await Task.Run(() => RDOCategorizeAndSyncEmailSet(items, startIndex, endIndex));
            }
        }

        /// <summary>
        /// Syncs all recently unprocessed emails with ZALDAZO, whilst categorizing and processing new emails appropriately (asynchronously)
        /// </summary>
        public static async void RDOCategorizeAndSyncNewEmailsAsync()
        {
            // Syncs all recently unprocessed emails with ZALDAZO, whilst categorizing and processing new emails appropriately (asynchronously)
            await Task.Run(() => RDOCategorizeAndSyncNewEmails());
        }

        /// <summary>
        /// Syncs all recently unprocessed sent emails with ZALDAZO
        /// </summary>
        public static async Task RDOCategorizeSentEmailsAsync()
        {
            // Syncs all recently unprocessed sent emails with ZALDAZO (asynchronously)
            await Task.Run(() => RDOCategorizeSentEmails());
        }
        #endregion

        #region " RDOParseAttachmentCandidateAsync "
        /// <summary>
        /// Parses the attachment contents to establish the most likely candidate resume-centric information (asynchronously)
        /// </summary>
        /// <param name="text">The text to be parsed with candidate patterns to extract</param>
        /// <param name="clientiD">The client specific RegEx pattern to be used in parsing</param>
        /// <returns>An XML string containing the parsed document information</returns>
        public static async Task<string> ParseTextContactAsync(string text, int clientiD)
        {
            // Parse the text to extract the relevant information (asynchronously)
            string result = await Task.Run(() => ParseTextContact(text, clientiD));

            // Finally return the result
            return result;
        }
        #endregion

        #region " RDOParseAttachment "
        /// <summary>
        /// Parses a Redemption attachment via web service (asynchronously)
        /// </summary>
        /// <param name="attachment">The attachment to be parsed</param>
        /// <param name="attachToJobOrderID">The ID of the job order list the contact has been successfully added to (optional)</param>
        /// <param name="attachToHotListID">The ID of the hot list the contact has been successfully added to (optional)</param>
        /// <param name="attachToJobOrderMatchListID">The ID of the job order match list the contact has been successfully added to (optional)</param>
        /// <param name="marketingSourceID">The ID of the marketing source in which this contact was, candidate was, contact has been successfully synced to</param>
        /// <returns>An XML string containing the parsed fields within</returns>
        public static async Task<string> RDOParseAttachmentAsync(Redemption.RDOAttachment attachment, int attachToJobOrderID = 0, int attachToHotListID = 0, int attachToJobOrderMatchListID = 0, int marketingSourceID = 0)
        {
            // Parse the Redemption attachment (asynchronously)
            string result = await Task.Run(() => RDOParseAttachment(attachment, attachToJobOrderID, attachToHotListID, attachToJobOrderMatchListID, marketingSourceID));

            // Finally return the result
            return result;
        }
        #endregion

        #region " RDOParseAttachmentJob "
        /// <summary>
        /// Parses a Redemption attachment via web service (asynchronously)
        /// </summary>
        /// <param name="attachment">The attachment to be parsed</param>
        /// <param name="csvContactList">A custom, comma-separated value contact list (optional)</param>
        /// <param name="clientID">The ID of the client corresponding to the email being searched</param>
        /// <param name="employmentTypeID">A custom, specific employment type (optional)</param>
        /// <returns>An XML string containing the parsed fields within</returns>
        public static async Task<string> RDOParseAttachmentJobAsync(Redemption.RDOAttachment attachment, string csvContactList, int clientID, int employmentTypeID = 0)
        {
            // Parse the Redemption attachment (asynchronously)
            string result = await Task.Run(() => RDOParseAttachmentJob(attachment, csvContactList, clientID, employmentTypeID));

            // Finally return the result
            return result;
        }
        #endregion

        #region " RDOSyncEmail "
        /// <summary>
        /// Syncs a Redemption email via web service (asynchronously)
        /// </summary>
        /// <param name="mail">The Redemption email to be synced</param>
        /// <param name="syncAttachments">True if the attachments within the Redemption email are to be synced, else False</param>
        /// <returns>An XML string containing the synced fields within</returns>
        public static async Task<string> RDOSyncEmailAsync(Redemption.RDOMail mail, bool syncAttachments = false)
        {
            // Sync the Redemption email (asynchronously)
            string xml = await Task.Run(() => RDOSyncEmail(mail, syncAttachments));

            // Finally return the result
            return xml;
        }
        #endregion

        public static async void CategorizeAndSyncNewEmailsAsync()
        {
            await Task.Run(() => CategorizeAndSyncNewEmails());
        }
        public static async Task<string> ParseAttachmentAsync(Attachment attachment, int attachToJobOrderID, int attachToHotListID)
        {
            string result = null;

            await Task.Run(() => result = ParseAttachment(attachment, attachToJobOrderID, attachToHotListID));

            return result;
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
}
