/*
 * Tests the add-in's start by saving a test mailbox to a fresh folder and running the example host
 * on it as a separate process. Each test first resets the shared host fixture, sets the inbound
 * autosync setting, then reopens the mailbox the host saved and checks the service data and
 * mailbox contents. A third test writes log entries in parallel and counts them in the error log
 * file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using OutlookStandIn;
using Xunit;

namespace Rentarel.ZALDAZO.OutlookAddin.Tests
{
    /// <summary>
    /// The add-in's start, as Outlook runs it: the example host is started on a mailbox folder, loads the add-in
    /// (start-up and first background pass), asks for the ribbon, shuts it down and saves the mailbox.
    /// </summary>
    [Collection("AddIn")]
    public class StartTests
    {
        private const string FolderListDasl = "http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ZALDAZO.OutlookFolderList/0x0000001F";
        private readonly AddInHost host;

        public StartTests(AddInHost host)
        {
            this.host = host;
        }

        [Fact]
        public void FirstPassRunsTheJobsTheSettingsEnable()
        {
            host.ResetAndSetUp();
            SetInboundAutosync(true);
            Mailbox started = Start();
            // Single requires exactly one queued email; it is acknowledged only if the background
            // pass ran.
            Assert.True(host.Service.Data.EmailsToSend.Single().Acknowledged);
            Assert.Contains(started.SentItems.GetItems(), m => m.Subject == "Interview confirmation");
            Assert.False(string.IsNullOrEmpty(SettingsMail(started).GetProperty(FolderListDasl) as string));

            // The second round repeats the start with autosync off, showing the jobs follow the
            // setting.
            host.ResetAndSetUp();
            SetInboundAutosync(false);
            started = Start();
            Assert.False(host.Service.Data.EmailsToSend.Single().Acknowledged);
            Assert.DoesNotContain(started.SentItems.GetItems(), m => m.Subject == "Interview confirmation");
        }

        [Fact]
        public void WithoutCompletedSetupTheStartDoesNothing()
        {
            // Reset without setup, so authorization succeeds but setup stays incomplete.
            host.Reset();
            Assert.Equal("1", OutlookController.AuthorizeZALDAZOUser(AddInHost.Username, AddInHost.Password, "http://127.0.0.1/nui/login", host.Service.ServiceUrl));
            SetInboundAutosync(true);
            Mailbox started = Start();
            Assert.False(host.Service.Data.EmailsToSend.Single().Acknowledged);
            Assert.Empty(started.SentItems.GetItems());
        }

        [Fact]
        public void BackgroundJobsThatFailAtOnceAllReachTheErrorLog()
        {
            // the start's jobs run side by side, and each writes its failure to the one log file
            string note = Guid.NewGuid().ToString("N");
            // A fresh note per run keeps earlier log contents from being counted.
            Parallel.For(0, 50, i => new LogFileEntry { Date = DateTime.Now, ExceptionName = "IOException", CustomMessage = note }.WriteToLogFile());
            string log = File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Rentarel.ZALDAZO.OutlookAddin\\OutlookErrorLog.txt"));
            // Splitting on the note yields one more piece than it has occurrences, so 50 entries
            // give 51 pieces.
            Assert.Equal(50, log.Split(new[] { note }, StringSplitOptions.None).Length - 1);
        }

        private static void SetInboundAutosync(bool enabled)
        {
            MSOServiceAccess sa = new MSOServiceAccess();
            // The stored setting is the inverse of the parameter.
            sa.DisableInboundAutosync = !enabled;
            sa.SaveChanges();
            sa.Close();
        }

        private static MailItemData SettingsMail(Mailbox mailbox)
        {
            // Single fails the test if the folder is missing or holds other than one item.
            return mailbox.Root.Folders.Single(f => f.Name == "MSZaldazoOutlookAddin").GetItems().Single();
        }

        /// <summary>Runs the example host on the test's mailbox and answers the mailbox it saved.</summary>
        private Mailbox Start()
        {
            // A new subfolder per start keeps each saved mailbox separate.
            string folder = Path.Combine(host.Folder, Guid.NewGuid().ToString("N"));
            host.Outlook.Mailbox.SaveTo(folder);
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OutlookHost.exe") + "\" \"" + folder + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process process = Process.Start(psi))
            {
                // Reading all output before WaitForExit keeps a full pipe buffer from blocking the
                // child.
                string output = process.StandardOutput.ReadToEnd();
                // 120000 ms is two minutes.
                Assert.True(process.WaitForExit(120000));
                Assert.Equal(0, process.ExitCode);
                Assert.Contains("Ribbon controls: RentarelTab", output);
            }
            // Reopening reads what the host saved on shutdown.
            return Mailbox.Open(folder);
        }
    }
}
