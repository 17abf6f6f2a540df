using Microsoft.Win32;
using Redemption;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Web;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    public static partial class OutlookController
    {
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
                                            rdoMail = (RDOMail)rdoUnprocessedItems[x];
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
                                    rdoMail = (RDOMail)rdoUnprocessedItems[x];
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
    }
}
