namespace Rentarel.ZALDAZO.OutlookAddin.MSOServ {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MSOutlookService753Soap", Namespace="http://rentarel.com")]
    public class MSOutlookService753 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback VersionCheckOperationCompleted;
        
        private System.Threading.SendOrPostCallback AuthorizeUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback AuthorizeUser1OperationCompleted;
        
        private System.Threading.SendOrPostCallback SyncEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback SyncEmail1OperationCompleted;
        
        private System.Threading.SendOrPostCallback SyncCalendarItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback GenerateScheduleHashCodeStringOutlookOperationCompleted;
        
        private System.Threading.SendOrPostCallback GenerateScheduleHashCodeStringZALDAZOOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCalendarItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteCalendarItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetZALDAZOCalendarItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetZALDAZOMeetingRequestsToSendViaOutlookOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckIfEmailExistsInZaldazoOperationCompleted;
        
        private System.Threading.SendOrPostCallback ParseEmailAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryForSenderOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryForSendersOperationCompleted;
        
        private System.Threading.SendOrPostCallback ParseJobDaxtraOperationCompleted;
        
        private System.Threading.SendOrPostCallback ParseContactDaxtraOperationCompleted;
        
        private System.Threading.SendOrPostCallback ParseResumeDaxtraOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateNewJobOrderMatchListOperationCompleted;
        
        private System.Threading.SendOrPostCallback ParseResumeDaxtra1OperationCompleted;
        
