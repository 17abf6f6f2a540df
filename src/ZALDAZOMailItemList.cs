/*
 * Plain data holders for mail. The list wrapper carries mail items plus an AdditionalEmails flag,
 * each item carries addresses, text, a timestamp and its attachments, and each attachment carries
 * its content as a Base64 string. No member holds logic or a default, so both lists start out null
 * until assigned.
 */
using System;
using System.Collections.Generic;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    public class ZALDAZOMailItemList
    {
        /// <summary>
        /// Only stored here; nothing in this class reads it or ties it to the number of items in
        /// the list.
        /// </summary>
        private bool _AdditionalEmails;
        public bool AdditionalEmails
        {
            get
            {
                return _AdditionalEmails;
            }
            set
            {
                _AdditionalEmails = value;
            }
        }

        /// <summary>
        /// Null until a caller assigns a list, so readers must check before iterating.
        /// </summary>
        private List<ZALDAZOMailItem> _ZALDAZOMailItems;
        public List<ZALDAZOMailItem> ZALDAZOMailItems
        {
            get
            {
                return _ZALDAZOMailItems;
            }
            set
            {
                _ZALDAZOMailItems = value;
            }
        }
    }

    public class ZALDAZOMailAttachment
    {
        private string _AttachmentName;
        public string AttachmentName
        {
            get
            {
                return _AttachmentName;
            }
            set
            {
                _AttachmentName = value;
            }
        }

        /// <summary>
        /// File content is held as Base64 text rather than bytes; no encoding or decoding happens
        /// in this class.
        /// </summary>
        private string _AttachmentBase64;
        public string AttachmentBase64
        {
            get
            {
                return _AttachmentBase64;
            }
            set
            {
                _AttachmentBase64 = value;
            }
        }

        private bool _Embedded;
        public bool Embedded
        {
            get
            {
                return _Embedded;
            }
            set
            {
                _Embedded = value;
            }
        }
    }

    public class ZALDAZOMailItem
    {
        private int _MailItemID;
        public int MailItemID
        {
            get
            {
                return _MailItemID;
            }
            set
            {
                _MailItemID = value;
            }
        }

        private string _Subject;
        public string Subject
        {
            get
            {
                return _Subject;
            }
            set
            {
                _Subject = value;
            }
        }

        private string _Body;
        public string Body
        {
            get
            {
                return _Body;
            }
            set
            {
                _Body = value;
            }
        }

        /// <summary>
        /// MailTo and CC are each a single string; no splitting or checking of addresses happens
        /// here.
        /// </summary>
        private string _MailTo;
        public string MailTo
        {
            get
            {
                return _MailTo;
            }
            set
            {
                _MailTo = value;
            }
        }

        private string _CC;
        public string CC
        {
            get
            {
                return _CC;
            }
            set
            {
                _CC = value;
            }
        }

        /// <summary>
        /// DateTime is a value type, so an item that is never given a time reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _ReceivedSentOn;
        public DateTime ReceivedSentOn
        {
            get
            {
                return _ReceivedSentOn;
            }
            set
            {
                _ReceivedSentOn = value;
            }
        }

        /// <summary>
        /// Unlike the Recipients list of a schedule item, this list has no constructor default and
        /// stays null until assigned.
        /// </summary>
        private List<ZALDAZOMailAttachment> _Attachments;
        public List<ZALDAZOMailAttachment> Attachments
        {
            get
            {
                return _Attachments;
            }
            set
            {
                _Attachments = value;
            }
        }
    }
}
