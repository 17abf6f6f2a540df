using System;
using System.Web;
using System.Linq;
using Newtonsoft.Json;
using System.Windows.Forms;
using Redemption;
using System.Threading.Tasks;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    /// <summary>
    /// Provides all supporting methodology for handling Outlook activity
    /// </summary>
    public static partial class OutlookController
    {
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
    }
}
