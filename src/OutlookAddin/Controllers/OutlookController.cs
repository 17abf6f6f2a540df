using System;
using System.Collections.Generic;
using System.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;
using Redemption;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Office.Tools;


namespace Rentarel.ZALDAZO.OutlookAddin
{
    #region OutlookController Class

    /// <summary>
    /// OutlookController Class
    /// </summary> 
    public static partial class OutlookController
    {
        /// <summary>
        /// Calls Redemption util to categorize emails based on senders and internal MSO calls
        /// </summary> 
        public static void RDOCategorizeEmail(Redemption.RDOMail mail)
        {
            if (mail != null)
            {
                Redemption.RDOSession RDOSession = null;
                RDOUserProperty prop = null;
                RDOUserProperties userProperties = null;

                try
                {

                    RDOSession = new Redemption.RDOSession()
                    {
                        MAPIOBJECT = Globals.ThisAddIn.MAPIObject
                    };
                    MSOServiceAccess serv = new MSOServiceAccess();

                    string recipients = "";

                    if (string.IsNullOrEmpty(mail.ReceivedByEntryID) && string.IsNullOrEmpty(mail.ReceivedByName))
                    {
                        List<string> recipientAddresses = RDOGetRecipientsSMTPAddresses(mail.Recipients);
                        recipients = recipientAddresses[0];
                        if ((!string.IsNullOrEmpty(recipients)) && (!string.IsNullOrEmpty(recipientAddresses[1])))
                        {
                            recipients += ",";
                            recipients += recipientAddresses[1];
                        }
                        else
                        {
                            recipients += recipientAddresses[1];
                        }
                    }
                    else
                    {
                        recipients += RDOGetSenderSMTPAddress(mail);
                    }

                    if (!string.IsNullOrEmpty(recipients))
                    {
                        string sendersCategory = serv.Service.GetCategoryForSender(serv.ZaldazoUserID, recipients);

                        if (!string.IsNullOrEmpty(sendersCategory))
                        {
                            string[] SenderCategoryPairs = sendersCategory.Split(Convert.ToChar(";"));
                            int candidateIDCount = 0;
                            int contactIDCount = 0;
                            foreach (string pair in SenderCategoryPairs)
                            {
                                string[] item = pair.Split(Convert.ToChar(","));
                                string ctgy = item[0];
                                string id = item[1];

                                if (ctgy == "Candidate")
                                {
                                    if (string.IsNullOrEmpty(mail.Categories))
                                    {
                                        mail.Categories = "Rentarel Candidate";
                                    }
                                    else if (!mail.Categories.Contains("Rentarel Candidate"))
                                    {
                                        mail.Categories += ",Rentarel Candidate";
                                    }

                                    prop = null;
                                    prop = mail.UserProperties["ZALDAZO.CandidateID"];
                                    if (prop == null)
                                    {
                                        userProperties = null;
                                        userProperties = mail.UserProperties;

                                        prop = userProperties.Add("ZALDAZO.CandidateID", Redemption.rdoUserPropertyType.olText, true);
                                    }

                                    if (candidateIDCount == 0)
                                    {
                                        prop.Value = id;
                                    }
                                    else
                                    {
                                        prop.Value = prop.Value + "," + id;
                                    }

                                    if (prop != null)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                                        prop = null;
                                    }
                                    if (userProperties != null)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(userProperties);
                                        userProperties = null;
                                    }

                                    candidateIDCount++;
                                }
                                else if (ctgy == "Contact")
                                {
                                    if (string.IsNullOrEmpty(mail.Categories))
                                    {
                                        mail.Categories = "Rentarel Client Contact";
                                    }
                                    else if (!mail.Categories.Contains("Rentarel Client Contact"))
                                    {
                                        mail.Categories += ",Rentarel Client Contact";
                                    }

                                    prop = null;
                                    prop = mail.UserProperties["ZALDAZO.ContactID"];
                                    if (prop == null)
                                    {
                                        userProperties = null;
                                        userProperties = mail.UserProperties;

                                        prop = userProperties.Add("ZALDAZO.ContactID", Redemption.rdoUserPropertyType.olText, true);
                                    }

                                    if (contactIDCount == 0)
                                    {
                                        prop.Value = id;
                                    }
                                    else
                                    {
                                        prop.Value = prop.Value + "," + id;
                                    }

                                    if (prop != null)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                                        prop = null;
                                    }
                                    if (userProperties != null)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(userProperties);
                                        userProperties = null;
                                    }

                                    contactIDCount++;
                                }
                            }
                        }
                    }

                    prop = null;
                    prop = mail.UserProperties["ZALDAZOEmailCategorized"];
                    if (prop == null)
                    {
                        userProperties = null;
                        userProperties = mail.UserProperties;

                        prop = userProperties.Add("ZALDAZOEmailCategorized", Redemption.rdoUserPropertyType.olText, true);
                        prop.Value = "1";
                    }
                    else
                    {
                        prop.Value = "1";
                    }

