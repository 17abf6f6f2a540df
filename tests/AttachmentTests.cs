/*
 * Each test drives OutlookController's attachment and text jobs against the service replacement,
 * then checks the result in host.Service.Data or in the reply string. Every test starts with
 * host.ResetAndSetUp, which gives a new mailbox, fresh service data and a completed setup, so no
 * test depends on what an earlier one left behind. TempMail builds a mail with one text attachment
 * in Deleted Items, deletes the source file and reopens the mail through a new RDOSession, which
 * is the form the Redemption-based calls take. The replies asserted here have semicolon-separated
 * fields: a status ("1" for added, "2" for already there), then an ID, then a name.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Outlook;
using Redemption;
using Rentarel.ZALDAZO.MSOutlookServiceStub;
using Xunit;

namespace Rentarel.ZALDAZO.OutlookAddin.Tests
{
    /// <summary>
    /// The attachment and text jobs: the files go the way the ribbon hands them to the windows (copies in a
    /// temporary mail in Deleted Items, read back through Redemption), through the calls the windows make.
    /// </summary>
    [Collection("AddIn")]
    public class AttachmentTests
    {
        private readonly AddInHost host;

        public AttachmentTests(AddInHost host)
        {
            this.host = host;
        }

        /// <summary>The ribbon's temporary mail in Deleted Items with the given text files, opened as the windows open it.</summary>
        private RDOMail TempMail(string fileName, string text)
        {
            // The file is written under the host's temporary folder, which is removed when the
            // host is disposed.
            string path = Path.Combine(host.Folder, fileName);
            File.WriteAllText(path, text);
            Folder deletedItems = (Folder)host.Outlook.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            MailItem message = deletedItems.Items.Add(OlItemType.olMailItem) as MailItem;
            // The attachment is added to the item that Move returns, and that item's EntryID is
            // the one looked up later, so the test works with the moved item and not with message.
            MailItem binMessage = message.Move(deletedItems) as MailItem;
            // Position and DisplayName are passed as Type.Missing, that is, they are omitted.
            binMessage.Attachments.Add(path, OlAttachmentType.olByValue, Type.Missing, Type.Missing);
            binMessage.Save();
            // The file is deleted only after Save, so any content read later has to come from the
            // stored by-value attachment and not from the disk.
            File.Delete(path);
            RDOSession session = new RDOSession();
            session.MAPIOBJECT = host.AddIn.MAPIObject;
            // Only the EntryID is passed; the store ID and the flags are left at their defaults.
            return session.GetMessageFromID(binMessage.EntryID);
        }

        [Fact]
        public async Task ResumeAddsACandidateThenUpdatesItAndRecordsItOnTheListsChosen()
        {
            host.ResetAndSetUp();
            RDOMail mail = TempMail("cv.txt", "Peter Parser\npeter.parser@example.com\n+1 555 0100 999\n");

            // Attachments is 1-based. The four numbers are job, hot list, match list and marketing
            // source, as the second call below shows; with all four set to 0, the test checks only
            // that the candidate is added. Reply fields: [0] "1" for added, [1] the new
            // CandidateID, [2] the name from the first line of the text.
            string[] added = (await OutlookController.RDOParseAttachmentAsync(mail.Attachments[1], 0, 0, 0, 0)).Split(';');
            Assert.Equal("1", added[0]);
            Assert.Equal("Peter Parser", added[2]);
            int id = int.Parse(added[1]);
            // The candidate's resume file name is the attachment's file name.
            Assert.Equal("cv.txt", host.Service.Data.Candidates.Single(c => c.CandidateID == id).ResumeFileName);

            // AttachmentParserFull: job 2 with "Create new match list...", hot list 1, marketing source 3
            int matchList = await OutlookController.CreateNewJobOrderMatchListAsync(2);
            // Parsing the same attachment again gives status "2" with the same ID and name, so the
            // existing candidate is found instead of a second one being added. This call records
            // that candidate on the lists chosen.
            Assert.Equal("2;" + id + ";Peter Parser", await OutlookController.RDOParseAttachmentAsync(mail.Attachments[1], 2, 1, matchList, 3));
            ServiceData data = host.Service.Data;
            Assert.Contains(id, data.JobOrders.Single(j => j.JobOrderID == 2).CandidateIDs);
            Assert.Contains(id, data.HotLists.Single(h => h.HotListID == 1).CandidateIDs);
            // The match list is also checked to belong to job 2, the job it was created for.
            Assert.Contains(id, data.MatchLists.Single(m => m.MatchListID == matchList && m.JobOrderID == 2).CandidateIDs);
            Assert.Equal(3, data.Candidates.Single(c => c.CandidateID == id).MarketingSourceID);

            // Deleting with no flags from Deleted Items is expected to leave that folder empty,
            // not to move the mail back into it.
            mail.Delete(Type.Missing);
            Assert.Empty(host.Outlook.Mailbox.DeletedItems.GetItems());
        }

        [Fact]
        public async Task ListsComeInTheColumnOrderTheParseWindowsRead()
        {
            host.ResetAndSetUp();
            // AttachmentParserFull: marketing sources [ID, name], jobs and hot lists [text, ID], match lists [ID, text]
            Assert.Equal(new[] { "3", "Job Board" }, OutlookController.GetZaldazoMarketingSourceTypes()[2]);
            // Searching "Developer" returns exactly one job row; column [1] holds its ID, 1.
            Assert.Equal("1", (await OutlookController.GetZaldazoJobOrdersAsync("Developer")).Single()[1]);
            // The lowercase term "managers" finds "Managers to call", so this search does not
            // depend on letter case.
            Assert.Equal(new[] { "Managers to call", "2" }, (await OutlookController.GetZaldazoHotListsAsync("managers")).Single());
            int created = await OutlookController.CreateNewJobOrderMatchListAsync(1);
            string[][] matchLists = await OutlookController.GetZaldazoJobOrderMatchListsAsync("1");
            // Once a match list has been created for job 1, that job's lists come back as ID 1
            // first and the new ID second, each in column [0].
            Assert.Equal(new[] { "1", created.ToString() }, matchLists.Select(r => r[0]));
            Assert.Equal(host.Service.Data.MatchLists.Single(m => m.MatchListID == created).Name, matchLists[1][1]);
            // For a job ID that does not exist (99), the synchronous variant answers 0 instead of
            // a list ID.
            Assert.Equal(0, OutlookController.CreateNewJobOrderMatchList(99));

            // AttachmentParserJob: employment types [ID, name], clients [text, ID], the client's contacts [ID, name]
            Assert.Equal(new[] { "2", "Contract" }, OutlookController.GetZaldazoEmploymentTypes()[1]);
            // As with hot lists, a lowercase term ("acme") finds the client.
            Assert.Equal(new[] { "Acme Corporation", "1" }, (await OutlookController.GetZaldazoClientsAsync("acme")).Single());
            // Client 1 has contacts 1 and 3, in this order, as [ID, name] rows.
            Assert.Equal(new[] { new[] { "1", "Carol Contact" }, new[] { "3", "Ann Archer" } }, await OutlookController.GetZaldazoClientContactListAsync("1"));
        }

        [Fact]
        public async Task JobOrderIsAddedForTheClientAndContactsChosen()
        {
            host.ResetAndSetUp();
            RDOMail mail = TempMail("job.txt", "Warehouse Lead\nLeads the night shift.\n");
            // Column [0] of client 1's contacts joined with commas gives "1,3", the form in which
            // the job parser takes its contacts.
            string contacts = string.Join(",", (await OutlookController.GetZaldazoClientContactListAsync("1")).Select(r => r[0]));

            // The last two arguments are the client (1) and the employment type (3), as the assert
            // below on ClientID and EmploymentTypeID shows. The job title in reply field [2] is
            // the first line of the text.
            string[] reply = (await OutlookController.RDOParseAttachmentJobAsync(mail.Attachments[1], contacts, 1, 3)).Split(';');
            Assert.Equal(new[] { "1", "Warehouse Lead" }, new[] { reply[0], reply[2] });
            JobOrder job = host.Service.Data.JobOrders.Single(j => j.JobOrderID == int.Parse(reply[1]));
            // The contact IDs are stored in the order they were passed.
            Assert.Equal(new[] { 1, 3 }, job.ContactIDs);
            Assert.Equal(Tuple.Create(1, 3, "job.txt"), Tuple.Create(job.ClientID, job.EmploymentTypeID, job.SourceFileName));
        }

        [Fact]
        public async Task UploadStoresTheDocumentWithItsTypeAndNameAndAFailureAnswersTheServiceMessage()
        {
            host.ResetAndSetUp();
            RDOMail mail = TempMail("offer.txt", "Offer letter");
            // One attachment is uploaded three times, to a candidate, a contact and a job.
            RDOAttachment att = mail.Attachments[1];
            // the uploader's names of the linked profiles, and its document types [ID, name]
            Assert.Equal("Mark Miller", OutlookController.GetCandidateNameFromID(2));
            Assert.Equal("Carol Contact", OutlookController.GetContactNameFromID(1));
            // Each document type ID is column [0] of a chosen row. Going by the stored documents
            // asserted below, coverLetter is 2, contract is 11 and offerLetter is 22.
            int coverLetter = int.Parse(OutlookController.GetZaldazoCandidateDocTypes()[1][0]);
            int contract = int.Parse(OutlookController.GetZaldazoContactDocTypes()[0][0]);
            int offerLetter = int.Parse(OutlookController.GetZaldazoJobDocTypes()[1][0]);

            // The arguments are the attachment, the document type, the target ID as a string, and
            // a name. An empty name keeps the attachment's own name, while "Signed" stores the
            // file as "Signed.txt", keeping the original extension.
            Assert.StartsWith("1;", await OutlookController.RDOUploadAttachmentToCandidateAsync(att, coverLetter, "2", ""));
            Assert.StartsWith("1;", await OutlookController.RDOUploadAttachmentToContactAsync(att, contract, "1", "Signed"));
            Assert.StartsWith("1;", await OutlookController.RDOUploadAttachmentToJobOrderAsync(att, offerLetter, "1", ""));
            Assert.Equal(new[] { "Candidate 2 2 offer.txt", "Contact 1 11 Signed.txt", "Job 1 22 offer.txt" },
                host.Service.Data.Documents.Select(d => d.Target + " " + d.TargetID + " " + d.DocumentTypeID + " " + d.FileName));
            // Every stored Base64 body decodes as UTF-8 to the file's whole text.
            Assert.All(host.Service.Data.Documents, d => Assert.Equal("Offer letter", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(d.Base64))));

            // The candidate document type 2 is not valid for a job. The upload fails, and the
            // reply's second field carries the service's message.
            string failed = await OutlookController.RDOUploadAttachmentToJobOrderAsync(att, coverLetter, "1", "");
            Assert.Equal("Unknown document type 2", failed.Split(';')[1]);
        }

        [Fact]
        public async Task SelectedTextAddsAContactToTheClientAndAgainAnswersThatItExists()
        {
            host.ResetAndSetUp();
            // Column [1] of the single "Globex" row is the client ID, which the assert below
            // expects to be 2.
            int client = int.Parse((await OutlookController.GetZaldazoClientsAsync("Globex")).Single()[1]);
            // The lines are name, title, e-mail address and phone, in that order.
            string text = "Greta Green\nProcurement\ngreta.green@globex.example\n+1 555 0100 777";

            string[] added = (await OutlookController.ParseTextContactAsync(text, client)).Split(';');
            Assert.Equal(new[] { "1", "Greta Green" }, new[] { added[0], added[2] });
            Contact contact = host.Service.Data.Contacts.Single(c => c.ContactID == int.Parse(added[1]));
            // The contact is stored under client 2 with exactly one e-mail address, the one in the
            // text.
            Assert.Equal(Tuple.Create(2, "greta.green@globex.example"), Tuple.Create(contact.ClientID, contact.Emails.Single()));

            // The same text a second time gives status "2" with the ID of the contact added above.
            Assert.Equal("2;" + added[1] + ";Greta Green", await OutlookController.ParseTextContactAsync(text, client));
        }

        [Fact]
        public async Task OutlookObjectModelTwinsParseAndUploadAnOutlookAttachment()
        {
            host.ResetAndSetUp();
            string path = Path.Combine(host.Folder, "resume.txt");
            File.WriteAllText(path, "Olga Outlook\nolga@example.com\n");
            // The mail is reopened through the Outlook namespace by EntryID, so the attachment
            // goes through the Outlook object model and not through Redemption.
            string entryId = host.Outlook.Mailbox.AddReceivedMail("olga@example.com", "My CV").EntryID;
            MailItem mail = host.Outlook.GetNamespace("MAPI").GetItemFromID(entryId);
            mail.Attachments.Add(path, OlAttachmentType.olByValue, Type.Missing, Type.Missing);
            Microsoft.Office.Interop.Outlook.Attachment att = mail.Attachments[1];

            // The two numbers are job 1 and hot list 2, as the asserts below show.
            string[] parsed = (await OutlookController.ParseAttachmentAsync(att, 1, 2)).Split(';');
            Assert.Equal(new[] { "1", "Olga Outlook" }, new[] { parsed[0], parsed[2] });
            int id = int.Parse(parsed[1]);
            Assert.Contains(id, host.Service.Data.JobOrders.Single(j => j.JobOrderID == 1).CandidateIDs);
            Assert.Contains(id, host.Service.Data.HotLists.Single(h => h.HotListID == 2).CandidateIDs);

            // The document type is 1 and the target is the candidate just parsed, passed by its ID
            // string from the reply.
            Assert.StartsWith("1;", await OutlookController.UploadAttachmentToCandidateAsync(att, 1, parsed[1]));
            Document doc = host.Service.Data.Documents.Single();
            Assert.Equal(Tuple.Create("Candidate", id, 1, "resume.txt"), Tuple.Create(doc.Target, doc.TargetID, doc.DocumentTypeID, doc.FileName));
        }
    }
}
