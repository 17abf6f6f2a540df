/*
 * Covers authorization, the setup wizard's order of steps and the add-in's stored settings.
 * AuthorizeZALDAZOUser returns "1" on success and "2" for a wrong password, and it saves the ids
 * the service answers. MSOServiceAccess works as an open, change, SaveChanges, Close cycle, and a
 * new instance reads back what an earlier one saved. Most tests call Reset rather than
 * ResetAndSetUp so that the add-in starts unauthorized and the test itself performs authorization
 * or carry-over.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using OutlookStandIn;
using Redemption;
using Rentarel.ZALDAZO.MSOutlookServiceStub;
using Xunit;

namespace Rentarel.ZALDAZO.OutlookAddin.Tests
{
    [Collection("AddIn")]
    public class SetupTests
    {
        private readonly AddInHost host;

        public SetupTests(AddInHost host)
        {
            this.host = host;
        }

        [Fact]
        public void AuthorizeSavesTheIdsTheServiceAnswersAndRefusesAWrongPassword()
        {
            host.Reset();
            string appUrl = "http://127.0.0.1:" + host.Service.Port + "/nui/login";

            // The wrong password is tried first and answered with "2"; the correct one then
            // returns "1".
            Assert.Equal("2", OutlookController.AuthorizeZALDAZOUser(AddInHost.Username, "wrong", appUrl, host.Service.ServiceUrl));
            Assert.Equal("1", OutlookController.AuthorizeZALDAZOUser(AddInHost.Username, AddInHost.Password, appUrl, host.Service.ServiceUrl));

            MSOServiceAccess sa = new MSOServiceAccess();
            // The user ID, the Inbox and Sent folder IDs and the unique id are the values the
            // service replacement answered.
            Assert.Equal(7, sa.ZaldazoUserID);
            Assert.Equal("301", sa.InboxFolderID);
            Assert.Equal("302", sa.SentFolderID);
            Assert.Equal("ZaldazoDemo7f3a", sa.UniqueID);
            Assert.Equal(host.Service.ServiceUrl, sa.ServiceURL);
            Assert.Equal(appUrl, sa.ApplicationURL);
            // The password reads back as typed through MSOServiceAccess, yet the settings item
            // found by subject anywhere in the mailbox does not hold it in that form.
            Assert.Equal(AddInHost.Password, sa.ZaldazoPassword);
            sa.Close();
            MailItemData settings = host.Outlook.Mailbox.AllItems().Single(i => i.Subject == "Rentarel ADDIN SETTINGS");
            Assert.NotEqual(AddInHost.Password, settings.GetUserProperty("ZALDAZO.Password"));
        }

        /// <summary>The calendar's last sync date is saved and read back whatever the user's culture writes dates with.</summary>
        [Fact]
        public void CalendarLastSyncDateReadsBackUnderAnotherTimeSeparator()
        {
            host.ResetAndSetUp();
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo dotted = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            // A culture that writes times with dots, such as 10.30.15, unlike the usual colon.
            dotted.DateTimeFormat.TimeSeparator = ".";
            DateTime last = new DateTime(2024, 5, 1, 10, 30, 15);
            try
            {
                // The date is saved under the dotted culture, and the original culture is restored
                // before it is read back, so saving and reading use different time separators.
                Thread.CurrentThread.CurrentCulture = dotted;
                MSOServiceAccess sa = new MSOServiceAccess();
                sa.CalendarLastSyncDate = last;
                sa.SaveChanges();
                sa.Close();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            MSOServiceAccess back = new MSOServiceAccess();
            // The value must round-trip to the second.
            Assert.Equal(last, back.CalendarLastSyncDate);
            back.Close();
        }

        /// <summary>The wizard as SetupCredentials, SetupCustomization (options, first sync) and its SetupCompleted run it,
        /// then the settings window's re-authorization.</summary>
        [Fact]
        public void WizardSyncsExistingMailBeforeSetupIsCompletedAndItsSettingsAreReadBack()
        {
            Mailbox mailbox = host.Reset();
            MailItemData mail = mailbox.AddReceivedMail("jane.candidate@example.com", "My CV", "Hello");
            string appUrl = "http://127.0.0.1:" + host.Service.Port + "/nui/login";
            // The double slash is kept as the wizard builds the URL; authorization accepts it.
            string servUrl = "http://127.0.0.1:" + host.Service.Port + "//WebServices/MSOutlookService753.asmx";   // as SetupCredentials derives it
            Assert.Equal("1", OutlookController.AuthorizeZALDAZOUser(AddInHost.Username, AddInHost.Password, appUrl, servUrl));

            MSOServiceAccess setup = new MSOServiceAccess();
            // The customization options are saved before the first sync, so that sync already runs
            // with private mail off.
            setup.DisableInboundAutosync = false;
            setup.ConflictResolution = MSOServiceAccess.ConflictResolutionMode.PriortizeZALDAZO;
            setup.SyncPrivateEmails = false;
            setup.SaveChanges();
            setup.Close();

            RDOSession session = new RDOSession();
            session.MAPIOBJECT = host.AddIn.MAPIObject;
            // Each folder ID from RDOGetOutlookFolders is synced whole, in one chunk from 1 to
            // Count + 1.
            foreach (string folderID in OutlookController.RDOGetOutlookFolders(null))
            {
                RDOItems items = session.GetFolderFromID(folderID).Items;
                OutlookController.RDOCategorizeAndSyncEmailSet(items, 1, items.Count + 1);
            }
            // The only mail in the mailbox is Jane's, stored once and categorized as a candidate.
            SyncedEmail synced = host.Service.Data.Emails.Single();
            Assert.Equal("My CV", synced.Subject);
            Assert.Equal(synced.MailItemID + ";301", mail.GetUserProperty("MailItemID"));
            Assert.Equal("Rentarel Candidate", mail.Categories);

            setup = new MSOServiceAccess();
            // The completion flags are saved only after the first sync has finished.
            setup.SetupCompleted = true;
            setup.DisableOutboundAutoSync = false;
            setup.DisableCalendarAutosync = false;
            setup.FullSyncCompleted = true;
            setup.FullCalendarSyncCompleted = true;
            setup.SaveChanges();
            setup.Close();
            // Re-authorization pushes the saved options, and afterwards the service's user record
            // has CalendarAutoSync on, matching DisableCalendarAutosync being false.
            Assert.Equal("1", OutlookController.AuthorizeZALDAZOUser(AddInHost.Username, AddInHost.Password, appUrl, servUrl));
            Assert.True(host.Service.Data.Users.Single().CalendarAutoSync);

            MSOServiceAccess sa = new MSOServiceAccess();
            Assert.True(sa.SetupCompleted && sa.FullSyncCompleted && sa.FullCalendarSyncCompleted);
            Assert.False(sa.DisableInboundAutosync || sa.DisableOutboundAutoSync || sa.DisableCalendarAutosync || sa.SyncPrivateEmails);
            Assert.Equal(MSOServiceAccess.ConflictResolutionMode.PriortizeZALDAZO, sa.ConflictResolution);
            sa.Close();
            // The synchronous search still reaches the service after the settings are saved again.
            Assert.Equal("1", OutlookController.GetZaldazoCandidates("Jane").Single()[1]);
        }

        /// <summary>The start carries the old settings item of the Inbox over; its old service URL is turned into the 753 one.</summary>
        [Fact]
        public void OldSettingsItemInTheInboxIsCarriedOver()
        {
            Mailbox mailbox = host.Reset();
            MailItemData old = mailbox.Inbox.CreateItem("IPM.Storage", true);
            old.Subject = "Rentarel.ZALDAZO.OutlookAddin.Settings";
            old.SetUserProperty("ZALDAZO.UserID", "7");
            old.SetUserProperty("ZALDAZO.Username", AddInHost.Username);
            old.SetUserProperty("ZALDAZO.Password", AddInHost.Password);
            // The old item holds the service URL without "753".
            old.SetUserProperty("ZALDAZO.ServiceURL", host.Service.ServiceUrl.Replace("753", ""));
            old.SetUserProperty("ZALDAZO.SentFolderID", "302");
            old.SetUserProperty("ZALDAZOUniqueID", "ZaldazoDemo7f3a");
            old.SetUserProperty("ZALDAZO.DisableInboundAutoSync", "0");
            old.SetUserProperty("ZALDAZO.SetupCompleted", "1");
            old.Save();

            MSOServiceAccess start = new MSOServiceAccess();
            // Until the storage item is read, the fresh settings show setup as not completed.
            Assert.False(start.SetupCompleted);
            start.GetSettingsFromStorageItem();
            start.Close();

            MSOServiceAccess sa = new MSOServiceAccess();
            Assert.True(sa.SetupCompleted);
            Assert.False(sa.DisableInboundAutosync);
            Assert.Equal(7, sa.ZaldazoUserID);
            Assert.Equal("302", sa.SentFolderID);
            Assert.Equal("ZaldazoDemo7f3a", sa.UniqueID);
            sa.Close();
            // A working search shows that the carried-over URL now reaches the service.
            Assert.Equal("1", OutlookController.GetZaldazoCandidates("Jane").Single()[1]);
        }
    }
}
