/*
 * Covers the two flows from the service into Outlook: GetSentEmailsFromZALDAZOAsync files mails
 * already sent in the service into Sent Items, and RDOGetEmailsFromZALDAZOToSendViaOutlook sends
 * queued ones through Outlook. After set-up the service already holds one sent mail ("Your
 * application") and one to send ("Interview confirmation"); tests add QueuedEmail records beside
 * them and run a pull. They then check the filed items, their recipients and attachments,
 * MailItemID joined with the Sent folder ID "302", and which records were acknowledged.
 */
using System;
using System.Linq;
using System.Text;
using OutlookStandIn;
using Rentarel.ZALDAZO.MSOutlookServiceStub;
using Xunit;

namespace Rentarel.ZALDAZO.OutlookAddin.Tests
{
    /// <summary>Mail written in Rentarel: sent there (filed into Sent Items) or queued there (sent through Outlook).</summary>
    [Collection("AddIn")]
    public class RentarelMailTests
    {
        private readonly AddInHost host;

        public RentarelMailTests(AddInHost host)
        {
            this.host = host;
        }

        private static MailAttachment Attachment(string name, string text, bool embedded)
        {
            // Text is encoded as UTF-8 and then Base64, so the tests can decode a filed
            // attachment's data and compare it as text.
            return new MailAttachment { AttachmentName = name, AttachmentBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(text)), Embedded = embedded };
        }

        [Fact]
        public void MailSentFromRentarelIsFiledInSentItemsOverPagesAndAcknowledgedOnce()
        {
            Mailbox mailbox = host.ResetAndSetUp();
            QueuedEmail second = new QueuedEmail { MailItemID = 1003, UserID = 7, Subject = "Shortlist", Body = "<p>see attached</p>", MailTo = "dan@globex.example",
                CC = "carol@acme.example,ann.archer@acme.example", ReceivedSentOn = new DateTime(2030, 12, 2, 9, 0, 0) };
            second.Attachments.Add(Attachment("shortlist.txt", "Jane, Mark", false));
            host.Service.Data.SentEmails.Add(second);
            // A page size of 1 makes the two sent mails arrive on two pages; the finally block
            // restores 20 so that later tests on the shared host see the usual paging.
            host.Service.PageSize = 1;
            try
            {
                OutlookController.GetSentEmailsFromZALDAZOAsync().Wait();
            }
            finally
            {
                host.Service.PageSize = 20;
            }
            // Every mail on both pages is acknowledged after one pull.
            Assert.True(host.Service.Data.SentEmails.All(m => m.Acknowledged));
            Assert.Equal(new[] { "Your application", "Shortlist" }, mailbox.SentItems.GetItems().Select(m => m.Subject));
            // A second pull files nothing new, because acknowledged mails are not returned again,
            // so Sent Items still holds two items.
            OutlookController.GetSentEmailsFromZALDAZOAsync().Wait();
            Assert.Equal(2, mailbox.SentItems.ItemCount);

            MailItemData filed = mailbox.SentItems.GetItems()[1];
            // MailTo becomes a To recipient (type 1), and each comma-separated CC address becomes
            // a CC recipient (type 2), in the order given.
            Assert.Equal(new[] { "dan@globex.example:1", "carol@acme.example:2", "ann.archer@acme.example:2" }, filed.GetRecipients().Select(r => r.Address + ":" + r.Type));
            Assert.Equal("Jane, Mark", Encoding.UTF8.GetString(filed.GetAttachments().Single(a => a.Name == "shortlist.txt").Data));
            Assert.Equal("1003;302", filed.GetUserProperty("MailItemID"));
            Assert.Equal("1", filed.GetUserProperty("ZaldazoDemo7f3a"));
            // SentOn is ReceivedSentOn shifted by the machine's current UTC offset: for example,
            // 09:00 with an offset of +01:00 gives 10:00.
            Assert.Equal(second.ReceivedSentOn.Add(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now)), filed.SentOn);
            // Filed mail is marked as sent and as already read.
            Assert.True(filed.Sent && !filed.UnRead);
            Assert.Equal(AddInHost.Username, filed.SenderEmailAddress);
        }

        [Fact]
        public void MailQueuedInRentarelIsSentWithItsAttachmentsAndAcknowledged()
        {
            Mailbox mailbox = host.ResetAndSetUp();
            // An embedded attachment is added to the single mail waiting to be sent.
            host.Service.Data.EmailsToSend.Single().Attachments.Add(Attachment("logo.png", "PNG", true));

            // The call returns "0" in each run shown, including the run below where one mail
            // fails.
            Assert.Equal("0", OutlookController.RDOGetEmailsFromZALDAZOToSendViaOutlook());

            Assert.True(host.Service.Data.EmailsToSend.Single().Acknowledged);
            // The sent mail does not stay in the Outbox; it ends up in Sent Items.
            Assert.Empty(mailbox.GetDefaultFolder((int)Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderOutbox).GetItems());
            MailItemData sent = mailbox.SentItems.GetItems().Single();
            Assert.Equal("Interview confirmation", sent.Subject);
            Assert.Equal(new[] { "jane.candidate@example.com:1", "carol@acme.example:2" }, sent.GetRecipients().Select(r => r.Address + ":" + r.Type));
            Assert.Equal("agenda.txt", sent.GetAttachments()[0].Name);
            // An embedded attachment is sent with its name as ContentID, after the set-up's
            // agenda.txt.
            Assert.Equal("logo.png", sent.GetAttachments()[1].ContentID);
            Assert.Equal("PNG", Encoding.UTF8.GetString(sent.GetAttachments()[1].Data));
            Assert.Equal("1001;302", sent.GetUserProperty("MailItemID"));
            Assert.True(sent.Sent);
        }

        [Fact]
        public void AMailThatCannotBeBuiltIsLeftForTheNextPassAndTheOthersAreAcknowledged()
        {
            Mailbox mailbox = host.ResetAndSetUp();
            // This text cannot be decoded as Base64, so a mail carrying it cannot be built.
            MailAttachment broken = new MailAttachment { AttachmentName = "broken.txt", AttachmentBase64 = "not base64" };
            host.Service.Data.SentEmails.Add(new QueuedEmail { MailItemID = 1003, UserID = 7, Subject = "Broken", MailTo = "dan@globex.example", Attachments = { broken } });
            host.Service.Data.EmailsToSend.Add(new QueuedEmail { MailItemID = 1004, UserID = 7, Subject = "Broken", MailTo = "dan@globex.example", Attachments = { broken } });

            OutlookController.GetSentEmailsFromZALDAZOAsync().Wait();
            Assert.Equal("0", OutlookController.RDOGetEmailsFromZALDAZOToSendViaOutlook());

            // In each list the set-up's mail comes first and is acknowledged, while the broken one
            // stays unacknowledged; one failure neither stops nor acknowledges the others.
            Assert.Equal(new[] { true, false }, host.Service.Data.SentEmails.Select(m => m.Acknowledged));
            Assert.Equal(new[] { true, false }, host.Service.Data.EmailsToSend.Select(m => m.Acknowledged));
            Assert.Equal(new[] { "Your application", "Interview confirmation" }, mailbox.SentItems.GetItems().Select(m => m.Subject));
            Assert.Empty(mailbox.GetDefaultFolder((int)Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderOutbox).GetItems());
        }
    }
}
