/*
 * Exercises the add-in's e-mail paths from end to end. Each test resets the shared host, adds mail
 * through the mailbox double and drives an OutlookController entry point, either through
 * Redemption RDO objects or through the Outlook object model. It then checks two things: the
 * categories and user properties written back on the mail, and the records the service replacement
 * received. The private helpers open a fresh RDOSession on the add-in's MAPI object for every
 * lookup. Settings such as the service URL and private-mail sync are changed by saving an
 * MSOServiceAccess before the call under test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Outlook;
using OutlookStandIn;
using Redemption;
using Xunit;

namespace Rentarel.ZALDAZO.OutlookAddin.Tests
{
    /// <summary>
    /// The e-mail jobs: sync of the selected mail (EmailSync, EmailSyncFull), the full sync of a folder (FullSync),
    /// the auto-sync of new mail and the categorizing of Sent Items (the background pass), through what the windows
    /// and the pass call, against the service replacement.
    /// </summary>
    [Collection("AddIn")]
    public class EmailTests
    {
        private const string Jane = "jane.candidate@example.com";   // candidate 1
        private const string Carol = "carol@acme.example";          // contact 1
        private readonly AddInHost host;

        /// <summary>
        /// xUnit hands in the one AddInHost of the "AddIn" collection, so its tests run one after
        /// another against the same mailbox and service; the tests keep no state of their own,
        /// which is why each one starts with ResetAndSetUp.
        /// </summary>
        public EmailTests(AddInHost host)
        {
            this.host = host;
        }

        [Fact]
        public async Task SelectedMailIsCategorizedAsTheCandidateAndSyncedOnceWithItsAttachments()
        {
            Mailbox mailbox = host.ResetAndSetUp();
            MailItemData data = mailbox.AddReceivedMail(Jane, "My CV");
            // AddAttachment is called with the data, a value of 1 and the file name; Save follows
            // so that the RDO copy fetched by Rdo sees both attachments.
            data.AddAttachment(new byte[] { 1, 2, 3 }, 1, "cv.pdf");
            data.AddAttachment(new byte[] { 4, 5 }, 1, "letter.doc");
            data.Save();
            RDOMail mail = Rdo(data);

            // The sender is Jane (candidate 1), so categorizing sets the candidate category and
            // stores the id "1" in the ZALDAZO.CandidateID user property.
            OutlookController.RDOCategorizeEmail(mail);
            Assert.True(OutlookController.RDOIsMailCategorized(mail));
            Assert.Equal("Rentarel Candidate", data.Categories);
            Assert.Equal("1", data.GetUserProperty("ZALDAZO.CandidateID"));

            // With attachments requested, a first sync returns "1" and creates one service record
            // carrying both files in the order they were added.
            Assert.Equal("1", await OutlookController.RDOSyncEmailAsync(mail, true));
            var stored = host.Service.Data.Emails.Single();
            Assert.Equal(Jane, stored.ReceivedBy);
            Assert.Equal("My CV", stored.Subject);
            Assert.Equal(data.InternetMessageId, stored.MessageID);
            Assert.Equal(new[] { "cv.pdf", "letter.doc" }, stored.Attachments.Select(a => a.FileName));
            // MailItemID joins the service's record id and the Inbox folder ID "301", which the
            // service answered at authorization, with a semicolon.
            Assert.Equal(stored.MailItemID + ";301", data.GetUserProperty("MailItemID"));
            Assert.Equal("1", data.GetUserProperty("AttachmentsSynced"));

            // A second sync of the same mail returns "2" and sends nothing: the record count stays
            // 1 and the attachment count stays 2, because MailItemID and AttachmentsSynced are
            // already set.
            Assert.Equal("2", await OutlookController.RDOSyncEmailAsync(mail, true));
            Assert.Single(host.Service.Data.Emails);
            Assert.Equal(2, stored.Attachments.Count);

            // synced before without its attachments: they go to the mail's id kept in MailItemID
            MailItemData earlier = mailbox.AddReceivedMail(Jane, "References");
            earlier.AddAttachment(new byte[] { 6 }, 1, "references.pdf");
            // The false flag stores the mail without its attachments; the later true call returns
            // "3" and attaches references.pdf to that same record, since a Single lookup by
            // subject still finds exactly one record.
            Assert.Equal("1", await OutlookController.RDOSyncEmailAsync(Rdo(earlier), false));
            Assert.Equal("3", await OutlookController.RDOSyncEmailAsync(Rdo(earlier), true));
            Assert.Equal("references.pdf", host.Service.Data.Emails.Single(e => e.Subject == "References").Attachments.Single().FileName);
        }

        [Fact]
        public async Task HandPickedCandidateAndContactReachTheService()
        {
            Mailbox mailbox = host.ResetAndSetUp();
            RDOMail mail = Rdo(mailbox.AddReceivedMail("stranger@nowhere.example", "Hello"));
            OutlookController.RDOCategorizeEmail(mail);
            // The sender matches no candidate or contact, so the mail gets no category and would
            // not be linked on its own.
            Assert.False(OutlookController.RDOIsMailCategorized(mail));

            // EmailSyncFull: the rows found for the typed text are [display, id]; the picked ids go to the sync
            string[] candidate = (await OutlookController.GetZaldazoCandidatesAsync("Mark")).Single();
            string[] contact = (await OutlookController.GetZaldazoClientContactsAsync("Dan")).Single();
            // Single requires each search to find exactly one row, and index 1 of a row is the id,
            // here 2 for both Mark and Dan.
            List<int> candidates = new List<int> { Convert.ToInt32(candidate[1]) }, contacts = new List<int> { Convert.ToInt32(contact[1]) };
            // The explicit id lists link the mail to candidate 2 and contact 2 even though its
            // sender matches nobody.
            Assert.Equal("1", await OutlookController.RDOSyncEmailAsync(mail, false, candidates, contacts));
            var stored = host.Service.Data.Emails.Single();
            Assert.Equal("Hello", stored.Subject);
            Assert.Equal(new[] { 2 }, stored.AddToCandidateIDs);
            Assert.Equal(new[] { 2 }, stored.AddToContactIDs);
        }

        [Fact]
        public void FullSyncOfAFolderSyncsEveryCategorizedMailAndMarksAllProcessed()
        {
            Mailbox mailbox = host.ResetAndSetUp();
            // With private-mail sync off, the mail given Sensitivity 2 (Outlook's olPrivate) is
            // categorized but not stored.
            SetSyncPrivateEmails(false);
            mailbox.AddReceivedMail("stranger@nowhere.example", "Unknown");
            mailbox.AddReceivedMail(Jane, "Private").Sensitivity = 2;
            mailbox.AddReceivedMail(Carol, "From the client");
            MailItemData last = mailbox.AddReceivedMail(Jane, "Last");
            RDOItems items = Inbox();

            // FullSync hands the folder over in 1-based chunks, the end exclusive, the last capped at Count + 1
            OutlookController.RDOCategorizeAndSyncEmailSet(items, 1, items.Count + 1);
            // Only mails from a known sender that are not private are stored, in folder order; the
            // stranger's mail and the private one are absent.
            Assert.Equal(new[] { "From the client", "Last" }, host.Service.Data.Emails.Select(e => e.Subject));
            Assert.Equal("Rentarel Candidate", last.Categories);
            Assert.Equal("1", last.GetUserProperty("ZALDAZO.CandidateID"));
            // Item 1 is the private mail: it is categorized as Jane's even though it was not
            // synced.
            Assert.Equal("Rentarel Candidate", mailbox.Inbox.GetItems()[1].Categories);
            // Every item, whether synced or not, gets the unique-id property set to "1", which
            // marks it as processed for later passes.
            Assert.All(mailbox.Inbox.GetItems(), m => Assert.Equal("1", m.GetUserProperty("ZaldazoDemo7f3a")));
            Assert.Null(mailbox.Inbox.GetItems()[0].GetUserProperty("MailItemID"));

            // the auto-sync of new mail picks up only what arrived since
            mailbox.AddReceivedMail(Carol, "New");
            // RDOGetUnprocessedItems returns only items without the marker property, 1-based, so
            // the single new mail sits at index 1.
            Assert.Equal("New", OutlookController.RDOGetUnprocessedItems(Inbox(), "ZaldazoDemo7f3a")[1].Subject);
            Assert.Equal(1, OutlookController.RDOGetUnprocessedItems(Inbox(), "ZaldazoDemo7f3a").Count);

            SetSyncPrivateEmails(true);
            items = Inbox();
            // Rerunning the full sync with private mail allowed stores only "Private" and "New";
            // mails already holding a MailItemID are not sent again, while the marked but unsynced
            // private mail still is.
            OutlookController.RDOCategorizeAndSyncEmailSet(items, 1, items.Count + 1);
            Assert.Equal(new[] { "From the client", "Last", "Private", "New" }, host.Service.Data.Emails.Select(e => e.Subject));
        }

        [Fact]
        public void ObjectModelAutoSyncCategorizesAndStoresNewMail()
        {
            Mailbox mailbox = host.ResetAndSetUp();
            MailItemData known = mailbox.AddReceivedMail(Carol, "Known");
            // An Exchange-type recipient with an X.500 address that resolves to nothing; the
            // assertions below show the mail is still categorized and stored.
            known.AddRecipient("/o=Acme/ou=Exchange/cn=Recipients/cn=gone").AddressType = "EX";   // a deleted mailbox
            known.Save();
            MailItemData unknown = mailbox.AddReceivedMail("stranger@nowhere.example", "Unknown");
            Assert.Equal(2, OutlookController.GetUnprocessedItems(OlInbox(), "ZaldazoDemo7f3a").Count);

            // Takes no folder argument: it finds the unprocessed Inbox items by itself, as the
            // count checked above shows.
            OutlookController.CategorizeAndSyncNewEmails();
            Assert.Equal("Rentarel Client Contact", known.Categories);
            Assert.Equal("1", known.GetUserProperty("ZALDAZO.ContactID"));
            var stored = host.Service.Data.Emails.Single(e => e.ReceivedBy == Carol);
            Assert.Equal(stored.MailItemID + ";301", known.GetUserProperty("MailItemID"));
            // MailTo is stored as the add-in's own username, not the X.500 recipient address.
            Assert.Equal(AddInHost.Username, stored.MailTo);
            Assert.Equal("1", unknown.GetUserProperty("ZaldazoDemo7f3a"));
            // The stranger's mail is marked as processed but never gets a MailItemID.
            Assert.Null(unknown.GetUserProperty("MailItemID"));

            // the same through the folder-set form (the twin of the full sync's chunks)
            MailItemData next = mailbox.AddReceivedMail(Jane, "Next");
            Items items = OlInbox();
            OutlookController.CategorizeAndSyncEmailSet(items, 1, items.Count + 1);
            Assert.Equal("1", next.GetUserProperty("ZALDAZO.CandidateID"));
            // Filtering out sent items leaves "Known" once and "Next" once, so the folder-set pass
            // does not resend the mail synced by the auto-sync.
            Assert.Equal(new[] { "Known", "Next" }, host.Service.Data.Emails.Where(e => !e.SentItem).Select(e => e.Subject));
        }

        [Fact]
        public void MailIsLeftUnprocessedWhenTheCategoryServiceFails()
        {
            Mailbox mailbox = host.ResetAndSetUp();
            MailItemData mail = mailbox.AddReceivedMail(Jane, "While offline");
            // Points the add-in at a loopback port with no service behind it, so its calls fail.
            SetServiceUrl("http://127.0.0.1:1/WebServices/MSOutlookService753.asmx");
            Items items = OlInbox();
            OutlookController.CategorizeAndSyncEmailSet(items, 1, items.Count + 1);
            // After the failed pass neither form of the folder-set sync sets the processed marker,
            // so the mail remains eligible for a later pass.
            Assert.Null(mail.GetUserProperty("ZaldazoDemo7f3a"));
            RDOItems rdoItems = Inbox();
            OutlookController.RDOCategorizeAndSyncEmailSet(rdoItems, 1, rdoItems.Count + 1);
            Assert.Null(mail.GetUserProperty("ZaldazoDemo7f3a"));

            // the next auto-sync pass, with the service back, syncs it
            SetServiceUrl(host.Service.ServiceUrl);
            OutlookController.CategorizeAndSyncNewEmails();
            Assert.Single(host.Service.Data.Emails, e => e.Subject == "While offline");
        }

        [Fact]
        public void SentMailIsCategorizedByItsRecipients()
        {
            Mailbox mailbox = host.ResetAndSetUp();
            MailItemData sent = mailbox.SentItems.CreateItem("IPM.Note");
            sent.Subject = "Interview";
            sent.AddRecipient(Jane);
            // Recipient type 2 is Outlook's olCC, so Carol is a CC recipient while Jane stays the
            // To recipient.
            sent.AddRecipient(Carol).Type = 2;
            sent.Save();
            RDOItems items = Session().GetDefaultFolder(rdoDefaultFolders.olFolderSentMail).Items;

            // what RDOCategorizeSentEmails does below its session
            RDOItems unprocessed = OutlookController.RDOGetUnprocessedItems(items, "ZALDAZOEmailCategorized");
            Assert.Equal(1, unprocessed.Count);
            OutlookController.RDOCategorizeEmail(unprocessed[1]);
            // Both the To and the CC recipients count: the categories are joined with a comma, and
            // both ids are stored.
            Assert.Equal("Rentarel Candidate,Rentarel Client Contact", sent.Categories);
            Assert.Equal("1", sent.GetUserProperty("ZALDAZO.CandidateID"));
            Assert.Equal("1", sent.GetUserProperty("ZALDAZO.ContactID"));
            // Categorizing sets that marker, so the item drops out of the unprocessed set.
            Assert.Equal(0, OutlookController.RDOGetUnprocessedItems(items, "ZALDAZOEmailCategorized").Count);
        }

        /// <summary>
        /// Setting MAPIOBJECT binds the new session to the add-in's existing MAPI logon instead of
        /// logging on again.
        /// </summary>
        private RDOSession Session()
        {
            RDOSession session = new RDOSession();
            session.MAPIOBJECT = host.AddIn.MAPIObject;
            return session;
        }

        private RDOItems Inbox()
        {
            return Session().GetDefaultFolder(rdoDefaultFolders.olFolderInbox).Items;
        }

        private Items OlInbox()
        {
            return host.Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items;
        }

        private RDOMail Rdo(MailItemData data)
        {
            // Opens the stored message by its EntryID, so any earlier Save on the data object is
            // visible.
            return Session().GetMessageFromID(data.EntryID);
        }

        private static void SetServiceUrl(string url)
        {
            // Each helper opens its own MSOServiceAccess, assigns the value, persists it with
            // SaveChanges and releases it with Close before the code under test reads it.
            MSOServiceAccess sa = new MSOServiceAccess();
            sa.ServiceURL = url;
            sa.SaveChanges();
            sa.Close();
        }

        private static void SetSyncPrivateEmails(bool sync)
        {
            MSOServiceAccess sa = new MSOServiceAccess();
            sa.SyncPrivateEmails = sync;
            sa.SaveChanges();
            sa.Close();
        }
    }
}
