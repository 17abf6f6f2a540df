using System.Collections.Generic;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    public class ZALDAZOMailItemList
    {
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
}