        private System.Threading.SendOrPostCallback TupleTestOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJobOrdersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetHotlistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientContactsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCandidatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCandidateDocumentTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetContactDocumentTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJobDocumentTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJobOrderMatchListsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientContactListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCandidateNameFromIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetContactNameFromIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback JsonTestFunctionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetZALDAZOSentEmailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetZALDAZOEmailsToSendViaOutlookOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateZALDAZOSentEmailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateOutlookSentOnZALDAZOEmailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateZALDAZOCalendarOnExchangeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateOutlookSentOnZALDAZOMeetingRequestsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadDocumentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMarketingSourcesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetEmploymentTypesOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public MSOutlookService753() {
            this.Url = global::Rentarel.ZALDAZO.OutlookAddin.Properties.Settings.Default.Rentarel_ZALDAZO_OutlookAddin_MSOServ_MSOutlookService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event VersionCheckCompletedEventHandler VersionCheckCompleted;
        
        /// <remarks/>
        public event AuthorizeUserCompletedEventHandler AuthorizeUserCompleted;
        
        /// <remarks/>
        public event AuthorizeUser1CompletedEventHandler AuthorizeUser1Completed;

        /// <remarks/>
        public event SyncEmailCompletedEventHandler SyncEmailCompleted;
        
        /// <remarks/>
        public event SyncEmail1CompletedEventHandler SyncEmail1Completed;
        
        /// <remarks/>
        public event SyncCalendarItemCompletedEventHandler SyncCalendarItemCompleted;
        
        /// <remarks/>
        public event GenerateScheduleHashCodeStringOutlookCompletedEventHandler GenerateScheduleHashCodeStringOutlookCompleted;
        
        /// <remarks/>
        public event GenerateScheduleHashCodeStringZALDAZOCompletedEventHandler GenerateScheduleHashCodeStringZALDAZOCompleted;
        
        /// <remarks/>
        public event UpdateCalendarItemCompletedEventHandler UpdateCalendarItemCompleted;
        
        /// <remarks/>
        public event DeleteCalendarItemCompletedEventHandler DeleteCalendarItemCompleted;
        
        /// <remarks/>
        public event GetZALDAZOCalendarItemsCompletedEventHandler GetZALDAZOCalendarItemsCompleted;
        
        /// <remarks/>
        public event GetZALDAZOMeetingRequestsToSendViaOutlookCompletedEventHandler GetZALDAZOMeetingRequestsToSendViaOutlookCompleted;
        
        /// <remarks/>
        public event CheckIfEmailExistsInZaldazoCompletedEventHandler CheckIfEmailExistsInZaldazoCompleted;
        
        /// <remarks/>
        public event ParseEmailAttachmentCompletedEventHandler ParseEmailAttachmentCompleted;
        
        /// <remarks/>
        public event GetCategoryForSenderCompletedEventHandler GetCategoryForSenderCompleted;
        
        /// <remarks/>
        public event GetCategoryForSendersCompletedEventHandler GetCategoryForSendersCompleted;
        
        /// <remarks/>
        public event ParseJobDaxtraCompletedEventHandler ParseJobDaxtraCompleted;
        
        /// <remarks/>
        public event ParseContactDaxtraCompletedEventHandler ParseContactDaxtraCompleted;
        
        /// <remarks/>
        public event ParseResumeDaxtraCompletedEventHandler ParseResumeDaxtraCompleted;
        
        /// <remarks/>
        public event CreateNewJobOrderMatchListCompletedEventHandler CreateNewJobOrderMatchListCompleted;
        
        /// <remarks/>
        public event ParseResumeDaxtra1CompletedEventHandler ParseResumeDaxtra1Completed;
        
        /// <remarks/>
        public event TupleTestCompletedEventHandler TupleTestCompleted;
        
        /// <remarks/>
        public event GetJobOrdersCompletedEventHandler GetJobOrdersCompleted;
        
        /// <remarks/>
        public event GetHotlistsCompletedEventHandler GetHotlistsCompleted;
        
        /// <remarks/>
        public event GetClientContactsCompletedEventHandler GetClientContactsCompleted;
        
        /// <remarks/>
        public event GetClientsCompletedEventHandler GetClientsCompleted;
        
        /// <remarks/>
        public event GetCandidatesCompletedEventHandler GetCandidatesCompleted;
        
        /// <remarks/>
        public event GetCandidateDocumentTypesCompletedEventHandler GetCandidateDocumentTypesCompleted;
        
        /// <remarks/>
        public event GetContactDocumentTypesCompletedEventHandler GetContactDocumentTypesCompleted;
        
        /// <remarks/>
        public event GetJobDocumentTypesCompletedEventHandler GetJobDocumentTypesCompleted;
        
        /// <remarks/>
        public event GetJobOrderMatchListsCompletedEventHandler GetJobOrderMatchListsCompleted;
        
        /// <remarks/>
        public event GetClientContactListCompletedEventHandler GetClientContactListCompleted;
        
        /// <remarks/>
        public event GetCandidateNameFromIDCompletedEventHandler GetCandidateNameFromIDCompleted;
        
        /// <remarks/>
        public event GetContactNameFromIDCompletedEventHandler GetContactNameFromIDCompleted;
        
        /// <remarks/>
        public event JsonTestFunctionCompletedEventHandler JsonTestFunctionCompleted;
        
        /// <remarks/>
        public event GetZALDAZOSentEmailsCompletedEventHandler GetZALDAZOSentEmailsCompleted;
        
        /// <remarks/>
        public event GetZALDAZOEmailsToSendViaOutlookCompletedEventHandler GetZALDAZOEmailsToSendViaOutlookCompleted;
        
        /// <remarks/>
        public event UpdateZALDAZOSentEmailsCompletedEventHandler UpdateZALDAZOSentEmailsCompleted;
        
        /// <remarks/>
        public event UpdateOutlookSentOnZALDAZOEmailsCompletedEventHandler UpdateOutlookSentOnZALDAZOEmailsCompleted;
        
        /// <remarks/>
        public event UpdateZALDAZOCalendarOnExchangeCompletedEventHandler UpdateZALDAZOCalendarOnExchangeCompleted;
        
        /// <remarks/>
        public event UpdateOutlookSentOnZALDAZOMeetingRequestsCompletedEventHandler UpdateOutlookSentOnZALDAZOMeetingRequestsCompleted;
        
        /// <remarks/>
        public event UploadDocumentCompletedEventHandler UploadDocumentCompleted;
        
        /// <remarks/>
        public event GetMarketingSourcesCompletedEventHandler GetMarketingSourcesCompleted;
        
        /// <remarks/>
        public event GetEmploymentTypesCompletedEventHandler GetEmploymentTypesCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/VersionCheck", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string VersionCheck() {
            object[] results = this.Invoke("VersionCheck", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void VersionCheckAsync() {
            this.VersionCheckAsync(null);
        }
        
        /// <remarks/>
        public void VersionCheckAsync(object userState) {
            if ((this.VersionCheckOperationCompleted == null)) {
                this.VersionCheckOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVersionCheckOperationCompleted);
            }
            this.InvokeAsync("VersionCheck", new object[0], this.VersionCheckOperationCompleted, userState);
        }
        
        private void OnVersionCheckOperationCompleted(object arg) {
            if ((this.VersionCheckCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VersionCheckCompleted(this, new VersionCheckCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/AuthorizeUserNew", RequestElementName="AuthorizeUserNew", RequestNamespace="http://rentarel.com", ResponseElementName="AuthorizeUserNewResponse", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("AuthorizeUserNewResult")]
        public string AuthorizeUser(string username, string password, string addin_version, bool calendarAutoSync) {
            object[] results = this.Invoke("AuthorizeUser", new object[] {
                        username,
                        password,
                        addin_version,
                        calendarAutoSync});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AuthorizeUserAsync(string username, string password, string addin_version, bool calendarAutoSync) {
            this.AuthorizeUserAsync(username, password, addin_version, calendarAutoSync, null);
        }
        
        /// <remarks/>
        public void AuthorizeUserAsync(string username, string password, string addin_version, bool calendarAutoSync, object userState) {
            if ((this.AuthorizeUserOperationCompleted == null)) {
                this.AuthorizeUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAuthorizeUserOperationCompleted);
            }
            this.InvokeAsync("AuthorizeUser", new object[] {
                        username,
                        password,
                        addin_version,
                        calendarAutoSync}, this.AuthorizeUserOperationCompleted, userState);
        }
        
        private void OnAuthorizeUserOperationCompleted(object arg) {
            if ((this.AuthorizeUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AuthorizeUserCompleted(this, new AuthorizeUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/AuthorizeUser", RequestElementName="AuthorizeUser", RequestNamespace="http://rentarel.com", ResponseElementName="AuthorizeUserResponse", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.WebMethodAttribute(MessageName="AuthorizeUser1")]
        [return: System.Xml.Serialization.XmlElementAttribute("AuthorizeUserResult")]
        public string AuthorizeUser(string username, string password) {
            object[] results = this.Invoke("AuthorizeUser1", new object[] {
                        username,
                        password});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AuthorizeUser1Async(string username, string password) {
            this.AuthorizeUser1Async(username, password, null);
        }
        
        /// <remarks/>
        public void AuthorizeUser1Async(string username, string password, object userState) {
            if ((this.AuthorizeUser1OperationCompleted == null)) {
                this.AuthorizeUser1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnAuthorizeUser1OperationCompleted);
            }
            this.InvokeAsync("AuthorizeUser1", new object[] {
                        username,
                        password}, this.AuthorizeUser1OperationCompleted, userState);
        }
        
        private void OnAuthorizeUser1OperationCompleted(object arg) {
            if ((this.AuthorizeUser1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AuthorizeUser1Completed(this, new AuthorizeUser1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/SyncEmailNew", RequestElementName="SyncEmailNew", RequestNamespace="http://rentarel.com", ResponseElementName="SyncEmailNewResponse", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SyncEmailNewResult")]
        public string SyncEmail(int userid, bool sentItem, System.DateTime receivedDate, string receivedBy, string mailTo, string cc, string bcc, string body, string subject, int[] addToCandidateIDs, int[] addToContactIDs, string messageid) {
            object[] results = this.Invoke("SyncEmail", new object[] {
                        userid,
                        sentItem,
                        receivedDate,
                        receivedBy,
                        mailTo,
                        cc,
                        bcc,
                        body,
                        subject,
                        addToCandidateIDs,
                        addToContactIDs,
                        messageid});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SyncEmailAsync(int userid, bool sentItem, System.DateTime receivedDate, string receivedBy, string mailTo, string cc, string bcc, string body, string subject, int[] addToCandidateIDs, int[] addToContactIDs, string messageid) {
            this.SyncEmailAsync(userid, sentItem, receivedDate, receivedBy, mailTo, cc, bcc, body, subject, addToCandidateIDs, addToContactIDs, messageid, null);
        }

        /// <remarks/>
        public void SyncEmailAsync(int userid, bool sentItem, System.DateTime receivedDate, string receivedBy, string mailTo, string cc, string bcc, string body, string subject, int[] addToCandidateIDs, int[] addToContactIDs, string messageid, object userState) {
            if ((this.SyncEmailOperationCompleted == null)) {
                this.SyncEmailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSyncEmailOperationCompleted);
            }
            this.InvokeAsync("SyncEmail", new object[] {
                        userid,
                        sentItem,
                        receivedDate,
                        receivedBy,
                        mailTo,
                        cc,
                        bcc,
                        body,
                        subject,
                        addToCandidateIDs,
                        addToContactIDs,
                        messageid}, this.SyncEmailOperationCompleted, userState);
        }
        
        private void OnSyncEmailOperationCompleted(object arg) {
            if ((this.SyncEmailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SyncEmailCompleted(this, new SyncEmailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.WebMethodAttribute(MessageName="SyncEmail1")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/SyncEmail", RequestElementName="SyncEmail", RequestNamespace="http://rentarel.com", ResponseElementName="SyncEmailResponse", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SyncEmailResult")]
        public string SyncEmail(int userid, bool sentItem, System.DateTime receivedDate, string receivedBy, string mailTo, string cc, string bcc, string body, string subject, int[] addToCandidateIDs, int[] addToContactIDs) {
            object[] results = this.Invoke("SyncEmail1", new object[] {
                        userid,
                        sentItem,
                        receivedDate,
                        receivedBy,
                        mailTo,
                        cc,
                        bcc,
                        body,
                        subject,
                        addToCandidateIDs,
                        addToContactIDs});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SyncEmail1Async(int userid, bool sentItem, System.DateTime receivedDate, string receivedBy, string mailTo, string cc, string bcc, string body, string subject, int[] addToCandidateIDs, int[] addToContactIDs) {
            this.SyncEmail1Async(userid, sentItem, receivedDate, receivedBy, mailTo, cc, bcc, body, subject, addToCandidateIDs, addToContactIDs, null);
        }
        
        /// <remarks/>
        public void SyncEmail1Async(int userid, bool sentItem, System.DateTime receivedDate, string receivedBy, string mailTo, string cc, string bcc, string body, string subject, int[] addToCandidateIDs, int[] addToContactIDs, object userState) {
            if ((this.SyncEmail1OperationCompleted == null)) {
                this.SyncEmail1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnSyncEmail1OperationCompleted);
            }
            this.InvokeAsync("SyncEmail1", new object[] {
                        userid,
                        sentItem,
                        receivedDate,
                        receivedBy,
                        mailTo,
                        cc,
                        bcc,
                        body,
                        subject,
                        addToCandidateIDs,
                        addToContactIDs}, this.SyncEmail1OperationCompleted, userState);
        }
        
        private void OnSyncEmail1OperationCompleted(object arg) {
            if ((this.SyncEmail1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SyncEmail1Completed(this, new SyncEmail1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/SyncCalendarItem", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SyncCalendarItem(int userid, bool meetingReqSent, string messageid, string scheduleJSON) {
            object[] results = this.Invoke("SyncCalendarItem", new object[] {
                        userid,
                        meetingReqSent,
                        messageid,
                        scheduleJSON});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SyncCalendarItemAsync(int userid, bool meetingReqSent, string messageid, string scheduleJSON) {
            this.SyncCalendarItemAsync(userid, meetingReqSent, messageid, scheduleJSON, null);
        }
        
        /// <remarks/>
        public void SyncCalendarItemAsync(int userid, bool meetingReqSent, string messageid, string scheduleJSON, object userState) {
            if ((this.SyncCalendarItemOperationCompleted == null)) {
                this.SyncCalendarItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSyncCalendarItemOperationCompleted);
            }
            this.InvokeAsync("SyncCalendarItem", new object[] {
                        userid,
                        meetingReqSent,
                        messageid,
                        scheduleJSON}, this.SyncCalendarItemOperationCompleted, userState);
        }
        
        private void OnSyncCalendarItemOperationCompleted(object arg) {
            if ((this.SyncCalendarItemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SyncCalendarItemCompleted(this, new SyncCalendarItemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GenerateScheduleHashCodeStringOutlook", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GenerateScheduleHashCodeStringOutlook(int userid, string scheduleJSON) {
            object[] results = this.Invoke("GenerateScheduleHashCodeStringOutlook", new object[] {
                        userid,
                        scheduleJSON});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GenerateScheduleHashCodeStringOutlookAsync(int userid, string scheduleJSON) {
            this.GenerateScheduleHashCodeStringOutlookAsync(userid, scheduleJSON, null);
        }
        
        /// <remarks/>
        public void GenerateScheduleHashCodeStringOutlookAsync(int userid, string scheduleJSON, object userState) {
            if ((this.GenerateScheduleHashCodeStringOutlookOperationCompleted == null)) {
                this.GenerateScheduleHashCodeStringOutlookOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGenerateScheduleHashCodeStringOutlookOperationCompleted);
            }
            this.InvokeAsync("GenerateScheduleHashCodeStringOutlook", new object[] {
                        userid,
                        scheduleJSON}, this.GenerateScheduleHashCodeStringOutlookOperationCompleted, userState);
        }
        
        private void OnGenerateScheduleHashCodeStringOutlookOperationCompleted(object arg) {
            if ((this.GenerateScheduleHashCodeStringOutlookCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GenerateScheduleHashCodeStringOutlookCompleted(this, new GenerateScheduleHashCodeStringOutlookCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GenerateScheduleHashCodeStringZALDAZO", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GenerateScheduleHashCodeStringZALDAZO(int userid, string scheduleID) {
            object[] results = this.Invoke("GenerateScheduleHashCodeStringZALDAZO", new object[] {
                        userid,
                        scheduleID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GenerateScheduleHashCodeStringZALDAZOAsync(int userid, string scheduleID) {
            this.GenerateScheduleHashCodeStringZALDAZOAsync(userid, scheduleID, null);
        }
        
        /// <remarks/>
        public void GenerateScheduleHashCodeStringZALDAZOAsync(int userid, string scheduleID, object userState) {
            if ((this.GenerateScheduleHashCodeStringZALDAZOOperationCompleted == null)) {
                this.GenerateScheduleHashCodeStringZALDAZOOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGenerateScheduleHashCodeStringZALDAZOOperationCompleted);
            }
            this.InvokeAsync("GenerateScheduleHashCodeStringZALDAZO", new object[] {
                        userid,
                        scheduleID}, this.GenerateScheduleHashCodeStringZALDAZOOperationCompleted, userState);
        }
        
        private void OnGenerateScheduleHashCodeStringZALDAZOOperationCompleted(object arg) {
            if ((this.GenerateScheduleHashCodeStringZALDAZOCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GenerateScheduleHashCodeStringZALDAZOCompleted(this, new GenerateScheduleHashCodeStringZALDAZOCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/UpdateCalendarItem", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateCalendarItem(int userid, bool meetingReqSent, string scheduleJSON) {
            object[] results = this.Invoke("UpdateCalendarItem", new object[] {
                        userid,
                        meetingReqSent,
                        scheduleJSON});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateCalendarItemAsync(int userid, bool meetingReqSent, string scheduleJSON) {
            this.UpdateCalendarItemAsync(userid, meetingReqSent, scheduleJSON, null);
        }
        
        /// <remarks/>
        public void UpdateCalendarItemAsync(int userid, bool meetingReqSent, string scheduleJSON, object userState) {
            if ((this.UpdateCalendarItemOperationCompleted == null)) {
                this.UpdateCalendarItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateCalendarItemOperationCompleted);
            }
            this.InvokeAsync("UpdateCalendarItem", new object[] {
                        userid,
                        meetingReqSent,
                        scheduleJSON}, this.UpdateCalendarItemOperationCompleted, userState);
        }
        
        private void OnUpdateCalendarItemOperationCompleted(object arg) {
            if ((this.UpdateCalendarItemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateCalendarItemCompleted(this, new UpdateCalendarItemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/DeleteCalendarItem", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteCalendarItem(int userid, string scheduleid) {
            object[] results = this.Invoke("DeleteCalendarItem", new object[] {
                        userid,
                        scheduleid});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteCalendarItemAsync(int userid, string scheduleid) {
            this.DeleteCalendarItemAsync(userid, scheduleid, null);
        }
        
        /// <remarks/>
        public void DeleteCalendarItemAsync(int userid, string scheduleid, object userState) {
            if ((this.DeleteCalendarItemOperationCompleted == null)) {
                this.DeleteCalendarItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteCalendarItemOperationCompleted);
            }
            this.InvokeAsync("DeleteCalendarItem", new object[] {
                        userid,
                        scheduleid}, this.DeleteCalendarItemOperationCompleted, userState);
        }
        
        private void OnDeleteCalendarItemOperationCompleted(object arg) {
            if ((this.DeleteCalendarItemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteCalendarItemCompleted(this, new DeleteCalendarItemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetZALDAZOCalendarItems", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetZALDAZOCalendarItems(int userid, System.DateTime lastSyncDate) {
            object[] results = this.Invoke("GetZALDAZOCalendarItems", new object[] {
                        userid,
                        lastSyncDate});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetZALDAZOCalendarItemsAsync(int userid, System.DateTime lastSyncDate) {
            this.GetZALDAZOCalendarItemsAsync(userid, lastSyncDate, null);
        }
        
        /// <remarks/>
        public void GetZALDAZOCalendarItemsAsync(int userid, System.DateTime lastSyncDate, object userState) {
            if ((this.GetZALDAZOCalendarItemsOperationCompleted == null)) {
                this.GetZALDAZOCalendarItemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetZALDAZOCalendarItemsOperationCompleted);
            }
            this.InvokeAsync("GetZALDAZOCalendarItems", new object[] {
                        userid,
                        lastSyncDate}, this.GetZALDAZOCalendarItemsOperationCompleted, userState);
        }
        
        private void OnGetZALDAZOCalendarItemsOperationCompleted(object arg) {
            if ((this.GetZALDAZOCalendarItemsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetZALDAZOCalendarItemsCompleted(this, new GetZALDAZOCalendarItemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetZALDAZOMeetingRequestsToSendViaOutlook", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetZALDAZOMeetingRequestsToSendViaOutlook(int userid) {
            object[] results = this.Invoke("GetZALDAZOMeetingRequestsToSendViaOutlook", new object[] {
                        userid});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetZALDAZOMeetingRequestsToSendViaOutlookAsync(int userid) {
            this.GetZALDAZOMeetingRequestsToSendViaOutlookAsync(userid, null);
        }
        
        /// <remarks/>
        public void GetZALDAZOMeetingRequestsToSendViaOutlookAsync(int userid, object userState) {
            if ((this.GetZALDAZOMeetingRequestsToSendViaOutlookOperationCompleted == null)) {
                this.GetZALDAZOMeetingRequestsToSendViaOutlookOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetZALDAZOMeetingRequestsToSendViaOutlookOperationCompleted);
            }
            this.InvokeAsync("GetZALDAZOMeetingRequestsToSendViaOutlook", new object[] {
                        userid}, this.GetZALDAZOMeetingRequestsToSendViaOutlookOperationCompleted, userState);
        }
        
        private void OnGetZALDAZOMeetingRequestsToSendViaOutlookOperationCompleted(object arg) {
            if ((this.GetZALDAZOMeetingRequestsToSendViaOutlookCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetZALDAZOMeetingRequestsToSendViaOutlookCompleted(this, new GetZALDAZOMeetingRequestsToSendViaOutlookCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/CheckIfEmailExistsInZaldazo", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckIfEmailExistsInZaldazo(int userid, string email) {
            object[] results = this.Invoke("CheckIfEmailExistsInZaldazo", new object[] {
                        userid,
                        email});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void CheckIfEmailExistsInZaldazoAsync(int userid, string email) {
            this.CheckIfEmailExistsInZaldazoAsync(userid, email, null);
        }
        
        /// <remarks/>
        public void CheckIfEmailExistsInZaldazoAsync(int userid, string email, object userState) {
            if ((this.CheckIfEmailExistsInZaldazoOperationCompleted == null)) {
                this.CheckIfEmailExistsInZaldazoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckIfEmailExistsInZaldazoOperationCompleted);
            }
            this.InvokeAsync("CheckIfEmailExistsInZaldazo", new object[] {
                        userid,
                        email}, this.CheckIfEmailExistsInZaldazoOperationCompleted, userState);
        }
        
        private void OnCheckIfEmailExistsInZaldazoOperationCompleted(object arg) {
            if ((this.CheckIfEmailExistsInZaldazoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckIfEmailExistsInZaldazoCompleted(this, new CheckIfEmailExistsInZaldazoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/ParseEmailAttachment", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ParseEmailAttachment(int userid, int mailItemID, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] docImage, string docFileName) {
            object[] results = this.Invoke("ParseEmailAttachment", new object[] {
                        userid,
                        mailItemID,
                        docImage,
                        docFileName});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ParseEmailAttachmentAsync(int userid, int mailItemID, byte[] docImage, string docFileName) {
            this.ParseEmailAttachmentAsync(userid, mailItemID, docImage, docFileName, null);
        }
        
        /// <remarks/>
        public void ParseEmailAttachmentAsync(int userid, int mailItemID, byte[] docImage, string docFileName, object userState) {
            if ((this.ParseEmailAttachmentOperationCompleted == null)) {
                this.ParseEmailAttachmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnParseEmailAttachmentOperationCompleted);
            }
            this.InvokeAsync("ParseEmailAttachment", new object[] {
                        userid,
                        mailItemID,
                        docImage,
                        docFileName}, this.ParseEmailAttachmentOperationCompleted, userState);
        }
        
        private void OnParseEmailAttachmentOperationCompleted(object arg) {
            if ((this.ParseEmailAttachmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ParseEmailAttachmentCompleted(this, new ParseEmailAttachmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetCategoryForSender", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetCategoryForSender(int userid, string sender) {
            object[] results = this.Invoke("GetCategoryForSender", new object[] {
                        userid,
                        sender});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetCategoryForSenderAsync(int userid, string sender) {
            this.GetCategoryForSenderAsync(userid, sender, null);
        }
        
        /// <remarks/>
        public void GetCategoryForSenderAsync(int userid, string sender, object userState) {
            if ((this.GetCategoryForSenderOperationCompleted == null)) {
                this.GetCategoryForSenderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCategoryForSenderOperationCompleted);
            }
            this.InvokeAsync("GetCategoryForSender", new object[] {
                        userid,
                        sender}, this.GetCategoryForSenderOperationCompleted, userState);
        }
        
        private void OnGetCategoryForSenderOperationCompleted(object arg) {
            if ((this.GetCategoryForSenderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCategoryForSenderCompleted(this, new GetCategoryForSenderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetCategoryForSenders", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetCategoryForSenders(int userid, string[] senders) {
            object[] results = this.Invoke("GetCategoryForSenders", new object[] {
                        userid,
                        senders});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void GetCategoryForSendersAsync(int userid, string[] senders) {
            this.GetCategoryForSendersAsync(userid, senders, null);
        }
        
        /// <remarks/>
        public void GetCategoryForSendersAsync(int userid, string[] senders, object userState) {
            if ((this.GetCategoryForSendersOperationCompleted == null)) {
                this.GetCategoryForSendersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCategoryForSendersOperationCompleted);
            }
            this.InvokeAsync("GetCategoryForSenders", new object[] {
                        userid,
                        senders}, this.GetCategoryForSendersOperationCompleted, userState);
        }
        
        private void OnGetCategoryForSendersOperationCompleted(object arg) {
            if ((this.GetCategoryForSendersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCategoryForSendersCompleted(this, new GetCategoryForSendersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/ParseJobDaxtra", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ParseJobDaxtra([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] file, string fileExt, string filename, string userid, string csvContactList, int clientID, int employmentTypeID) {
            object[] results = this.Invoke("ParseJobDaxtra", new object[] {
                        file,
                        fileExt,
                        filename,
                        userid,
                        csvContactList,
                        clientID,
                        employmentTypeID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ParseJobDaxtraAsync(byte[] file, string fileExt, string filename, string userid, string csvContactList, int clientID, int employmentTypeID) {
            this.ParseJobDaxtraAsync(file, fileExt, filename, userid, csvContactList, clientID, employmentTypeID, null);
        }
        
        /// <remarks/>
        public void ParseJobDaxtraAsync(byte[] file, string fileExt, string filename, string userid, string csvContactList, int clientID, int employmentTypeID, object userState) {
            if ((this.ParseJobDaxtraOperationCompleted == null)) {
                this.ParseJobDaxtraOperationCompleted = new System.Threading.SendOrPostCallback(this.OnParseJobDaxtraOperationCompleted);
            }
            this.InvokeAsync("ParseJobDaxtra", new object[] {
                        file,
                        fileExt,
                        filename,
                        userid,
                        csvContactList,
                        clientID,
                        employmentTypeID}, this.ParseJobDaxtraOperationCompleted, userState);
        }
        
        private void OnParseJobDaxtraOperationCompleted(object arg) {
            if ((this.ParseJobDaxtraCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ParseJobDaxtraCompleted(this, new ParseJobDaxtraCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/ParseContactDaxtra", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ParseContactDaxtra([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] file, string fileExt, string userid, int attachToClientID) {
            object[] results = this.Invoke("ParseContactDaxtra", new object[] {
                        file,
                        fileExt,
                        userid,
                        attachToClientID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ParseContactDaxtraAsync(byte[] file, string fileExt, string userid, int attachToClientID) {
            this.ParseContactDaxtraAsync(file, fileExt, userid, attachToClientID, null);
        }
        
        /// <remarks/>
        public void ParseContactDaxtraAsync(byte[] file, string fileExt, string userid, int attachToClientID, object userState) {
            if ((this.ParseContactDaxtraOperationCompleted == null)) {
                this.ParseContactDaxtraOperationCompleted = new System.Threading.SendOrPostCallback(this.OnParseContactDaxtraOperationCompleted);
            }
            this.InvokeAsync("ParseContactDaxtra", new object[] {
                        file,
                        fileExt,
                        userid,
                        attachToClientID}, this.ParseContactDaxtraOperationCompleted, userState);
        }
        
        private void OnParseContactDaxtraOperationCompleted(object arg) {
            if ((this.ParseContactDaxtraCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ParseContactDaxtraCompleted(this, new ParseContactDaxtraCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/ParseResumeDaxtraNew", RequestElementName="ParseResumeDaxtraNew", RequestNamespace="http://rentarel.com", ResponseElementName="ParseResumeDaxtraNewResponse", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ParseResumeDaxtraNewResult")]
        public string ParseResumeDaxtra([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] file, string fileExt, string fileName, string userid, int attachToJobOrderID, int attachToHotListID, int attachToJobOrderMatchListID, int marketingSourceID) {
            object[] results = this.Invoke("ParseResumeDaxtra", new object[] {
                        file,
                        fileExt,
                        fileName,
                        userid,
                        attachToJobOrderID,
                        attachToHotListID,
                        attachToJobOrderMatchListID,
                        marketingSourceID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ParseResumeDaxtraAsync(byte[] file, string fileExt, string fileName, string userid, int attachToJobOrderID, int attachToHotListID, int attachToJobOrderMatchListID, int marketingSourceID) {
            this.ParseResumeDaxtraAsync(file, fileExt, fileName, userid, attachToJobOrderID, attachToHotListID, attachToJobOrderMatchListID, marketingSourceID, null);
        }
        
        /// <remarks/>
        public void ParseResumeDaxtraAsync(byte[] file, string fileExt, string fileName, string userid, int attachToJobOrderID, int attachToHotListID, int attachToJobOrderMatchListID, int marketingSourceID, object userState) {
            if ((this.ParseResumeDaxtraOperationCompleted == null)) {
                this.ParseResumeDaxtraOperationCompleted = new System.Threading.SendOrPostCallback(this.OnParseResumeDaxtraOperationCompleted);
            }
            this.InvokeAsync("ParseResumeDaxtra", new object[] {
                        file,
                        fileExt,
                        fileName,
                        userid,
                        attachToJobOrderID,
                        attachToHotListID,
                        attachToJobOrderMatchListID,
                        marketingSourceID}, this.ParseResumeDaxtraOperationCompleted, userState);
        }
        
        private void OnParseResumeDaxtraOperationCompleted(object arg) {
            if ((this.ParseResumeDaxtraCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ParseResumeDaxtraCompleted(this, new ParseResumeDaxtraCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/CreateNewJobOrderMatchList", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateNewJobOrderMatchList(int userid, int joborderid) {
            object[] results = this.Invoke("CreateNewJobOrderMatchList", new object[] {
                        userid,
                        joborderid});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateNewJobOrderMatchListAsync(int userid, int joborderid) {
            this.CreateNewJobOrderMatchListAsync(userid, joborderid, null);
        }
        
        /// <remarks/>
        public void CreateNewJobOrderMatchListAsync(int userid, int joborderid, object userState) {
            if ((this.CreateNewJobOrderMatchListOperationCompleted == null)) {
                this.CreateNewJobOrderMatchListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateNewJobOrderMatchListOperationCompleted);
            }
            this.InvokeAsync("CreateNewJobOrderMatchList", new object[] {
                        userid,
                        joborderid}, this.CreateNewJobOrderMatchListOperationCompleted, userState);
        }
        
        private void OnCreateNewJobOrderMatchListOperationCompleted(object arg) {
            if ((this.CreateNewJobOrderMatchListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateNewJobOrderMatchListCompleted(this, new CreateNewJobOrderMatchListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/ParseResumeDaxtra", RequestElementName="ParseResumeDaxtra", RequestNamespace="http://rentarel.com", ResponseElementName="ParseResumeDaxtraResponse", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.WebMethodAttribute(MessageName="ParseResumeDaxtra1")]
        [return: System.Xml.Serialization.XmlElementAttribute("ParseResumeDaxtraResult")]
        public string ParseResumeDaxtra([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] file, string fileExt, string fileName, string userid, int attachToJobOrderID, int attachToHotListID) {
            object[] results = this.Invoke("ParseResumeDaxtra1", new object[] {
                        file,
                        fileExt,
                        fileName,
                        userid,
                        attachToJobOrderID,
                        attachToHotListID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ParseResumeDaxtra1Async(byte[] file, string fileExt, string fileName, string userid, int attachToJobOrderID, int attachToHotListID) {
            this.ParseResumeDaxtra1Async(file, fileExt, fileName, userid, attachToJobOrderID, attachToHotListID, null);
        }
        
        /// <remarks/>
        public void ParseResumeDaxtra1Async(byte[] file, string fileExt, string fileName, string userid, int attachToJobOrderID, int attachToHotListID, object userState) {
            if ((this.ParseResumeDaxtra1OperationCompleted == null)) {
                this.ParseResumeDaxtra1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnParseResumeDaxtra1OperationCompleted);
            }
            this.InvokeAsync("ParseResumeDaxtra1", new object[] {
                        file,
                        fileExt,
                        fileName,
                        userid,
                        attachToJobOrderID,
                        attachToHotListID}, this.ParseResumeDaxtra1OperationCompleted, userState);
        }
        
        private void OnParseResumeDaxtra1OperationCompleted(object arg) {
            if ((this.ParseResumeDaxtra1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ParseResumeDaxtra1Completed(this, new ParseResumeDaxtra1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/TupleTest", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")]
        public string[][] TupleTest(int userid, string searchString) {
            object[] results = this.Invoke("TupleTest", new object[] {
                        userid,
                        searchString});
            return ((string[][])(results[0]));
        }
        
        /// <remarks/>
        public void TupleTestAsync(int userid, string searchString) {
            this.TupleTestAsync(userid, searchString, null);
        }
        
        /// <remarks/>
        public void TupleTestAsync(int userid, string searchString, object userState) {
            if ((this.TupleTestOperationCompleted == null)) {
                this.TupleTestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTupleTestOperationCompleted);
            }
            this.InvokeAsync("TupleTest", new object[] {
                        userid,
                        searchString}, this.TupleTestOperationCompleted, userState);
        }
        
        private void OnTupleTestOperationCompleted(object arg) {
            if ((this.TupleTestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TupleTestCompleted(this, new TupleTestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetJobOrders", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        public string[][] GetJobOrders(int userid, string searchString) {
            object[] results = this.Invoke("GetJobOrders", new object[] {
                        userid,
                        searchString});
            return ((string[][])(results[0]));
        }
        
        /// <remarks/>
        public void GetJobOrdersAsync(int userid, string searchString) {
            this.GetJobOrdersAsync(userid, searchString, null);
        }
        
        /// <remarks/>
        public void GetJobOrdersAsync(int userid, string searchString, object userState) {
            if ((this.GetJobOrdersOperationCompleted == null)) {
                this.GetJobOrdersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetJobOrdersOperationCompleted);
            }
            this.InvokeAsync("GetJobOrders", new object[] {
                        userid,
                        searchString}, this.GetJobOrdersOperationCompleted, userState);
        }
        
        private void OnGetJobOrdersOperationCompleted(object arg) {
            if ((this.GetJobOrdersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetJobOrdersCompleted(this, new GetJobOrdersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetHotlists", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")]
        public string[][] GetHotlists(int userid, string searchString) {
            object[] results = this.Invoke("GetHotlists", new object[] {
                        userid,
                        searchString});
            return ((string[][])(results[0]));
        }
        
        /// <remarks/>
        public void GetHotlistsAsync(int userid, string searchString) {
            this.GetHotlistsAsync(userid, searchString, null);
        }
        
        /// <remarks/>
        public void GetHotlistsAsync(int userid, string searchString, object userState) {
            if ((this.GetHotlistsOperationCompleted == null)) {
                this.GetHotlistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetHotlistsOperationCompleted);
            }
            this.InvokeAsync("GetHotlists", new object[] {
                        userid,
                        searchString}, this.GetHotlistsOperationCompleted, userState);
        }
        
        private void OnGetHotlistsOperationCompleted(object arg) {
            if ((this.GetHotlistsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetHotlistsCompleted(this, new GetHotlistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetClientContacts", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")]
        public string[][] GetClientContacts(int userid, string searchString) {
            object[] results = this.Invoke("GetClientContacts", new object[] {
                        userid,
                        searchString});
            return ((string[][])(results[0]));
        }
        
        /// <remarks/>
        public void GetClientContactsAsync(int userid, string searchString) {
            this.GetClientContactsAsync(userid, searchString, null);
        }
        
        /// <remarks/>
        public void GetClientContactsAsync(int userid, string searchString, object userState) {
            if ((this.GetClientContactsOperationCompleted == null)) {
                this.GetClientContactsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClientContactsOperationCompleted);
            }
            this.InvokeAsync("GetClientContacts", new object[] {
                        userid,
                        searchString}, this.GetClientContactsOperationCompleted, userState);
        }
        
        private void OnGetClientContactsOperationCompleted(object arg) {
            if ((this.GetClientContactsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClientContactsCompleted(this, new GetClientContactsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetClients", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")]
        public string[][] GetClients(int userid, string searchString) {
            object[] results = this.Invoke("GetClients", new object[] {
                        userid,
                        searchString});
            return ((string[][])(results[0]));
        }
        
        /// <remarks/>
        public void GetClientsAsync(int userid, string searchString) {
            this.GetClientsAsync(userid, searchString, null);
        }
        
        /// <remarks/>
        public void GetClientsAsync(int userid, string searchString, object userState) {
            if ((this.GetClientsOperationCompleted == null)) {
                this.GetClientsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClientsOperationCompleted);
            }
            this.InvokeAsync("GetClients", new object[] {
                        userid,
                        searchString}, this.GetClientsOperationCompleted, userState);
        }
        
        private void OnGetClientsOperationCompleted(object arg) {
            if ((this.GetClientsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClientsCompleted(this, new GetClientsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetCandidates", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        public string[][] GetCandidates(int userid, string searchString) {
            object[] results = this.Invoke("GetCandidates", new object[] {
                        userid,
                        searchString});
            return ((string[][])(results[0]));
        }
        
        /// <remarks/>
        public void GetCandidatesAsync(int userid, string searchString) {
            this.GetCandidatesAsync(userid, searchString, null);
        }
        
        /// <remarks/>
        public void GetCandidatesAsync(int userid, string searchString, object userState) {
            if ((this.GetCandidatesOperationCompleted == null)) {
                this.GetCandidatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCandidatesOperationCompleted);
            }
            this.InvokeAsync("GetCandidates", new object[] {
                        userid,
                        searchString}, this.GetCandidatesOperationCompleted, userState);
        }
        
        private void OnGetCandidatesOperationCompleted(object arg) {
            if ((this.GetCandidatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCandidatesCompleted(this, new GetCandidatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetCandidateDocumentTypes", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")]
        public string[][] GetCandidateDocumentTypes(int userid) {
            object[] results = this.Invoke("GetCandidateDocumentTypes", new object[] {
                        userid});
            return ((string[][])(results[0]));
        }
        
        /// <remarks/>
        public void GetCandidateDocumentTypesAsync(int userid) {
            this.GetCandidateDocumentTypesAsync(userid, null);
        }
        
        /// <remarks/>
        public void GetCandidateDocumentTypesAsync(int userid, object userState) {
            if ((this.GetCandidateDocumentTypesOperationCompleted == null)) {
                this.GetCandidateDocumentTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCandidateDocumentTypesOperationCompleted);
            }
            this.InvokeAsync("GetCandidateDocumentTypes", new object[] {
                        userid}, this.GetCandidateDocumentTypesOperationCompleted, userState);
        }
        
        private void OnGetCandidateDocumentTypesOperationCompleted(object arg) {
            if ((this.GetCandidateDocumentTypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCandidateDocumentTypesCompleted(this, new GetCandidateDocumentTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetContactDocumentTypes", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")]
        public string[][] GetContactDocumentTypes(int userid) {
            object[] results = this.Invoke("GetContactDocumentTypes", new object[] {
                        userid});
            return ((string[][])(results[0]));
        }
        
        /// <remarks/>
        public void GetContactDocumentTypesAsync(int userid) {
            this.GetContactDocumentTypesAsync(userid, null);
        }
        
        /// <remarks/>
        public void GetContactDocumentTypesAsync(int userid, object userState) {
            if ((this.GetContactDocumentTypesOperationCompleted == null)) {
                this.GetContactDocumentTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetContactDocumentTypesOperationCompleted);
            }
            this.InvokeAsync("GetContactDocumentTypes", new object[] {
                        userid}, this.GetContactDocumentTypesOperationCompleted, userState);
        }
        
        private void OnGetContactDocumentTypesOperationCompleted(object arg) {
            if ((this.GetContactDocumentTypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetContactDocumentTypesCompleted(this, new GetContactDocumentTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetJobDocumentTypes", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        public string[][] GetJobDocumentTypes(int userid) {
            object[] results = this.Invoke("GetJobDocumentTypes", new object[] {
                        userid});
            return ((string[][])(results[0]));
        }
        
        /// <remarks/>
        public void GetJobDocumentTypesAsync(int userid) {
            this.GetJobDocumentTypesAsync(userid, null);
        }
        
        /// <remarks/>
        public void GetJobDocumentTypesAsync(int userid, object userState) {
            if ((this.GetJobDocumentTypesOperationCompleted == null)) {
                this.GetJobDocumentTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetJobDocumentTypesOperationCompleted);
            }
            this.InvokeAsync("GetJobDocumentTypes", new object[] {
                        userid}, this.GetJobDocumentTypesOperationCompleted, userState);
        }
        
        private void OnGetJobDocumentTypesOperationCompleted(object arg) {
            if ((this.GetJobDocumentTypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetJobDocumentTypesCompleted(this, new GetJobDocumentTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetJobOrderMatchLists", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")]
        public string[][] GetJobOrderMatchLists(int userid, int jobid) {
            object[] results = this.Invoke("GetJobOrderMatchLists", new object[] {
                        userid,
                        jobid});
            return ((string[][])(results[0]));
        }
        
        /// <remarks/>
        public void GetJobOrderMatchListsAsync(int userid, int jobid) {
            this.GetJobOrderMatchListsAsync(userid, jobid, null);
        }
        
        /// <remarks/>
        public void GetJobOrderMatchListsAsync(int userid, int jobid, object userState) {
            if ((this.GetJobOrderMatchListsOperationCompleted == null)) {
                this.GetJobOrderMatchListsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetJobOrderMatchListsOperationCompleted);
            }
            this.InvokeAsync("GetJobOrderMatchLists", new object[] {
                        userid,
                        jobid}, this.GetJobOrderMatchListsOperationCompleted, userState);
        }
        
        private void OnGetJobOrderMatchListsOperationCompleted(object arg) {
            if ((this.GetJobOrderMatchListsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetJobOrderMatchListsCompleted(this, new GetJobOrderMatchListsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetClientContactList", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")]
        public string[][] GetClientContactList(int userid, int clientid) {
            object[] results = this.Invoke("GetClientContactList", new object[] {
                        userid,
                        clientid});
            return ((string[][])(results[0]));
        }
        
        /// <remarks/>
        public void GetClientContactListAsync(int userid, int clientid) {
            this.GetClientContactListAsync(userid, clientid, null);
        }
        
        /// <remarks/>
        public void GetClientContactListAsync(int userid, int clientid, object userState) {
            if ((this.GetClientContactListOperationCompleted == null)) {
                this.GetClientContactListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClientContactListOperationCompleted);
            }
            this.InvokeAsync("GetClientContactList", new object[] {
                        userid,
                        clientid}, this.GetClientContactListOperationCompleted, userState);
        }
        
        private void OnGetClientContactListOperationCompleted(object arg) {
            if ((this.GetClientContactListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClientContactListCompleted(this, new GetClientContactListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetCandidateNameFromID", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetCandidateNameFromID(int userid, int candid) {
            object[] results = this.Invoke("GetCandidateNameFromID", new object[] {
                        userid,
                        candid});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetCandidateNameFromIDAsync(int userid, int candid) {
            this.GetCandidateNameFromIDAsync(userid, candid, null);
        }
        
        /// <remarks/>
        public void GetCandidateNameFromIDAsync(int userid, int candid, object userState) {
            if ((this.GetCandidateNameFromIDOperationCompleted == null)) {
                this.GetCandidateNameFromIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCandidateNameFromIDOperationCompleted);
            }
            this.InvokeAsync("GetCandidateNameFromID", new object[] {
                        userid,
                        candid}, this.GetCandidateNameFromIDOperationCompleted, userState);
        }
        
        private void OnGetCandidateNameFromIDOperationCompleted(object arg) {
            if ((this.GetCandidateNameFromIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCandidateNameFromIDCompleted(this, new GetCandidateNameFromIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetContactNameFromID", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetContactNameFromID(int userid, int contactid) {
            object[] results = this.Invoke("GetContactNameFromID", new object[] {
                        userid,
                        contactid});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetContactNameFromIDAsync(int userid, int contactid) {
            this.GetContactNameFromIDAsync(userid, contactid, null);
        }
        
        /// <remarks/>
        public void GetContactNameFromIDAsync(int userid, int contactid, object userState) {
            if ((this.GetContactNameFromIDOperationCompleted == null)) {
                this.GetContactNameFromIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetContactNameFromIDOperationCompleted);
            }
            this.InvokeAsync("GetContactNameFromID", new object[] {
                        userid,
                        contactid}, this.GetContactNameFromIDOperationCompleted, userState);
        }
        
        private void OnGetContactNameFromIDOperationCompleted(object arg) {
            if ((this.GetContactNameFromIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetContactNameFromIDCompleted(this, new GetContactNameFromIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/JsonTestFunction", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string JsonTestFunction() {
            object[] results = this.Invoke("JsonTestFunction", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void JsonTestFunctionAsync() {
            this.JsonTestFunctionAsync(null);
        }
        
        /// <remarks/>
        public void JsonTestFunctionAsync(object userState) {
            if ((this.JsonTestFunctionOperationCompleted == null)) {
                this.JsonTestFunctionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnJsonTestFunctionOperationCompleted);
            }
            this.InvokeAsync("JsonTestFunction", new object[0], this.JsonTestFunctionOperationCompleted, userState);
        }
        
        private void OnJsonTestFunctionOperationCompleted(object arg) {
            if ((this.JsonTestFunctionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.JsonTestFunctionCompleted(this, new JsonTestFunctionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetZALDAZOSentEmails", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetZALDAZOSentEmails(int userid) {
            object[] results = this.Invoke("GetZALDAZOSentEmails", new object[] {
                        userid});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetZALDAZOSentEmailsAsync(int userid) {
            this.GetZALDAZOSentEmailsAsync(userid, null);
        }
        
        /// <remarks/>
        public void GetZALDAZOSentEmailsAsync(int userid, object userState) {
            if ((this.GetZALDAZOSentEmailsOperationCompleted == null)) {
                this.GetZALDAZOSentEmailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetZALDAZOSentEmailsOperationCompleted);
            }
            this.InvokeAsync("GetZALDAZOSentEmails", new object[] {
                        userid}, this.GetZALDAZOSentEmailsOperationCompleted, userState);
        }
        
        private void OnGetZALDAZOSentEmailsOperationCompleted(object arg) {
            if ((this.GetZALDAZOSentEmailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetZALDAZOSentEmailsCompleted(this, new GetZALDAZOSentEmailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetZALDAZOEmailsToSendViaOutlook", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetZALDAZOEmailsToSendViaOutlook(int userid) {
            object[] results = this.Invoke("GetZALDAZOEmailsToSendViaOutlook", new object[] {
                        userid});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetZALDAZOEmailsToSendViaOutlookAsync(int userid) {
            this.GetZALDAZOEmailsToSendViaOutlookAsync(userid, null);
        }
        
        /// <remarks/>
        public void GetZALDAZOEmailsToSendViaOutlookAsync(int userid, object userState) {
            if ((this.GetZALDAZOEmailsToSendViaOutlookOperationCompleted == null)) {
                this.GetZALDAZOEmailsToSendViaOutlookOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetZALDAZOEmailsToSendViaOutlookOperationCompleted);
            }
            this.InvokeAsync("GetZALDAZOEmailsToSendViaOutlook", new object[] {
                        userid}, this.GetZALDAZOEmailsToSendViaOutlookOperationCompleted, userState);
        }
        
        private void OnGetZALDAZOEmailsToSendViaOutlookOperationCompleted(object arg) {
            if ((this.GetZALDAZOEmailsToSendViaOutlookCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetZALDAZOEmailsToSendViaOutlookCompleted(this, new GetZALDAZOEmailsToSendViaOutlookCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/UpdateZALDAZOSentEmails", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateZALDAZOSentEmails(int[] mailItemIDList) {
            object[] results = this.Invoke("UpdateZALDAZOSentEmails", new object[] {
                        mailItemIDList});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateZALDAZOSentEmailsAsync(int[] mailItemIDList) {
            this.UpdateZALDAZOSentEmailsAsync(mailItemIDList, null);
        }
        
        /// <remarks/>
        public void UpdateZALDAZOSentEmailsAsync(int[] mailItemIDList, object userState) {
            if ((this.UpdateZALDAZOSentEmailsOperationCompleted == null)) {
                this.UpdateZALDAZOSentEmailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateZALDAZOSentEmailsOperationCompleted);
            }
            this.InvokeAsync("UpdateZALDAZOSentEmails", new object[] {
                        mailItemIDList}, this.UpdateZALDAZOSentEmailsOperationCompleted, userState);
        }
        
        private void OnUpdateZALDAZOSentEmailsOperationCompleted(object arg) {
            if ((this.UpdateZALDAZOSentEmailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateZALDAZOSentEmailsCompleted(this, new UpdateZALDAZOSentEmailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/UpdateOutlookSentOnZALDAZOEmails", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateOutlookSentOnZALDAZOEmails(int[] mailItemIDList) {
            object[] results = this.Invoke("UpdateOutlookSentOnZALDAZOEmails", new object[] {
                        mailItemIDList});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateOutlookSentOnZALDAZOEmailsAsync(int[] mailItemIDList) {
            this.UpdateOutlookSentOnZALDAZOEmailsAsync(mailItemIDList, null);
        }
        
        /// <remarks/>
        public void UpdateOutlookSentOnZALDAZOEmailsAsync(int[] mailItemIDList, object userState) {
            if ((this.UpdateOutlookSentOnZALDAZOEmailsOperationCompleted == null)) {
                this.UpdateOutlookSentOnZALDAZOEmailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateOutlookSentOnZALDAZOEmailsOperationCompleted);
            }
            this.InvokeAsync("UpdateOutlookSentOnZALDAZOEmails", new object[] {
                        mailItemIDList}, this.UpdateOutlookSentOnZALDAZOEmailsOperationCompleted, userState);
        }
        
        private void OnUpdateOutlookSentOnZALDAZOEmailsOperationCompleted(object arg) {
            if ((this.UpdateOutlookSentOnZALDAZOEmailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateOutlookSentOnZALDAZOEmailsCompleted(this, new UpdateOutlookSentOnZALDAZOEmailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/UpdateZALDAZOCalendarOnExchange", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateZALDAZOCalendarOnExchange(string scheduleList) {
            object[] results = this.Invoke("UpdateZALDAZOCalendarOnExchange", new object[] {
                        scheduleList});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateZALDAZOCalendarOnExchangeAsync(string scheduleList) {
            this.UpdateZALDAZOCalendarOnExchangeAsync(scheduleList, null);
        }
        
        /// <remarks/>
        public void UpdateZALDAZOCalendarOnExchangeAsync(string scheduleList, object userState) {
            if ((this.UpdateZALDAZOCalendarOnExchangeOperationCompleted == null)) {
                this.UpdateZALDAZOCalendarOnExchangeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateZALDAZOCalendarOnExchangeOperationCompleted);
            }
            this.InvokeAsync("UpdateZALDAZOCalendarOnExchange", new object[] {
                        scheduleList}, this.UpdateZALDAZOCalendarOnExchangeOperationCompleted, userState);
        }
        
        private void OnUpdateZALDAZOCalendarOnExchangeOperationCompleted(object arg) {
            if ((this.UpdateZALDAZOCalendarOnExchangeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateZALDAZOCalendarOnExchangeCompleted(this, new UpdateZALDAZOCalendarOnExchangeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/UpdateOutlookSentOnZALDAZOMeetingRequests", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateOutlookSentOnZALDAZOMeetingRequests(string scheduleList) {
            object[] results = this.Invoke("UpdateOutlookSentOnZALDAZOMeetingRequests", new object[] {
                        scheduleList});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateOutlookSentOnZALDAZOMeetingRequestsAsync(string scheduleList) {
            this.UpdateOutlookSentOnZALDAZOMeetingRequestsAsync(scheduleList, null);
        }
        
        /// <remarks/>
        public void UpdateOutlookSentOnZALDAZOMeetingRequestsAsync(string scheduleList, object userState) {
            if ((this.UpdateOutlookSentOnZALDAZOMeetingRequestsOperationCompleted == null)) {
                this.UpdateOutlookSentOnZALDAZOMeetingRequestsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateOutlookSentOnZALDAZOMeetingRequestsOperationCompleted);
            }
            this.InvokeAsync("UpdateOutlookSentOnZALDAZOMeetingRequests", new object[] {
                        scheduleList}, this.UpdateOutlookSentOnZALDAZOMeetingRequestsOperationCompleted, userState);
        }
        
        private void OnUpdateOutlookSentOnZALDAZOMeetingRequestsOperationCompleted(object arg) {
            if ((this.UpdateOutlookSentOnZALDAZOMeetingRequestsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateOutlookSentOnZALDAZOMeetingRequestsCompleted(this, new UpdateOutlookSentOnZALDAZOMeetingRequestsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/UploadDocument", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UploadDocument(int userid, string Candidate_ID, string Contact_ID, string Job_ID, string documenttypeid, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] file, string fileExt, string fileName) {
            object[] results = this.Invoke("UploadDocument", new object[] {
                        userid,
                        Candidate_ID,
                        Contact_ID,
                        Job_ID,
                        documenttypeid,
                        file,
                        fileExt,
                        fileName});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UploadDocumentAsync(int userid, string Candidate_ID, string Contact_ID, string Job_ID, string documenttypeid, byte[] file, string fileExt, string fileName) {
            this.UploadDocumentAsync(userid, Candidate_ID, Contact_ID, Job_ID, documenttypeid, file, fileExt, fileName, null);
        }
        
        /// <remarks/>
        public void UploadDocumentAsync(int userid, string Candidate_ID, string Contact_ID, string Job_ID, string documenttypeid, byte[] file, string fileExt, string fileName, object userState) {
            if ((this.UploadDocumentOperationCompleted == null)) {
                this.UploadDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadDocumentOperationCompleted);
            }
            this.InvokeAsync("UploadDocument", new object[] {
                        userid,
                        Candidate_ID,
                        Contact_ID,
                        Job_ID,
                        documenttypeid,
                        file,
                        fileExt,
                        fileName}, this.UploadDocumentOperationCompleted, userState);
        }
        
        private void OnUploadDocumentOperationCompleted(object arg) {
            if ((this.UploadDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadDocumentCompleted(this, new UploadDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetMarketingSources", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")]
        public string[][] GetMarketingSources(int userid) {
            object[] results = this.Invoke("GetMarketingSources", new object[] {
                        userid});
            return ((string[][])(results[0]));
        }
        
        /// <remarks/>
        public void GetMarketingSourcesAsync(int userid) {
            this.GetMarketingSourcesAsync(userid, null);
        }
        
        /// <remarks/>
        public void GetMarketingSourcesAsync(int userid, object userState) {
            if ((this.GetMarketingSourcesOperationCompleted == null)) {
                this.GetMarketingSourcesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMarketingSourcesOperationCompleted);
            }
            this.InvokeAsync("GetMarketingSources", new object[] {
                        userid}, this.GetMarketingSourcesOperationCompleted, userState);
        }
        
        private void OnGetMarketingSourcesOperationCompleted(object arg) {
            if ((this.GetMarketingSourcesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMarketingSourcesCompleted(this, new GetMarketingSourcesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://rentarel.com/GetEmploymentTypes", RequestNamespace="http://rentarel.com", ResponseNamespace="http://rentarel.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")]
        public string[][] GetEmploymentTypes(int userid) {
            object[] results = this.Invoke("GetEmploymentTypes", new object[] {
                        userid});
            return ((string[][])(results[0]));
        }
        
        /// <remarks/>
        public void GetEmploymentTypesAsync(int userid) {
            this.GetEmploymentTypesAsync(userid, null);
        }
        
        /// <remarks/>
        public void GetEmploymentTypesAsync(int userid, object userState) {
            if ((this.GetEmploymentTypesOperationCompleted == null)) {
                this.GetEmploymentTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetEmploymentTypesOperationCompleted);
            }
            this.InvokeAsync("GetEmploymentTypes", new object[] {
                        userid}, this.GetEmploymentTypesOperationCompleted, userState);
        }
        
        private void OnGetEmploymentTypesOperationCompleted(object arg) {
            if ((this.GetEmploymentTypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetEmploymentTypesCompleted(this, new GetEmploymentTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void VersionCheckCompletedEventHandler(object sender, VersionCheckCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class VersionCheckCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal VersionCheckCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void AuthorizeUserCompletedEventHandler(object sender, AuthorizeUserCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AuthorizeUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AuthorizeUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void AuthorizeUser1CompletedEventHandler(object sender, AuthorizeUser1CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AuthorizeUser1CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AuthorizeUser1CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void SyncEmailCompletedEventHandler(object sender, SyncEmailCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SyncEmailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SyncEmailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void SyncEmail1CompletedEventHandler(object sender, SyncEmail1CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SyncEmail1CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SyncEmail1CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void SyncCalendarItemCompletedEventHandler(object sender, SyncCalendarItemCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SyncCalendarItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SyncCalendarItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GenerateScheduleHashCodeStringOutlookCompletedEventHandler(object sender, GenerateScheduleHashCodeStringOutlookCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GenerateScheduleHashCodeStringOutlookCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GenerateScheduleHashCodeStringOutlookCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GenerateScheduleHashCodeStringZALDAZOCompletedEventHandler(object sender, GenerateScheduleHashCodeStringZALDAZOCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GenerateScheduleHashCodeStringZALDAZOCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GenerateScheduleHashCodeStringZALDAZOCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void UpdateCalendarItemCompletedEventHandler(object sender, UpdateCalendarItemCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UpdateCalendarItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UpdateCalendarItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void DeleteCalendarItemCompletedEventHandler(object sender, DeleteCalendarItemCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DeleteCalendarItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DeleteCalendarItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetZALDAZOCalendarItemsCompletedEventHandler(object sender, GetZALDAZOCalendarItemsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetZALDAZOCalendarItemsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetZALDAZOCalendarItemsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetZALDAZOMeetingRequestsToSendViaOutlookCompletedEventHandler(object sender, GetZALDAZOMeetingRequestsToSendViaOutlookCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetZALDAZOMeetingRequestsToSendViaOutlookCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetZALDAZOMeetingRequestsToSendViaOutlookCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void CheckIfEmailExistsInZaldazoCompletedEventHandler(object sender, CheckIfEmailExistsInZaldazoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckIfEmailExistsInZaldazoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckIfEmailExistsInZaldazoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void ParseEmailAttachmentCompletedEventHandler(object sender, ParseEmailAttachmentCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ParseEmailAttachmentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ParseEmailAttachmentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetCategoryForSenderCompletedEventHandler(object sender, GetCategoryForSenderCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCategoryForSenderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCategoryForSenderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetCategoryForSendersCompletedEventHandler(object sender, GetCategoryForSendersCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCategoryForSendersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCategoryForSendersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void ParseJobDaxtraCompletedEventHandler(object sender, ParseJobDaxtraCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ParseJobDaxtraCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ParseJobDaxtraCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void ParseContactDaxtraCompletedEventHandler(object sender, ParseContactDaxtraCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ParseContactDaxtraCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ParseContactDaxtraCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void ParseResumeDaxtraCompletedEventHandler(object sender, ParseResumeDaxtraCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ParseResumeDaxtraCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ParseResumeDaxtraCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void CreateNewJobOrderMatchListCompletedEventHandler(object sender, CreateNewJobOrderMatchListCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CreateNewJobOrderMatchListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CreateNewJobOrderMatchListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void ParseResumeDaxtra1CompletedEventHandler(object sender, ParseResumeDaxtra1CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ParseResumeDaxtra1CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ParseResumeDaxtra1CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void TupleTestCompletedEventHandler(object sender, TupleTestCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TupleTestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal TupleTestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[][] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[][])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetJobOrdersCompletedEventHandler(object sender, GetJobOrdersCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetJobOrdersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetJobOrdersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[][] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[][])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetHotlistsCompletedEventHandler(object sender, GetHotlistsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetHotlistsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetHotlistsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[][] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[][])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetClientContactsCompletedEventHandler(object sender, GetClientContactsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetClientContactsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetClientContactsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[][] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[][])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetClientsCompletedEventHandler(object sender, GetClientsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetClientsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetClientsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[][] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[][])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetCandidatesCompletedEventHandler(object sender, GetCandidatesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCandidatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCandidatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[][] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[][])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetCandidateDocumentTypesCompletedEventHandler(object sender, GetCandidateDocumentTypesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCandidateDocumentTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCandidateDocumentTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[][] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[][])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetContactDocumentTypesCompletedEventHandler(object sender, GetContactDocumentTypesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetContactDocumentTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetContactDocumentTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[][] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[][])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetJobDocumentTypesCompletedEventHandler(object sender, GetJobDocumentTypesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetJobDocumentTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetJobDocumentTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[][] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[][])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetJobOrderMatchListsCompletedEventHandler(object sender, GetJobOrderMatchListsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetJobOrderMatchListsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetJobOrderMatchListsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[][] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[][])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetClientContactListCompletedEventHandler(object sender, GetClientContactListCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetClientContactListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetClientContactListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[][] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[][])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetCandidateNameFromIDCompletedEventHandler(object sender, GetCandidateNameFromIDCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCandidateNameFromIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCandidateNameFromIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetContactNameFromIDCompletedEventHandler(object sender, GetContactNameFromIDCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetContactNameFromIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetContactNameFromIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void JsonTestFunctionCompletedEventHandler(object sender, JsonTestFunctionCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class JsonTestFunctionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal JsonTestFunctionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetZALDAZOSentEmailsCompletedEventHandler(object sender, GetZALDAZOSentEmailsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetZALDAZOSentEmailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetZALDAZOSentEmailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetZALDAZOEmailsToSendViaOutlookCompletedEventHandler(object sender, GetZALDAZOEmailsToSendViaOutlookCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetZALDAZOEmailsToSendViaOutlookCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetZALDAZOEmailsToSendViaOutlookCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void UpdateZALDAZOSentEmailsCompletedEventHandler(object sender, UpdateZALDAZOSentEmailsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UpdateZALDAZOSentEmailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UpdateZALDAZOSentEmailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void UpdateOutlookSentOnZALDAZOEmailsCompletedEventHandler(object sender, UpdateOutlookSentOnZALDAZOEmailsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UpdateOutlookSentOnZALDAZOEmailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UpdateOutlookSentOnZALDAZOEmailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void UpdateZALDAZOCalendarOnExchangeCompletedEventHandler(object sender, UpdateZALDAZOCalendarOnExchangeCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UpdateZALDAZOCalendarOnExchangeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UpdateZALDAZOCalendarOnExchangeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void UpdateOutlookSentOnZALDAZOMeetingRequestsCompletedEventHandler(object sender, UpdateOutlookSentOnZALDAZOMeetingRequestsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UpdateOutlookSentOnZALDAZOMeetingRequestsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UpdateOutlookSentOnZALDAZOMeetingRequestsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void UploadDocumentCompletedEventHandler(object sender, UploadDocumentCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UploadDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetMarketingSourcesCompletedEventHandler(object sender, GetMarketingSourcesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetMarketingSourcesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetMarketingSourcesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[][] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[][])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetEmploymentTypesCompletedEventHandler(object sender, GetEmploymentTypesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetEmploymentTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetEmploymentTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[][] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[][])(this.results[0]));
            }
        }
    }
}
