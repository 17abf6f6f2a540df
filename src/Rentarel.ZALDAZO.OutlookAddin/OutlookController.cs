using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    public static partial class OutlookController
    {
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
            int[] AP = new int[0];
            return SyncEmail(mail, syncAttachments, AP, AP);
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

                    string devEmail = string.Empty;

                    var resultSync = svcClient.Service.SyncEmail(svcClient.ZaldazoUserID, blnSent, sentDT, sender, addresses[0], addresses[1],
                                                                    addresses[2], mail.HTMLBody, mail.Subject, addToCandidateIDs, addToContactIDs, devEmail);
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
                                        rdoNewMail = rdoMailItems.Add("IPM.Note") as Redemption.RDOMail;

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
    }
}
