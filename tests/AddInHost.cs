using System;
using System.IO;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using OutlookStandIn;
using Rentarel.ZALDAZO.MSOutlookServiceStub;
using Xunit;

namespace Rentarel.ZALDAZO.OutlookAddin.Tests
{
    /// <summary>
    /// Plays Outlook for the tests, once per run (Outlook creates the add-in once): the Outlook stand-in on a mailbox
    /// in memory, the add-in created and loaded through the VSTO stand-in, and the service replacement on a free
    /// loopback port with its own copy of the example data. After the start-up the add-in's timer is stopped (Unload),
    /// so that each test runs the jobs it tests itself.
    /// </summary>
    public class AddInHost : IServiceProvider, IDisposable
    {
        public const string Username = "demo@rentarel.example";
        public const string Password = "demo";

        public ApplicationClass Outlook { get; private set; }
        public ThisAddIn AddIn { get; private set; }
        public MSOutlookServiceHost Service { get; private set; }
        public string Folder { get; private set; }

        public AddInHost()
        {
            Folder = Path.Combine(Path.GetTempPath(), "zaldazo-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            File.Copy(ExampleData, DataFile);
            Service = new MSOutlookServiceHost();
            Service.Start(0, DataFile);

            Outlook = new ApplicationClass(Mailbox.Create(Username, "Demo Recruiter"));
            AddIn = new ThisAddIn(new OutlookFactory(), this);
            AddIn.Load();
            AddIn.Unload();
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(Application) ? Outlook : null;
        }

        public static string ExampleData
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example-data.json"); }
        }

        public string DataFile
        {
            get { return Path.Combine(Folder, "service-data.json"); }
        }

        /// <summary>A new empty mailbox and fresh service data for a test.</summary>
        public Mailbox Reset()
        {
            File.Copy(ExampleData, DataFile, true);
            Service.Reload();
            return Outlook.Mailbox = Mailbox.Create(Username, "Demo Recruiter");
        }

        /// <summary>A new mailbox whose add-in setup is completed, as the setup wizard leaves it.</summary>
        public Mailbox ResetAndSetUp()
        {
            Mailbox mailbox = Reset();
            Assert.Equal("1", OutlookController.AuthorizeZALDAZOUser(Username, Password, "http://127.0.0.1:" + Service.Port + "/nui/login", Service.ServiceUrl));
            MSOServiceAccess sa = new MSOServiceAccess();
            sa.SetupCompleted = true;
            sa.SaveChanges();
            sa.Close();
            return mailbox;
        }

        public void Dispose()
        {
            Service.Stop();
            Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition("AddIn")]
    public class AddInCollection : ICollectionFixture<AddInHost>
    {
    }
}