                    mail.Save();
                }
                catch (Exception ex)
                {
                    LogFileEntry loggger = new LogFileEntry() { Date = DateTime.Now };
                    if (ex != null)
                    {
                        try { loggger.ExceptionName = ex.GetType().Name; }
                        catch { }
                        loggger.ExceptionMessage = ex.Message;
                        loggger.StackTrace = ex.StackTrace;
                    }
                    else
                    {
                        loggger.ExceptionName = "Exception object is null";
                    }
                    loggger.CustomMessage = "Caused during OutlookController.RDOCategorizeEmail";
                    LogFile.WriteToLogFile(loggger);
                }
                finally
                {
                    if (userProperties != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(userProperties);
                        userProperties = null;
                    }

                    if (prop != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                        prop = null;
                    }

                    if (RDOSession != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(RDOSession);
                        RDOSession = null;
                    }
                }
            }
        }

        /// <summary>
        /// Calls Redemption util to categorize emails based on senders, internal MSO API calls, and syncs email to server
        /// </summary> 
        public static void RDOCategorizeAndSyncEmailSet(Redemption.RDOItems items, int startIndex, int endIndex)
        {
            try
            {
                if (items.Count > 0)
                {
                    MSOServiceAccess serv = new MSOServiceAccess();
                    List<string> recipientAddressesAndIndexs = new List<string>();

                    for (int i = startIndex; i < endIndex; i++)
                    {
                        var rdooItem = items[i];
                        if (rdooItem != null)
                        {
                            Redemption.RDOMail mail = items[i];

                            string recipients = "";

                            if (string.IsNullOrEmpty(mail.ReceivedByEntryID) && string.IsNullOrEmpty(mail.ReceivedByName))
                            {
                                List<string> recipientAddresses = RDOGetRecipientsSMTPAddresses(mail.Recipients);
                                recipients = recipientAddresses[0];
                                if ((!string.IsNullOrEmpty(recipients)) && (!string.IsNullOrEmpty(recipientAddresses[1])))
                                {
                                    recipients += ",";
                                    recipients += recipientAddresses[1];
                                }
                                else
                                {
                                    recipients += recipientAddresses[1];
                                }
                            }
                            else
                            {
                                recipients += RDOGetSenderSMTPAddress(mail);
                            }

                            if (!string.IsNullOrEmpty(recipients))
                            {
                                recipientAddressesAndIndexs.Add(recipients + ";" + i.ToString());
                            }

                            var props = mail.UserProperties;
                            var prop = props["ZALDAZOEmailCategorized"];
                            if (prop == null)
                            {
                                prop = props.Add("ZALDAZOEmailCategorized", Redemption.rdoUserPropertyType.olText, true);
                            }
                            prop.Value = "1";

                            mail.Save();

                            if (prop != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                                prop = null;
                            }

                            if (props != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(props);
                                props = null;
                            }

                            if (mail != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(mail);
                                mail = null;
                            }
                        }
                    }

                    try
                    {
                        string[] sendersCategory = serv.Service.GetCategoryForSenders(serv.ZaldazoUserID, recipientAddressesAndIndexs.ToArray());

                        if (sendersCategory.Length > 0)
                        {

                            List<int> candidateItemIndexs = new List<int>();
                            List<int> contactItemIndexs = new List<int>();

                            for (int j = 0; j < sendersCategory.Length; j++)
                            {
                                if (!string.IsNullOrEmpty(sendersCategory[j]))
                                {
                                    string[] SenderCategoryPairsAndIndex = sendersCategory[j].Split(Convert.ToChar(";"));

                                    foreach (string pairAndIndex in SenderCategoryPairsAndIndex)
                                    {
                                        string[] item = pairAndIndex.Split(Convert.ToChar(","));
                                        string ctgy = item[0];
                                        string id = item[1];
                                        int index = Convert.ToInt32(item[2]);

                                        Redemption.RDOMail mail = items[index];

                                        if (ctgy == "Candidate")
                                        {
                                            if (string.IsNullOrEmpty(mail.Categories))
                                            {
                                                mail.Categories = "Rentarel Candidate";
                                            }
                                            else if (!mail.Categories.Contains("Rentarel Candidate"))
                                            {
                                                mail.Categories += ",Rentarel Candidate";
                                            }

                                            var props = mail.UserProperties;
                                            var prop = props["ZALDAZO.CandidateID"];
                                            if (prop == null)
                                            {
                                                prop = props.Add("ZALDAZO.CandidateID", Redemption.rdoUserPropertyType.olText, true);
                                            }

                                            if (string.IsNullOrEmpty(mail.ReceivedByEntryID) && string.IsNullOrEmpty(mail.ReceivedByName))
                                            {
                                                if (candidateItemIndexs.Contains(index))
                                                {
                                                    if (string.IsNullOrEmpty(prop.Value))
                                                    {
                                                        prop.Value = id;
                                                    }
                                                    else
                                                    {
                                                        prop.Value = prop.Value + "," + id;
                                                    }
                                                }
                                                else
                                                {
                                                    prop.Value = id;
                                                    candidateItemIndexs.Add(index);
                                                }
                                            }
                                            else
                                            {
                                                prop.Value = id;
                                            }

                                            if (prop != null)
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                                                prop = null;
                                            }
                                            if (props != null)
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(props);
                                                props = null;
                                            }
                                        }
                                        else if (ctgy == "Contact")
                                        {
                                            if (string.IsNullOrEmpty(mail.Categories))
                                            {
                                                mail.Categories = "Rentarel Client Contact";
                                            }
                                            else if (!mail.Categories.Contains("Rentarel Client Contact"))
                                            {
                                                mail.Categories += ",Rentarel Client Contact";
                                            }

                                            var props = mail.UserProperties;
                                            var prop = props["ZALDAZO.ContactID"];
                                            if (prop == null)
                                            {
                                                prop = props.Add("ZALDAZO.ContactID", Redemption.rdoUserPropertyType.olText, true);
                                            }

                                            if (string.IsNullOrEmpty(mail.ReceivedByEntryID) && string.IsNullOrEmpty(mail.ReceivedByName))
                                            {
                                                if (contactItemIndexs.Contains(index))
                                                {
                                                    if (string.IsNullOrEmpty(prop.Value))
                                                    {
                                                        prop.Value = id;
                                                    }
                                                    else
                                                    {
                                                        prop.Value = prop.Value + "," + id;
                                                    }
                                                }
                                                else
                                                {
                                                    prop.Value = id;
                                                    contactItemIndexs.Add(index);
                                                }
                                            }
                                            else
                                            {
                                                prop.Value = id;
                                            }

                                            if (prop != null)
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                                                prop = null;
                                            }
                                            if (props != null)
                                            {
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(props);
                                                props = null;
                                            }
                                        }

                                        mail.Save();

                                        if (mail != null)
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(mail);
                                            mail = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogFileEntry loggger = new LogFileEntry() { Date = DateTime.Now };
                        if (ex != null)
                        {
                            try { loggger.ExceptionName = ex.GetType().Name; }
                            catch { }
                            loggger.ExceptionMessage = ex.Message;
                            loggger.StackTrace = ex.StackTrace;
                        }
                        else
                        {
                            loggger.ExceptionName = "Exception object is null";
                        }
                        loggger.CustomMessage = "Caused during OutlookController.RDOCategorizeAndSyncEmailSet categorization";
                        LogFile.WriteToLogFile(loggger);
                        return;
                    }

                    for (int i = startIndex; i < endIndex; i++)
                    {
                        var rdooItem = items[i];
                        if (rdooItem != null)
                        {
                            Redemption.RDOMail mail = items[i];

                            if (RDOIsMailCategorized(mail) && (serv.SyncPrivateEmails || mail.Sensitivity != (int)Microsoft.Office.Interop.Outlook.OlSensitivity.olPrivate))
                            {

                                string createSyncEmailErrorMessage = RDOSyncEmail(mail, false);

                                if (createSyncEmailErrorMessage == "1" || createSyncEmailErrorMessage == "2")
                                {
                                    var props = mail.UserProperties;
                                    var prop = props[serv.UniqueID];
                                    if (prop == null)
                                    {
                                        prop = props.Add(serv.UniqueID, Redemption.rdoUserPropertyType.olText, true);
                                    }
                                    prop.Value = "1";

                                    if (prop != null)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                                        prop = null;
                                    }

                                    if (props != null)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(props);
                                        props = null;
                                    }
                                }
                            }
                            else
                            {
                                var props = mail.UserProperties;
                                var prop = props[serv.UniqueID];
                                if (prop == null)
                                {
                                    prop = props.Add(serv.UniqueID, Redemption.rdoUserPropertyType.olText, true);
                                }
                                prop.Value = "1";

                                if (prop != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(prop);
                                    prop = null;
                                }

                                if (props != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(props);
                                    props = null;
                                }
                            }

                            mail.Save();

                            if (mail != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(mail);
                                mail = null;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileEntry loggger = new LogFileEntry() { Date = DateTime.Now };
                if (ex != null)
                {
                    try { loggger.ExceptionName = ex.GetType().Name; }
                    catch { }
                    loggger.ExceptionMessage = ex.Message;
                    loggger.StackTrace = ex.StackTrace;
                }
                else
                {
                    loggger.ExceptionName = "Exception object is null";
                }
                loggger.CustomMessage = "Caused during OutlookController.RDOCategorizeAndSyncEmailSet";
                LogFile.WriteToLogFile(loggger);
            }
        }
    }
    #endregion
}
