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

            Assert.Equal("2", OutlookController.AuthorizeZALDAZOUser(AddInHost.Username, "wrong", appUrl, host.Service.ServiceUrl));
            Assert.Equal("1", OutlookController.AuthorizeZALDAZOUser(AddInHost.Username, AddInHost.Password, appUrl, host.Service.ServiceUrl));

            MSOServiceAccess sa = new MSOServiceAccess();
            Assert.Equal(7, sa.ZaldazoUserID);
            Assert.Equal("301", sa.InboxFolderID);
            Assert.Equal("302", sa.SentFolderID);
            Assert.Equal("ZaldazoDemo7f3a", sa.UniqueID);
            Assert.Equal(host.Service.ServiceUrl, sa.ServiceURL);
            Assert.Equal(appUrl, sa.ApplicationURL);
            sa.Close();
        }
    }
}
