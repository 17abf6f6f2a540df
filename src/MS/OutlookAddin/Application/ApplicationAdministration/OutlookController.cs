using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using System.Threading.Tasks;
using System.Web;

//Outlook
using Microsoft.Office.Interop;
using Outlook = Microsoft.Office.Interop.Outlook;

using Rentarel.ZALDAZO.OutlookAddin.MSOServ;

//Redemption
using Redemption;


namespace Rentarel.ZALDAZO.OutlookAddin
{
    public static partial class OutlookController
    {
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
    }

}
